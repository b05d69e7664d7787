/*
 * Handles notices that reach the main UI receiver from the network client and other panels: the
 * VIP countdown, disconnects, activity points, combat-power popups, skill-wheel changes, talk and
 * task text, finished icon downloads and trade invites. Most handlers take an untyped param, cast
 * it to a dictionary or message object and read fixed keys. They then either update a panel held
 * in a field or build an InterSource.Msgparam and pass it on through uiToui. Many handlers first
 * check that the panel field is non-null, so a notice that arrives while that panel is closed is
 * dropped or goes to a fallback. Static state such as VIPTIME, SkillParam.activationSKill and
 * Rotary's buttons links handlers that otherwise never call each other.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Linq;
using UnityEngine;

public partial class UIMsgReceive : MonoBehaviour
{
	/// <summary>
	/// Runs only while VIPTIME is positive and a main character exists, and recomputes the
	/// remaining VIP seconds from the login time rather than counting down frame by frame.
	/// </summary>
	private void UpdateVIPTime()
	{
		if (UIMsgReceive.VIPTIME > 0 && Global.mInterClient != null && Global.mInterClient.mMainCharacter != null)
		{
			this.Timenow = DateTime.Now.ToUniversalTime().Ticks;
			// Ticks are 100 ns, so dividing the difference by 10,000,000 gives whole seconds.
			// Example: VIPTIMELIMIT 3600, 120 s since login and mLoadtime 30 give 3600 - 120 - 30
			// = 3450.
			UIMsgReceive.VIPTIME = UIMsgReceive.VIPTIMELIMIT - (int)((this.Timenow - UIMsgReceive.LoginTime) / 10000000L) - Global.mInterClient.mMainCharacter.mLoadtime;
			if (UIMsgReceive.VIPTIME < 1f)
			{
				Global.mInterClient.GetVipinfo(Global.mInterClient.mMainCharacter.mVip);
				// The value was below one, so after the decrement it is below zero and the guard
				// above skips every later call. GetVipinfo is therefore requested once, until
				// VIPTIME becomes positive again.
				UIMsgReceive.VIPTIME--;
			}
		}
	}

	private void DisconnectNet()
	{
		// Camera zoom is reset first, so the tips below are shown at the normal orthographic size.
		if (DisplayMap.ChangeCameraSize)
		{
			LoginController.startChange = false;
			UICamera.mainCamera.orthographicSize = 1f;
		}
		// With no target the disconnect is forwarded as a msgType 8192 notice. With a target the
		// connect state is set to 5 and the reconnect tips are shown directly.
		if (DisplayMap.mTarget == null)
		{
			InterSource.Msgparam msgparam = new InterSource.Msgparam();
			msgparam.msgType = 8192;
			this.uiToui(msgparam);
		}
		else
		{
			DisplayMap.mConnectState = 5;
			this.ShowConnectAgainTips();
		}
	}

	/// <summary>
	/// Expects a string-keyed dictionary with allpoint and addtype, plus addpoint or addCnt
	/// depending on addtype.
	/// </summary>
	private void processActivityLevelChange(object param)
	{
		if (param != null)
		{
			Dictionary<string, object> dictionary = param as Dictionary<string, object>;
			// The total is stored before UpdateLiveness runs, so the open liveness panel redraws
			// from the new value.
			DisplayMap.mAllActivityLevelPoint = (int)dictionary["allpoint"];
			if (this.livenessPanel != null)
			{
				LivenessController component = this.livenessPanel.GetComponent<LivenessController>();
				if (component != null)
				{
					component.UpdateLiveness();
				}
			}
			// An empty addtype means the message carries the maximum count in addCnt instead of a
			// point gain.
			if ((string)dictionary["addtype"] != string.Empty)
			{
				if ((int)dictionary["addpoint"] > 0)
				{
					// A positive gain plays the add animation and keeps the amount in
					// Liveaddpoint. A zero or negative gain only resizes the clip bar below.
					this._xmlDataParse.doAddLivenessAnim((int)dictionary["addpoint"]);
					this.Liveaddpoint = (int)dictionary["addpoint"];
				}
				else
				{
					// Maps the 0..220 point range onto a clip y from -80 to 0. Example: 110 points
					// give -80 + 110 / 220 * 80 = -40. The float divisor keeps the division from
					// truncating to zero.
					float num = -80f + (DisplayMap.mAllActivityLevelPoint / 220f * 80f);
					this._xmlDataParse.mLivenessPanel.clipRange = new Vector4(this._xmlDataParse.mLivenessPanel.clipRange.x, num, this._xmlDataParse.mLivenessPanel.clipRange.z, this._xmlDataParse.mLivenessPanel.clipRange.w);
				}
			}
			else
			{
				DisplayMap.mMaxActivityLevelPoint = (int)dictionary["addCnt"];
			}
		}
	}

	private IEnumerator CheckOffLine()
	{
		// Waits 2 s on top of the login loading time, then sends one IconTalk request.
		yield return new WaitForSeconds(2f + this.LoginLoadingTime);
		Global.mInterClient.IconTalk("lxgj", string.Empty, "101");
		yield break;
	}

	private IEnumerator GetSiHuo()
	{
		// Sends its single request 30 s after the coroutine starts.
		yield return new WaitForSeconds(30f);
		Global.mInterClient.IconTalk("marketer", string.Empty, "init");
		yield break;
	}

	private IEnumerator OnEnterGame()
	{
		yield return new WaitForSeconds(5f);
		// GameObject.Find looks the object up by name at this moment, five seconds after the
		// start.
		GameObject.Find("AF_Recieve").GetComponent<Recieve>().OnEnterGame();
		yield break;
	}

	/// <summary>
	/// Expects an object-keyed dictionary with oldAllce and newAllce. An old value of 0 or an
	/// unchanged value shows nothing.
	/// </summary>
	public void ShowMainPower(object param)
	{
		Dictionary<object, object> dictionary = param as Dictionary<object, object>;
		if (dictionary != null && this.Res_PowerAnimation != null)
		{
			int oldPower = (int)dictionary["oldAllce"];
			int newPower = (int)dictionary["newAllce"];
			if (oldPower != 0 && newPower != oldPower)
			{
				if (this.PowerAnimationObj != null)
				{
					// The previous animation is flagged with mRemove before the new one replaces
					// it in PowerAnimationObj.
					this.PowerAnimationObj.mRemove = true;
				}
				GameObject powerObj = UnityEngine.Object.Instantiate(this.Res_PowerAnimation);
				powerObj.transform.parent = this.Windows.transform;
				// Placed 385 units left of the right anchor and 330 above the bottom anchor, at z
				// -200 and scaled 1.3 in x and y.
				powerObj.transform.localPosition = new Vector3(this.rightAnchor.transform.localPosition.x - 385f, this.DownAnchor.transform.localPosition.y + 330f, -200f);
				powerObj.transform.localScale = new Vector3(1.3f, 1.3f, 1f);
				this.PowerAnimationObj = powerObj.GetComponent<PowerAnimation>();
				this.PowerAnimationObj.Init(oldPower, newPower);
				// The label is filled from the character's current mAllce, not from the newAllce
				// value in the message.
				this._DisplayGround._LeftTopController.mPower.text = Global.mInterClient.mMainCharacter.mAllce.ToString();
			}
		}
	}

	private void ShowJoystic()
	{
		// isCheckJoystatic is a one-shot flag. It is cleared here, so visibility is applied once
		// each time the flag is set, and then follows isShowJoystick.
		if (UISettingPanel.isCheckJoystatic)
		{
			UISettingPanel.isCheckJoystatic = false;
			if (UISettingPanel.isShowJoystick)
			{
				this.Joystick.gameObject.SetActive(true);
			}
			else
			{
				this.Joystick.gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// skill_isactive selects the action. 0 adds the skill, casts it and refreshes the wheel. 1
	/// only adds it. 100 removes it and refreshes. 2 and other values change nothing. CheckActive
	/// runs in every case.
	/// </summary>
	private void UpdateRotary(object param)
	{
		Dictionary<object, object> dictionary = (Dictionary<object, object>)param;
		int skillId = (int)dictionary["skill_type"];
		int activeState = (int)dictionary["skill_isactive"];
		switch (activeState)
		{
		case 0:
			// The Contains check keeps activationSKill free of duplicates, so a repeated 0 notice
			// neither casts nor refreshes again.
			if (!SkillParam.activationSKill.Contains(skillId))
			{
				SkillParam.activationSKill.Add(skillId);
				this.UseSkillBySuitChange(skillId);
				for (int i = 0; i < Rotary.ButtonTrans.Count; i++)
				{
					// Each wheel button gets its own coroutine so that it can react to the changed
					// skill list.
					base.StartCoroutine(Rotary.ButtonTrans[i].skillIdBeChanged());
				}
			}
			break;
		case 1:
			if (!SkillParam.activationSKill.Contains(skillId))
			{
				SkillParam.activationSKill.Add(skillId);
			}
			break;
		case 2:
			break;
		default:
			if (activeState == 100)
			{
				if (SkillParam.activationSKill.Contains(skillId))
				{
					SkillParam.activationSKill.Remove(skillId);
					for (int j = 0; j < Rotary.ButtonTrans.Count; j++)
					{
						base.StartCoroutine(Rotary.ButtonTrans[j].skillIdBeChanged());
					}
				}
			}
			break;
		}
		Rotary.CheckActive(skillId);
	}

	/// <summary>
	/// Casts only a skill of the player's own job, and only while a target exists. It casts on a
	/// match with 412 or 505, or when its SkillRelations entry maps to one of them.
	/// </summary>
	private void UseSkillBySuitChange(int skillId)
	{
		if (!SkillUtil.IsMyJobSkill(skillId))
		{
			return;
		}
		if (DisplayMap.mTarget == null)
		{
			return;
		}
		int[] array = new int[]
		{
			412,
			505
		};
		// A skill can be cast twice in one call. Example: skillId 412 with SkillRelations[412] ==
		// 505 matches directly on the first pass and through the relation on the second.
		for (int i = 0; i < array.Length; i++)
		{
			if (skillId == array[i])
			{
				this.UseSkillMoren(skillId);
			}
			else if (SkillParam.SkillRelations.ContainsValue(array[i]))
			{
				// skillId is cast only when it is itself a key that maps to the listed value.
				foreach (int current in SkillParam.SkillRelations.Keys)
				{
					if (current == skillId && SkillParam.SkillRelations[current] == array[i])
					{
						this.UseSkillMoren(skillId);
					}
				}
			}
		}
	}

	private void UseSkillMoren(int skillId)
	{
		// Uses the target's logic position and mParam. UseSkillBySuitChange has already checked
		// that the target is non-null.
		Global.mInterClient.UseSkill(skillId, DisplayMap.mTarget.mLogicPositionX, DisplayMap.mTarget.mLogicPositionY, DisplayMap.mTarget.mParam, 0);
	}

	/// <summary>
	/// Cover 1 overwrites the wheel slot at Button_Pos. Any other value fills the slot only when it
	/// is empty, meaning ButtonID is 0. The layout is saved after each change.
	/// </summary>
	private void AddRotary(object param)
	{
		Dictionary<string, int> dictionary = param as Dictionary<string, int>;
		if (dictionary != null)
		{
			int typeId = dictionary["Type_Id"];
			int itemPos = dictionary["Item_Pos"];
			int buttonType = dictionary["Button_Type"];
			int iconId = dictionary["IconID"];
			int buttonPos = dictionary["Button_Pos"];
			int cover = dictionary["Cover"];
			if (cover == 1)
			{
				Rotary.ButtonTrans[buttonPos].SetButton(typeId, buttonType, itemPos, iconId, -1, false);
				Rotary.saveSet();
			}
			else if (Rotary.ButtonTrans[buttonPos].ButtonID == 0)
			{
				Rotary.ButtonTrans[buttonPos].SetButton(typeId, buttonType, itemPos, iconId, -1, false);
				Rotary.saveSet();
			}
		}
	}

	public void AddSkillEffect(object param)
	{
		Dictionary<string, object> dictionary = param as Dictionary<string, object>;
		if (dictionary != null)
		{
			int skillId = (int)dictionary["SkillID"];
			// CheckVacancy returns -1 when no slot can take the skill, and then no effect is
			// shown.
			int slot = Rotary.CheckVacancy(skillId, false);
			if (slot == -1)
			{
				return;
			}
			Vector3 pos = (Vector3)dictionary["Pos"];
			Rotary.ShowAddSkillEffect(slot, skillId, pos);
		}
	}

	private void ShortcutBar(int _num)
	{
		this.mShortcutBar.ShowPanel(_num);
	}

	/// <summary>
	/// Each dictionary value containing far_npc is split around "&lt;window&gt;". Example:
	/// "{npc:Shop_42}&lt;window&gt;hi" has its first and last prefix characters dropped, is split
	/// on ':' and then '_', and yields title "Shop", id 42 and context "&lt;window&gt;hi".
	/// </summary>
	private void CheckPLAYERTalk(object msg)
	{
		Dictionary<object, object> dictionary = msg as Dictionary<object, object>;
		foreach (KeyValuePair<object, object> current in dictionary)
		{
			string text = current.Value.ToString();
			if (text.Contains("far_npc"))
			{
				int startIndex = text.IndexOf("<window>");
				string context = text.Substring(startIndex);
				string tag = text.Substring(0, startIndex);
				tag = tag.Substring(1, tag.Length - 2);
				string[] array = tag.Split(new char[]
				{
					':'
				});
				array = array[1].Split(new char[]
				{
					'_'
				});
				int parsedId;
				// A failed parse leaves 0, so GetTalkData then receives npc id 0.
				int.TryParse(array[1], out parsedId);
				uint npcId = (uint)parsedId;
				this._xmlDataParse.GetTalkData(array[0], context, npcId);
			}
		}
		if (this.RecPKHDTS)
		{
			// This part needs "msg" to be a string, and "seed" to be an int when the HDTS tag is
			// present.
			string talk = (string)dictionary["msg"];
			if (Global.mInterClient.mMainCharacter.mLevel >= 1 && talk.Contains("<HDTS>"))
			{
				// The HDTS tag is removed and the rest is forwarded as msgType 4883. The seed is
				// kept in HDTSSeed for later use.
				talk = talk.Replace("<HDTS>", string.Empty);
				InterSource.Msgparam msgparam = new InterSource.Msgparam();
				msgparam.msgType = 4883;
				this.HDTSSeed = (int)dictionary["seed"];
				msgparam.param = talk;
				this.uiToui(msgparam);
				return;
			}
			if (talk.Contains("<confirm_game>"))
			{
				talk = talk.Replace("<confirm_game>", string.Empty);
				this.jylparam = JYLPanel.MakeJYLPanelParam(dictionary, talk);
				// When the JYL panel is open the message is added at once. Otherwise it is queued
				// through JYLPanel.AddParam and an icon is shown.
				if (this.jylPanel != null)
				{
					this.jylPanel.GetComponent<JYLPanel>().AddMsg(this.jylparam);
					return;
				}
				JYLPanel.AddParam(this.jylparam);
				string headParam = JYLPanel.GetHeadParam(this.jylparam);
				this._GamePanelController.ShowJYLIcon(headParam);
				return;
			}
			else if (talk.Contains("<confirm_goagain>"))
			{
				this._GamePanelController.Msg = talk;
				this._GamePanelController.mBigNews.spriteName = "wbf";
				this._GamePanelController.mBigNews.gameObject.SetActive(true);
				// The big-news banner is hidden 60 s after the latest message; its earlier timer is
				// stopped.
				base.StopCoroutine("WaitNewsBig");
				base.StartCoroutine("WaitNewsBig");
			}
		}
	}

	/// <summary>
	/// Started and stopped by its string name, because Unity's StopCoroutine(string) only finds
	/// coroutines that were started with the string overload.
	/// </summary>
	private IEnumerator WaitNewsBig()
	{
		yield return new WaitForSeconds(60f);
		this._GamePanelController.mBigNews.gameObject.SetActive(false);
		yield break;
	}

	private void processNPCTalk(object param)
	{
		Dictionary<object, object> dictionary = param as Dictionary<object, object>;
		if (dictionary != null)
		{
			// Unboxing needs the exact stored type, so srcid must be boxed as uint and flags and
			// param as int.
			uint srcid = (uint)dictionary["srcid"];
			int flags = (int)dictionary["flags"];
			int talkParam = (int)dictionary["param"];
			string title = (string)dictionary["title"];
			string msg = (string)dictionary["msg"];
			this._xmlDataParse.GetTalkData(title, msg, srcid);
		}
	}

	private void InsertTask(object param)
	{
		InterMsg.InterTask interTask = param as InterMsg.InterTask;
		// The task name is cut at its first space. Example: "Main Quest" becomes "Main".
		string text = interTask.mName;
		if (text.Contains(" "))
		{
			text = text.Substring(0, text.IndexOf(" "));
		}
		// Task 150 in state 1793, or any task in state 2233, turns on automatic task running.
		if ((interTask.mTaskID == 150 && interTask.mState == 1793) || interTask.mState == 2233)
		{
			this._DisplayGround.AutoDoTask = true;
		}
		// Task 150 in state 1804 also starts the little-map check and sets AutoHGHYTask.
		if (interTask.mTaskID == 150 && interTask.mState == 1804)
		{
			this.littleMap.StartCheckMap = true;
			this.AutoHGHYTask = true;
		}
		this._xmlDataParse.GetTaskData(interTask.mShortDesp, text, interTask.mTaskID, interTask.mState, interTask.mParam_1, interTask.mParam_2, interTask.mParam_3, interTask.mParam_4);
	}

	private void processNameAdd(object param)
	{
		uint id = (uint)param;
		// mGhosts is locked because it is shared with the client code. It is keyed by the id
		// written as a decimal string.
		lock (Global.mInterClient.mMap.mGhosts)
		{
			if (DisplayMap.mLayerMid != null && Global.mInterClient != null && Global.mInterClient.mMap.mGhosts.ContainsKey(id.ToString()))
			{
				// The ghost name is applied only when the scene also has a display object with
				// this id.
				DisplayObjectPlayer displayObjectPlayer = (DisplayObjectPlayer)DisplayMap.mLayerMid.find_object(id);
				if (displayObjectPlayer != null)
				{
					DisplayMap.SetGhostName(Global.mInterClient.mMap.mGhosts[id.ToString()], displayObjectPlayer);
				}
			}
		}
	}

	private void processNewFunction(object param)
	{
		Dictionary<string, object> dictionary = param as Dictionary<string, object>;
		int flag = (int)dictionary["flag"];
		string icon = (string)dictionary["Icon"];
		string msg = (string)dictionary["msg"];
		string msgDetail = (string)dictionary["msgDetail"];
		// Only flag 2 changes state. It records the function as opened for every icon and also
		// confirms it on the shortcut bar for the seven listed icons.
		switch (flag)
		{
		case 0:
			break;
		case 1:
			switch (icon)
			{
			case "技能系统":
			case "翅膀系统":
			case "装备强化":
			case "元神系统":
			case "VIP":
			case "坐骑系统":
			case "勋章系统":
				break;
			default:
				return;
			}
			break;
		case 2:
			Global.AddFunctionOpen(icon);
			switch (icon)
			{
			case "技能系统":
			case "翅膀系统":
			case "装备强化":
			case "元神系统":
			case "VIP":
			case "坐骑系统":
			case "勋章系统":
				this.mShortcutBar.ConfirmNewFunction(icon);
				break;
			}
			break;
		default:
			return;
		}
	}

	private void processSevenDayWindown(object param)
	{
		int num = (int)param;
		InterSource.Msgparam msgparam = new InterSource.Msgparam();
		// 53 forwards msgType 16896 with direction 0. 100 and 101 set the static ShowJiHuo and
		// ShowVIP flags. 220 opens the seven-day window. Other values do nothing.
		switch (num)
		{
		case 53:
			msgparam.msgType = 16896;
			msgparam.msgDirection = 0;
			this.uiToui(msgparam);
			break;
		case 100:
			UIMsgReceive.ShowJiHuo = 1;
			break;
		case 101:
			UIMsgReceive.ShowVIP = 1;
			break;
		case 220:
			msgparam.msgType = UiMsgType.UIMSG_OPEN_SEVENDAY;
			this.uiToui(msgparam);
			break;
		}
	}

	private void processOpenGUIPanel(object param)
	{
		int num = (int)param;
		// Only 100 results in an action, forwarding msgType 4353 through uiToui.
		if (num == 100)
		{
			InterSource.Msgparam msgparam = new InterSource.Msgparam();
			msgparam.msgType = 4353;
			this.uiToui(msgparam);
		}
		else
		{
			if (num != 101)
			{
				return;
			}
		}
	}

	/// <summary>
	/// Routes a finished download by netData.type to the panel that asked for it and passes the
	/// file url. Most cases first check that the panel is open and otherwise ignore the result.
	/// </summary>
	private void dataLoadOk(object param)
	{
		InterSource.NetData netData = param as InterSource.NetData;
		switch (netData.type)
		{
		case 288:
			if (this.smelterPanel != null)
			{
				this.smelterPanel.GetComponent<Smelter>().Update_RoleIcon(netData.url);
				return;
			}
			break;
		case 770:
			if (this.attributePanel != null && this._Attribute != null)
			{
				this._Attribute.Update_RoleIcon(netData.url);
				return;
			}
			break;
		// The equip, sell, bonus depot and depot panels are tried in that order, and only the
		// first open one gets the icon.
		case 1026:
			if (this.equipPanel != null && this.EquipPanelObj != null)
			{
				this.EquipPanelObj.Update_EquipIcon(netData.url);
				return;
			}
			if (this.SellPanel != null && this.mSellPanel != null)
			{
				this.mSellPanel.Update_EquipIcon(netData.url);
				return;
			}
			if (this.bonusdepotPanel != null && this.mBonusDepot != null)
			{
				this.mBonusDepot.Update_EquipIcon(netData.url);
				return;
			}
			if (this.DepotPanel != null && this.localDepot != null)
			{
				this.localDepot.Update_EquipIcon(netData.url);
				return;
			}
			break;
		case 1029:
			// Called with no null check on _ChatMessage, unlike most other cases.
			this._ChatMessage.Update_RoleIcon(netData.url);
			return;
		case 1031:
			if (this.chatPanel != null)
			{
				this.chatPanel.GetComponent<Chat>().Update_RoleIcon(netData.url);
				return;
			}
			break;
		case 1032:
			if (this.changItemTipsPanel != null)
			{
				this.changItemTipsPanel.GetComponent<ChangItemTips>().Update_RoleIcon(netData.url);
				return;
			}
			break;
		case 1033:
			if (this.activateTipsPanel != null)
			{
				this.activateTipsPanel.GetComponent<ActivateTips>().Update_SkillIcon(netData.url);
				return;
			}
			break;
		case 1040:
			if (this.mallPanel != null)
			{
				this.mallPanel.GetComponent<Mall>().Update_ShopIcon(netData.url);
				return;
			}
			break;
		case 1041:
			if (this.smelterPanel != null)
			{
				Smelter smelter = this.smelterPanel.GetComponent<Smelter>();
				if (smelter.ZBQHPanel != null)
				{
					smelter.ZBQHPanel.GetComponent<QiangHua>().Update_StoneIcon(netData.url);
					return;
				}
			}
			break;
		case 1042:
			if (this.smelterPanel != null)
			{
				this.smelterPanel.GetComponent<Smelter>().Update_ItemIcon(netData.url);
				return;
			}
			break;
		case 1045:
			if (this.bonusPanel != null)
			{
				this.bonusPanel.GetComponent<TreasureDig>().Update_Icon(netData.url);
				return;
			}
			break;
		case 1046:
			if (this.sevendayPanel != null)
			{
				SevenDay sevenDay = this.sevendayPanel.GetComponent<SevenDay>();
				for (int i = 0; i < sevenDay.mObjList.Count; i++)
				{
					sevenDay.mObjList[i].GetComponent<SevenDayObj>().Update_Icon(netData.url);
				}
				return;
			}
			break;
		case 1047:
			if (this.fuliPanel != null)
			{
				Fuli fuli = this.fuliPanel.GetComponent<Fuli>();
				for (int j = 0; j < fuli.mObjList.Count; j++)
				{
					fuli.mObjList[j].GetComponent<Fuliobj>().Update_Icon(netData.url);
				}
				return;
			}
			break;
		case 1048:
			if (this.shouchongPanel != null)
			{
				this.shouchongPanel.GetComponent<ShouChong>().Update_Icon(netData.url);
				return;
			}
			break;
		case 1049:
			if (this.chaozhiPanel != null)
			{
				this.chaozhiPanel.GetComponent<ChaoZhiHaoLi>().Update_Icon(netData.url);
				return;
			}
			break;
		case 1056:
			if (this.CzJlPanel != null)
			{
				SevenDayCz sevenDayCz = this.CzJlPanel.GetComponent<SevenDayCz>();
				for (int k = 0; k < sevenDayCz.mObjList.Count; k++)
				{
					sevenDayCz.mObjList[k].GetComponent<CZLB>().Update_Icon(netData.url);
				}
				return;
			}
			break;
		case 1057:
			if (this.everydayPanel != null)
			{
				this.everydayPanel.GetComponent<EveryDay>().Update_Icon(netData.url);
				return;
			}
			break;
		case 1058:
			if (this.JYPanel != null)
			{
				this.JYPanel.GetComponent<JYGift>().Update_Icon(netData.url);
				return;
			}
			break;
		case 1059:
			if (this.SIHUOPanel != null)
			{
				this.SIHUOPanel.GetComponent<SiHuo>().Update_Icon(netData.url);
				return;
			}
			break;
		case 1060:
			if (this.BonusItemPanel != null)
			{
				this.BonusItemPanel.GetComponent<TreasureItem>().Update_Icon(netData.url);
				return;
			}
			break;
		case 1282:
			if (this.skillPanel != null && this.SkillPanelObj != null)
			{
				this.SkillPanelObj.Update_SkillIcon(netData.url);
				return;
			}
			break;
		case 3330:
			// The url is not used. Every wheel button reloads its own icon.
			Rotary.UpdateButton_Icon();
			return;
		case 3586:
			if (this.spiritPanel != null && this.spiritPanelObj != null)
			{
				this.spiritPanelObj.Update_SpiritIcon(netData.url);
				return;
			}
			break;
		case 3841:
			if (this.TransactionObj != null)
			{
				this.TransactionObj.Update_TransactionIcon(netData.url);
				return;
			}
			break;
		case 3842:
			if (this.PlayerProperty != null)
			{
				this.PlayerProperty.Update_PropertyIcon(netData.url);
				return;
			}
			break;
		// Updates every open panel in this group, not just the first one. Only mBuyPlugs ends the
		// method early.
		case 4150:
			if (this.qhlbPanel != null)
			{
				this.qhlbPanel.GetComponent<QHLB>().Update_RoleIcon(netData.url);
			}
			if (this.zzhyPanel != null)
			{
				this.zzhyPanel.GetComponent<ZZHY>().Update_RoleIcon(netData.url);
			}
			if (this.kfylPanel != null)
			{
				this.kfylPanel.GetComponent<KFYL>().Update_RoleIcon(netData.url);
			}
			if (this.zjjnPanel != null)
			{
				this.zjjnPanel.GetComponent<ZJJN>().Update_RoleIcon(netData.url);
			}
			if (this.zgbqPanel != null)
			{
				this.zgbqPanel.GetComponent<ZGBQ>().Update_RoleIcon(netData.url);
			}
			if (this.qwfwPanel != null)
			{
				this.qwfwPanel.GetComponent<QWFW>().Update_RoleIcon(netData.url);
			}
			if (this.mBuyPlugs != null)
			{
				this.mBuyPlugs.Update_RoleIcon(netData.url);
				return;
			}
			break;
		case 4611:
			if (this._dialogControllerSpecial != null)
			{
				this._dialogControllerSpecial.GetComponent<NewDialogControllerSpecial>().doItemLoad(netData.url);
				return;
			}
			break;
		case 6408:
			if (this.livenessPanel != null)
			{
				LivenessController liveness = this.livenessPanel.GetComponent<LivenessController>();
				if (liveness != null)
				{
					// UpdataReward takes no url, so the panel refreshes its rewards on its own.
					liveness.UpdataReward();
				}
			}
			break;
		case 6409:
			if (this.tesewanfaPanel != null)
			{
				this.tesewanfaPanel.GetComponent<TesewanfaPanel>().UpdateRewardImg();
				// The special-play panel takes priority. The dialog controller gets the reward
				// image only when that panel is closed.
				return;
			}
			if (this._dialogController != null)
			{
				this._dialogController.ShowRewardImg();
				return;
			}
			break;
		case 6914:
			if (this.medalPanel != null && this.mMedal != null)
			{
				this.mMedal.Update_MedalIcon(netData.url);
				return;
			}
			break;
		case 8451:
			if (this.wingPanel != null && this.WingPanelObj != null)
			{
				this.WingPanelObj.Update_WingIcon(netData.url);
				return;
			}
			break;
		case 14080:
			this.itemTipPanel.UpdataTipIcon(netData.url);
			return;
		case 14850:
			if (this.rechargeActivityPanel != null)
			{
				this.rechargeActivity.Update_rechargeIcon(netData.url);
				return;
			}
			break;
		case 15872:
			if (this.ZhuanshengPanel != null)
			{
				this.ZhuanshengPanel.GetComponent<Zhuanshengshizhe>().SetItemTexture(netData.url);
				return;
			}
			break;
		case 16130:
			if (this.mPortableShop != null)
			{
				this.mPortableShop.Update_PortableShop_SellIcon(netData.url);
				return;
			}
			break;
		case 16131:
			if (this.mPortableShop != null)
			{
				this.mPortableShop.Update_PortableShop_BuyIcon(netData.url);
				return;
			}
			break;
		case 16642:
			if (this.eightDiagramsPanel != null)
			{
				this.eightDiagramsPanel.GetComponent<EightDiagramsMsg>().UpdateBgLoadDiaGifts(netData.url);
				return;
			}
			break;
		case 16645:
			if (this.eightDiagramsPanel != null)
			{
				this.eightDiagramsPanel.GetComponent<EightDiagrams>().UpdateGiftShow(netData.url);
				return;
			}
			break;
		// An enum constant used as a case label must differ in value from every other label, or
		// the switch will not compile.
		case (int)FILETYPE.TYPE_ICON:
			if (this.impHegemonyPanel != null)
			{
				this.impHegemonyPanel.GetComponent<ImperialHegemony>().UpdateImageShow(netData.url);
				return;
			}
			break;
		case 17409:
			FunPreNotice.UpdateLoadPic(netData.url);
			return;
		case 20483:
			if (this.ChouJiangPanel != null)
			{
				ChouJiangPanel chouJiang = this.ChouJiangPanel.GetComponent<ChouJiangPanel>();
				if (chouJiang != null)
				{
					chouJiang.LoadRewardTextureDone(netData.url);
				}
			}
			break;
		case 20484:
			// littleMap is used without a null check, so it is expected to exist whenever these
			// types arrive.
			this.littleMap.LoadChouJiangTextureDone(netData.url);
			return;
		case 24579:
			this.littleMap.LoadFufeiChouJiangTexture(netData.url);
			break;
		default:
			return;
		}
	}

	private void LoadDepot(int pos)
	{
		this.localDepot.ChangeItem(pos);
	}

	private void LoadEquip(int pos)
	{
		this.EquipPanelObj.ChangeItem(pos);
	}

	private void LoadSell(int pos)
	{
		this.mSellPanel.ChangeItem(pos);
	}

	private void SlotAdd()
	{
		// The depot is upgraded only while its panel is open.
		if (this.DepotPanel != null)
		{
			this.localDepot.UpLvDepotHander();
		}
	}

	private void LoadAttribute(int Pos)
	{
		this._Attribute.ChangeItem(Pos);
	}

	private void LoadAttributeNaijiu(int Pos)
	{
		// Only a slot that holds an item with no durability left raises the repair notice.
		if (Global.mInterClient.mMainCharacter.mItems.ContainsKey(Pos))
		{
			InterMsg.InterItem interItem = Global.mInterClient.mMainCharacter.mItems[Pos];
			if (interItem.mDuration <= 0)
			{
				string msg;
				// The PlayerPrefs counter is kept per character name. A value above 2 picks the
				// notice whose link opens the quick repair panel instead of the regular one.
				if (PlayerPrefs.HasKey("mOneKeyRepairTips" + Global.mInterClient.mMainCharacter.mName) && PlayerPrefs.GetInt("mOneKeyRepairTips" + Global.mInterClient.mMainCharacter.mName) > 2)
				{
					msg = "<NewFunction>\n\t<Function>\n\t\t<name>一键修复</name>\n<lable text=\"[bde611][a328ec][装备损坏][-]修复损坏的装备[-]\n[08dc2b][url=event:local_repairshopquick_panel]点击修复[ea0908][一键修复][-][/url][-]\"/>\t</Function>\n</NewFunction>";
				}
				else
				{
					msg = "<NewFunction>\n\t<Function>\n\t\t<name>一键修复</name>\n<lable text=\"[bde611][a328ec][装备损坏][-]修复损坏的装备[-]\n[08dc2b][url=event:local_repairshop_panel]点击修复[ea0908][一键修复][-][/url][-]\"/>\t</Function>\n</NewFunction>";
				}
				// The notice panel is activated before AddNotice so that the new entry shows at
				// once.
				NewFunctionPanel component = this._ChatMessage.newFunctionPanel.GetComponent<NewFunctionPanel>();
				component.gameObject.SetActive(true);
				component.AddNotice(msg);
			}
		}
	}

	private void openOtherPlayerPanel(object param)
	{
		// The boxed param must hold a uint player id.
		this.OplayerS.loadMsg((uint)param);
	}

	private void Info_Player(object param)
	{
		Dictionary<object, object> dictionary = param as Dictionary<object, object>;
		if (dictionary != null)
		{
			// The property panel takes the id and refreshes only when the message's name matches
			// the player it is showing.
			if (this.PlayerProperty != null && (string)dictionary["name"] == this.PlayerProperty.TargetName)
			{
				this.PlayerProperty.TargetID = (uint)dictionary["player_id"];
				this.PlayerProperty.SetDate();
			}
			// mLayerMid is not checked for null here, unlike in processNameAdd. A player is
			// the only kind whose star level, buffs and ghost name get refreshed.
			DisplayObjectPlayer displayObjectPlayer = (DisplayObjectPlayer)DisplayMap.mLayerMid.find_object((uint)dictionary["player_id"]);
			if (displayObjectPlayer != null && displayObjectPlayer.mObjectType == (int)E_OBJECT_TYPE.PLAYER)
			{
				displayObjectPlayer.CheckStarLevel();
				this._gameMsgReceive.CheckParalysis(displayObjectPlayer);
				this._gameMsgReceive.CheckRingBuff();
				lock (Global.mInterClient.mMap.mGhosts)
				{
					if (Global.mInterClient.mMap.mGhosts.ContainsKey(displayObjectPlayer.mParam.ToString()))
					{
						InterMsg.InterGhost mGhost = Global.mInterClient.mMap.mGhosts[displayObjectPlayer.mParam.ToString()];
						DisplayMap.SetGhostName(mGhost, displayObjectPlayer);
					}
				}
			}
			// The hegemony panel is updated even when the scene has no object for this player.
			if (this.impHegemonyPanel != null)
			{
				this.impHegemonyPanel.GetComponent<ImperialHegemony>().UpdatePlayerShow((string)dictionary["name"], (uint)dictionary["player_id"]);
			}
		}
	}

	private void SetOtherPlayerTradeInviteButton(object param)
	{
		// The inviter's name is stored first, so the icon shown next has an invite to act on.
		this.OplayerS.SaveTransactionLis((string)param);
		this._GamePanelController.ShowTransactionIcon();
	}

	public void OtherPlayerTradeInvite()
	{
		this.OplayerS.ShowConfirmPanel();
		if (this.OplayerS.ConfirmPanel != null)
		{
			// Depth is set only when ShowConfirmPanel actually created the panel.
			this.SetDepth(this.OplayerS.ConfirmPanel, 0, 0);
		}
	}

	private void OtherPlayerTradeInfo()
	{
		// The bundle is loaded only when the panel does not exist yet and a trade target is set.
		// An existing panel is reopened instead, and with neither nothing happens.
		if (this.TransactionObj == null && Global.mInterClient.mMainCharacter.mTradeTarget != string.Empty)
		{
			this.PanelOut(true);
			this._BGController.center_x = 0f;
			this._BGController.center_y = -5f;
			// Hex sizes: 0x459 is 1113 wide and 0x2a3 is 675 high, centered with a 5-unit downward
			// offset.
			this._BGController.width = 0x459;
			this._BGController.height = 0x2a3;
			this._BGController.innerToTop = 1000;
			this._BGController.innerBGLeftX = 0f;
			this._BGController.innerBGTopY = 0f;
			this._BGController.innerBGWidth = 0;
			this._BGController.innerBGHeight = 0;
			this._BGController.ShowBG(true, false, false, 0);
			this._BGController.ChangeInnerBG("1-8-BG_0");
			this.JiaZai.SetActive(true);
			this.SecPanel = true;
			// The loading indicator stays active until the loadTransaction callback runs after the
			// bundle loads.
			this.loadAssetBundle("transactionpanel", new AssetInfo.loadAssetBundleComplete(this.loadTransaction), null);
		}
		else if (this.TransactionObj != null)
		{
			this.TransactionObj.OpenTransactionPanel();
		}
	}

	private void ProcessChinaLimit(object param)
	{
		InterSource.Msgparam msgparam = new InterSource.Msgparam();
		msgparam.msgType = 14081;
		// The param is forwarded unchanged as msgType 14081.
		msgparam.param = param;
		this.uiToui(msgparam);
	}
}
