/*
 * Plays the animation shown when a skill becomes active. GetSkillActive finds the owned skill,
 * loads its icon and asks Rotary for a button slot, which it stores in SkillParam.ButtonPos.
 * StartAnime tweens the icon toward that slot, and CloseActivate runs when the tween ends, or at
 * once for slot 12. CloseActivate fills the slot for a skill whose Skilldata row has Initiative 0,
 * schedules this object's destruction and sends a UI message. SkillParam.data must already be
 * loaded, since CloseActivate scans it.
 */
using System;
using InterSource;
using InterMsg;
using UnityEngine;
public class SuitSkillAnime : MonoBehaviour
{
    public UITexture SkillTex;
    private InterSkill mInterSkill;
    private int mSkilltype;
    private UIMsgReceive _uiMsgReceive;

    public RotaryContrillers Rotary;

    TweenPosition ts;

    /// <summary>
    /// 开始动画
    /// </summary>
    void StartAnime()
    {
        // Tweens from the current local position to the slot's stored position over 1.5 s, once,
        // and calls CloseActivate on finish.
        ts = GetComponent<TweenPosition>();
        ts.from = transform.localPosition;
        
        ts.to = Rotary.Right_buttonVector3[SkillParam.ButtonPos];
        
        ts.duration = 1.5f;
        ts.delay = 0;

        ts.style = UITweener.Style.Once;
        ts.SetOnFinished(new EventDelegate.Callback(CloseActivate));

        ts.PlayForward();
    }

    /// <summary>
    /// 关闭激活动画
    /// </summary>
    void CloseActivate()
    {

        // Clears the whole shared list, not just this entry, whenever this instance is in it.
        if (SkillParam.activationSuitAnime.Contains(this))
        {
            SkillParam.activationSuitAnime.Clear();
        }

        bool gc_clean = true;
        // Only the first row with this skill's ID and column 1 (Initiative) equal to 0 acts. If no
        // row matches, the object is not destroyed here.
        for (int i = 0; i < SkillParam.data.GetLength(0); i++)
        {
            if (SkillParam.data[i, 0] == mInterSkill.mTypeID && SkillParam.data[i, 1] == 0)//判断该技能是否是自动技能
            {
                // 12: the skill already has its slot (CheckVacancy), no slot to fill.
                if (SkillParam.ButtonPos != -1 && SkillParam.ButtonPos != 12)
                {
                    //-跳转coldeffect添加，将效果跳转至对应按钮-//
                    Rotary.ShowAddSkillEffect(SkillParam.ButtonPos, mSkilltype, SkillTex.transform.position);
                    Rotary.ButtonTrans[SkillParam.ButtonPos].Maskbg.mainTexture = SkillTex.mainTexture;//只设置经验条的背景
                }
                Destroy(gameObject, 0.3f);
                break;
            }
        }

        // Sent whether or not a row matched; param is always true.
        Msgparam _msgC = new Msgparam();
        _msgC.msgType = 4865;
        _msgC.param = gc_clean;
        Global.mUIReceive.SendMessage("uiToui", _msgC);
    }

    /// <summary>
    /// Gets the skill active.
    /// </summary>
    /// <param name="msg">Message.</param>
    public void GetSkillActive(object msg)
    {
        // msg must box an int skill ID. The lock serialises this key loop with other code that
        // locks mSkills.
        int mskillID = (int)msg;
		lock(Global.mInterClient.mMainCharacter.mSkills)
		{
        	foreach(object key in Global.mInterClient.mMainCharacter.mSkills.Keys) // 遍历主玩家技能
        	{
	            InterSkill mSkill = Global.mInterClient.mMainCharacter.mSkills[key] as InterSkill;
	            if (mSkill.mTypeID == mskillID) // 判断类型ID相同
	            {
	                byte[] bytes = null;
	                string FileNameS = "data/s/skill" + mSkill.mTypeID.ToString() + ".jpg";
	                bytes = Global.netload.LoadData(FileNameS, 1033);//显示小图标

	                if (mSkill.mTypeID == 401 || mSkill.mTypeID == 504 || mSkill.mTypeID == 405) //三个可以激活的技能
	                {
	                    DisplayMap.mTarget.SetDefaultSkill(mSkill.mTypeID); // 设置默认技能
	                    DisplayMap.mOneSkill = mSkill.mTypeID;
	                }
					
	                mInterSkill = mSkill;
	                mSkilltype = mskillID;
	                // If the icon bytes or the decoded texture are missing, the loop moves on to
	                // the next owned skill.
	                if (bytes != null)
	                {
	                    Texture2D skillIcon = null; // 获取图片
	                    skillIcon = Global.byte2texture(bytes);
	                    if (skillIcon != null)
	                    {
							SkillTex.mainTexture = skillIcon; // 添加图片贴图到相应的位置
	                        // With -1 the icon neither animates nor closes.
	                        SkillParam.ButtonPos = Rotary.CheckVacancy(mskillID, true); // 分配按钮位置
	                        if (SkillParam.ButtonPos == 12)
	                        {
	                            CloseActivate();
	                        }
	                        else if (SkillParam.ButtonPos != -1) // 如果有空位则跳转到对应的空位上
	                        {
	                           	gameObject.SetActive(true);
		                        //-使用方位动画方式-//
		                        StartAnime(); // 开始动画
	                        }
	                        // Returns after the first matching skill with a usable icon.
	                        return;
	                    }
	                }
	            }
        	}
		}
    }

    /// <summary>
    /// 重置动画回调
    /// </summary>
    public void SetOverCallBack()
    {
        // Needs StartAnime to have run, since ts is only set there. It then stops the tween and
        // snaps the icon to the slot position.
        CloseActivate();
        ts.enabled = false;
        gameObject.transform.localPosition = Rotary.Right_buttonVector3[SkillParam.ButtonPos];
    }
}
