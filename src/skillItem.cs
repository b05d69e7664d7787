/*
 * Fills one row of the skill list from a SkillDetail: name, level text, experience bar and type
 * badge. Locked skills are dimmed and given an unlock hint. Clicks go to the shared Skill
 * controller, and Update spins a loading indicator until the icon texture arrives.
 */
using System.Collections.Generic;
using UnityEngine;

public class skillItem : MonoBehaviour
{
	public UILabel uName;
	public UILabel uLevel;
	public UILabel uExpNum;
	public GameObject OtherButton;
	public UISprite OtherSpr;
	public GameObject BuyButton;
	public UITexture spr;
	public UISlider Exp;
	public UISprite Skill_Type;

	/// <summary>
	/// Assigned from code rather than the Inspector. init uses it for the experience ratio and
	/// OnClick forwards to it, so it must be set before either runs.
	/// </summary>
	[HideInInspector] 
	public Skill skill;
	public RotaryContrillers _RotaryContrillers;
	public Transform SkillPanel;
	public SkillDetail mSkillDetail;
	public List<GameObject> StarArr = new List<GameObject>();

    public GameObject mLoading;
    private string STR_LEVEL = "Lv.";
    private string STR_LEVEL_MAX = "已经达到最高级";
    public void init(SkillDetail skillDetail,Transform spTransform)
	{
	    mSkillDetail = skillDetail;
        SkillPanel = spTransform;
		uName.text =  mSkillDetail.mSkillName;
        uLevel.fontSize = 26;
        Exp.gameObject.SetActive(true);
		// For active skills, 100 and 800 show as level 1 maximum and level 3 shows as the maximum,
		// both without a bar; other levels get text and a bar.
		if (mSkillDetail.mIsActive)
		{
            {
                if (mSkillDetail.mSkillID == 100 || mSkillDetail.mSkillID == 800)
                {
                    uLevel.text = "[00ff00]Lv.1 "+STR_LEVEL_MAX+"[-]";
                    Exp.gameObject.SetActive(false);
                }
                else if (mSkillDetail.mSkillLevel == 3)
                {
                    uLevel.text = "[00ff00]Lv.3 "+STR_LEVEL_MAX+"[-]";
                    Exp.gameObject.SetActive(false);
                }
                else
                {
                    // A level of -1 is shown as Lv.1.
                    uLevel.text = mSkillDetail.mSkillLevel != -1 ? STR_LEVEL + mSkillDetail.mSkillLevel : STR_LEVEL + (1);
                    float vTemp = skill.get_skill_Exp(mSkillDetail.mSkillID, mSkillDetail.mSkillLevel, mSkillDetail.mCurExp);
                    // The bar is hidden when the current level's train value in mSkillDesp is 0,
                    // and always at level 4. Level 3 never reaches here.
                    switch (mSkillDetail.mSkillLevel)
                    {
                        case 1:
                            {
                                if (Global.mInterClient.mSkillDesp[mSkillDetail.mSkillID].L1_train == 0)
                                    Exp.gameObject.SetActive(false);
                            }
                            break;
                        case 2:

							{
                                if (Global.mInterClient.mSkillDesp[mSkillDetail.mSkillID].L2_train == 0)
                                    Exp.gameObject.SetActive(false);
                            }
                            break;
                        case 3:
					        
					        {
                                if (Global.mInterClient.mSkillDesp[mSkillDetail.mSkillID].L3_train == 0)
                                    Exp.gameObject.SetActive(false);
						    }
						    break;
                        case 4 :
                            Exp.gameObject.SetActive(false);
						    break;
                    }
                    // A zero or negative ratio shows an empty bar.
                    if (vTemp <= 0)
                    {
                        Exp.sliderValue = 0;
                    }
                    else
                    {
                        Exp.sliderValue = vTemp;
                    }
                    // The cur/max label only appears when the bar stayed visible.
                    if (Exp.gameObject.activeSelf)
                    {
                        uExpNum.text = mSkillDetail.mCurExp + "/" + mSkillDetail.mMaxExp;
                        uExpNum.gameObject.SetActive(true);
                    }
                }
            }
		}
		else
		{
		    // The three big skills show an acquisition hint in a smaller font, and other locked
		    // skills show their unlock level in red. Every locked icon is dimmed to 20% grey.
		    if (mSkillDetail.mSkillID == 106 || mSkillDetail.mSkillID == 414 || mSkillDetail.mSkillID == 514)//大技能描述特殊设置
		    {
		        uLevel.text = "BOSS掉落或商城获得";
                uLevel.fontSize = 24;
		    }
		    else
		    {
                uLevel.text = "[ff0000]" + mSkillDetail.mNeedLevel + "级自动学习[-]";
		    }
			Exp.gameObject.SetActive(false);
			spr.color = new Color(0.2f, 0.2f, 0.2f);
        }

        // The three big skills get "zhong" whatever their type; type 0 gets "zhu" and any other
        // type "pei".
        if (skillDetail.mSkillID == 514 || skillDetail.mSkillID == 414 || skillDetail.mSkillID == 106)
        {
            Skill_Type.spriteName = "zhong";//大技能类型中
        }
        else if (skillDetail.mSkillType == 0)
        {
            Skill_Type.spriteName = "zhu";//主动

        }
        else
        {
            Skill_Type.spriteName = "pei";//被动
        }
        Skill_Type.MakePixelPerfect();
        
	}
	
	public void OnClick()
	{
	    
        skill.ClickSkill(transform, mSkillDetail);
	}
	
	//0 装备 1 卸下 2 内功已满
	public void SetOtherButton(int Stat)
	{
		// Only 0 picks the equip sprite; 1, 2 and any other value show the unload sprite.
		if(Stat == 0)
		{
			OtherSpr.spriteName = "zhuangbei_a";
		}
		else
		{
			OtherSpr.spriteName = "xiexia_a";
		}
	}

    public float mLoadingTime = 0;
    void Update()
    {
        if(!spr.gameObject.activeSelf && mLoading != null)
        {
            mLoading.SetActive(false);
        }
        // While the icon has no texture the spinner is shown and turned; once a texture is set it
        // is hidden.
        if (mLoading != null)
        {
            if (spr.mainTexture == null)
            {
                // Unscaled time keeps the spinner speed independent of the game speed.
                mLoadingTime += Time.unscaledDeltaTime;
                // Example: at 60 fps each frame adds about 0.0167 s, above the 0.01 s step, so the
                // spinner turns 8 degrees every frame, roughly 480 degrees a second.
                if (mLoadingTime >= 0.01f)
                {
                    if (!mLoading.activeSelf)
                    {
                        mLoading.SetActive(true);
                    }
                    mLoadingTime = 0;
                    mLoading.transform.Rotate(new Vector3(0, 0, -8));
                }
            }
            else
            {
                if (mLoading.activeSelf)
                {
                    mLoading.SetActive(false);
                }
            }
        }
    }

}
