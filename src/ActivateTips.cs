/*
 * Shows a pop-up for a skill the main character has just gained. GetSkillActive finds the skill by
 * type ID in the character's skill table, fills in the name and icon, and starts a 1.5-second
 * real-time wait. Update then calls StartAnim, which shrinks the object over 0.4 s and calls
 * CloseActivate when it finishes. CloseActivate may post a message that opens a follow-up panel,
 * and it then posts the close message. Update_SkillIcon fills in the icon later if its file was
 * not ready at first.
 */
using System.Collections.Generic;
using UnityEngine;
using InterMsg;
using InterSource;

public class ActivateTips : MonoBehaviour 
{
	public UILabel NameLabel;
	public UITexture SkillTex;		//icon
	public SuitSkillAnime suitActivateObj;

	public GameObject oldActicate;				//无动画
	
	private int iconSkillID;
	
	/// <summary>
	/// Real seconds counted while isopen is set. Update compares this total against 1.5.
	/// </summary>
	float time = 0;
	
	private bool isopen=false;
	private InterSkill mInterSkill;
	private int mSkilltype;
	
	//判断是否需要通知Sprite.cs销毁前的事件
	[HideInInspector]
	public bool isNeedCallBack=false;
	
	void Update()
	{
		if(isopen)
		{
			// Unscaled time keeps the delay in real seconds while the game is slowed or paused.
			time += Time.unscaledDeltaTime;
			if(time>1.5f)
			{
				isopen = false;
				StartAnim();
			}
		}
	}
	
	void OnDestroy(){
		iTween.Stop(gameObject);
	}
	
	/// <summary>
	/// msg must be a boxed int, because the cast throws on anything else. The skill table is locked
	/// while it is scanned.
	/// </summary>
	public void GetSkillActive(object msg)
	{
		isopen=true;
		int skilltype=(int)msg;
		lock(Global.mInterClient.mMainCharacter.mSkills)
		{
			foreach (object key in Global.mInterClient.mMainCharacter.mSkills.Keys)
			{
				InterSkill mskill=(InterSkill)Global.mInterClient.mMainCharacter.mSkills[key];
				if(mskill.mTypeID==skilltype)
				{
					if(isNeedCallBack)
					{
						// With isNeedCallBack set, the suit object gets the same skill type as
						// well.
						suitActivateObj.GetSkillActive((int)msg);
					}
					byte[] data=null;
					iconSkillID=mskill.mTypeID;
					string url = "data/s/skill"+mskill.mTypeID.ToString()+".jpg";
					// If these bytes are not ready yet, the icon is left unchanged.
					// Update_SkillIcon replaces it when it is called with this same path, which is
					// built from iconSkillID.
					data = Global.netload.LoadData(url, 1033);
					NameLabel.text = SkillParam.SkillName[mskill.mTypeID.ToString()];
					// Only these three type IDs also become DisplayMap's default and single skill.
					if(mskill.mTypeID == 401 || mskill.mTypeID == 504 || mskill.mTypeID == 405)
					{
						DisplayMap.mTarget.SetDefaultSkill(mskill.mTypeID);
						DisplayMap.mOneSkill = mskill.mTypeID;
					}
					
					mInterSkill = mskill;
					mSkilltype = skilltype;
					if(data != null){
						Texture2D t = null;
						t =	Global.byte2texture(data);
						if(t != null){
							SkillTex.mainTexture = t;
							// The method returns only once a texture is set. A match whose icon is
							// missing lets the loop go on, so a later skill with the same type ID
							// can overwrite the fields.
							return;
						}
					}	
				}
			}
		}
	}
		
	void StartAnim()
	{
		// "oncompleteparams" true reaches CloseActivate as gc_clean = true.
		iTween.ScaleTo(this.gameObject,iTween.Hash("scale",new Vector3(0.001f,0.001f,1),"time",0.4f,"easeType",iTween.EaseType.linear,"islocal",true,"oncomplete","CloseActivate","oncompleteparams",true,"oncompletetarget",this.gameObject));
	}	
	
	
	/* 查看新技能界面 */
	public void SetOverCallBack()
	{
		// Closes at once, stops the pending scale tween, and snaps the object to the collapsed
		// scale that the tween would have reached.
		CloseActivate();
		iTween.Stop(gameObject);
		this.gameObject.transform.localScale = new Vector3(0.001f,0.001f,1);
	}
	
	public void Update_SkillIcon(string url) 
	{
		string popData = "data/s/skill"+iconSkillID.ToString()+".jpg";
		if(url == popData)
		{
			byte[] data=null;
			data = Global.netload.LoadData(url, 1033);
			if(data != null){
				Texture2D t = null;
				t =	Global.byte2texture(data);
				if(t != null){
					SkillTex.mainTexture = t;
				}
			}
		}
	}
	
	public void CloseActivate(bool gc_clean = true)
	{
		// With isNeedCallBack set, no message is sent from here.
		if(isNeedCallBack)
		{
			return;
		}
		
		for(int i=0;i<SkillParam.data.GetLength(0);i++)
		{
			if(SkillParam.data[i,0]==mInterSkill.mTypeID && SkillParam.data[i,1]==0)
			{
				InterSource.Msgparam openNew_Msgparam=new InterSource.Msgparam();
				// && binds tighter than ||, so the first branch runs when no key is stored, or
				// when the stored name differs and the type is 103, 401 or 504. For example, a
				// missing key with type 200 still takes the first branch.
				if(!PlayerPrefs.HasKey("mSkillTips") || PlayerPrefs.GetString("mSkillTips") != Global.mInterClient.mMainCharacter.mName && (mSkilltype == 103 || mSkilltype == 401 || mSkilltype == 504))
				{
					openNew_Msgparam.msgType=13062;
                    openNew_Msgparam.param = "OpenSkill";
				}
				else
				{
					openNew_Msgparam.msgType=3331;//技能界面
					Dictionary<string,object> msgInfo=new Dictionary<string, object>();
					msgInfo["SkillID"]=mSkilltype;
					msgInfo["Pos"]=SkillTex.transform.position;
					openNew_Msgparam.param=msgInfo;
				}
				Global.mUIReceive.SendMessage("uiToui",openNew_Msgparam);
				// Only the first matching row sends a message.
				break;
			}
		}
		
		// The close message is sent whether or not a row matched.
		InterSource.Msgparam mclose = new InterSource.Msgparam();
        mclose.msgType = 4865;
		mclose.param = gc_clean;
        Global.mUIReceive.SendMessage("uiToui", mclose);
	}
}
