using System.Collections.Generic;
using InterPacket;

namespace InterMsg
{
    /// <summary>
    /// The server notices that reach the UI (UIMsgReceive): each reads its fields in order, updates
    /// the client's tables where it carries their data, and raises its InterClientEvent.
    /// </summary>
    public partial class InterClient
    {
        void DispatchUI(int cmd, ByteArray msg)
        {
            Dictionary<object, object> d = new Dictionary<object, object>();
            Dictionary<string, object> s = new Dictionary<string, object>();
            switch ((InterMsgId)cmd)
            {
                case InterMsgId.ID_CMD_NPC_TALK_WINDOW:
                    d["windowid"] = msg.readInt();
                    d["talkid"] = msg.readInt();
                    d["srcid"] = (uint)msg.readInt();
                    d["msg"] = readString(msg);
                    InterClientEvent.Call_NPC_TALK_WINDOW(d);
                    break;
                case InterMsgId.ID_CMD_NPC_TALK_MSG:
                    d["srcid"] = (uint)msg.readInt();
                    d["flags"] = msg.readInt();
                    d["param"] = msg.readInt();
                    d["title"] = readString(msg);
                    d["msg"] = readString(msg);
                    InterClientEvent.Call_NPC_TALK(d);
                    break;
                case InterMsgId.ID_CMD_PLAYER_TALK:
                    d["msg"] = readString(msg);
                    d["seed"] = msg.readInt();
                    InterClientEvent.Call_PLAYER_TALK(d);
                    break;
                case InterMsgId.ID_CMD_TASK:
                    InterTask task = new InterTask();
                    task.mTaskID = msg.readInt();
                    task.mState = msg.readInt();
                    task.mName = readString(msg);
                    task.mShortDesp = readString(msg);
                    task.mParam_1 = msg.readInt();
                    task.mParam_2 = msg.readInt();
                    task.mParam_3 = msg.readInt();
                    task.mParam_4 = msg.readInt();
                    InterClientEvent.Call_TASK(task);
                    break;
                case InterMsgId.ID_CMD_NAME_ADD:
                    InterClientEvent.Call_NAME_ADD((uint)msg.readInt());
                    break;
                case InterMsgId.ID_CMD_NEW_FUNCTION:
                    s["flag"] = msg.readInt();
                    s["Icon"] = readString(msg);
                    s["msg"] = readString(msg);
                    s["msgDetail"] = readString(msg);
                    InterClientEvent.Call_NEW_FUNCTION(s);
                    break;
                case InterMsgId.ID_CMD_SEVENDAY_WINDOW:
                    InterClientEvent.Call_SEVENDAY_WINDOW(msg.readInt());
                    break;
                case InterMsgId.ID_CMD_OPEN_GUI_PANEL:
                    InterClientEvent.Call_OPEN_GUI_PANEL(msg.readInt());
                    break;
                case InterMsgId.ID_CMD_ACTIVITY_LEVEL:
                    s["allpoint"] = msg.readInt();
                    s["addtype"] = readString(msg);
                    s["addpoint"] = msg.readInt();
                    s["addCnt"] = msg.readInt();
                    InterClientEvent.Call_ACTIVITY_LEVEL(s);
                    break;
                case InterMsgId.ID_CMD_MAIN_POWER:
                    d["oldAllce"] = _mMainCharacter.mAllce;
                    d["newAllce"] = _mMainCharacter.mAllce = msg.readInt();
                    InterClientEvent.Call_MAIN_POWER(d);
                    break;
                case InterMsgId.ID_CMD_SUIT_SKILL:
                    d["skill_type"] = msg.readInt();
                    d["skill_isactive"] = msg.readInt();
                    InterClientEvent.Call_SUIT_SKILL(d);
                    break;
                case InterMsgId.ID_CMD_ADD_ROTARY:
                    Dictionary<string, int> r = new Dictionary<string, int>();
                    foreach (string key in new string[] { "Type_Id", "Item_Pos", "Button_Type", "IconID", "Button_Pos", "Cover" })
                        r[key] = msg.readInt();
                    InterClientEvent.Call_ADD_ROTARY(r);
                    break;
                case InterMsgId.ID_CMD_OTHER_PLAYER:
                    InterClientEvent.Call_OTHER_PLAYER((uint)msg.readInt());
                    break;
                case InterMsgId.ID_CMD_PLAYER_INFO:
                    InterGhost ghost = new InterGhost();
                    ghost.mID = (uint)msg.readInt();
                    ghost.mName = readString(msg);
                    ghost.mGhostJob = msg.readInt();
                    ghost.mGhostGender = msg.readInt();
                    ghost.mLevel = msg.readInt();
                    lock (mMap.mMiniGhosts)
                        mMap.mMiniGhosts[ghost.mID] = ghost;
                    d["player_id"] = ghost.mID;
                    d["name"] = ghost.mName;
                    InterClientEvent.Call_PLAYER_INFO(d);
                    break;
                case InterMsgId.ID_CMD_TRADE_INVITE:
                    InterClientEvent.Call_TRADE_INVITE(readString(msg));
                    break;
                case InterMsgId.ID_CMD_TRADE_TARGET:
                    _mMainCharacter.mTradeTarget = readString(msg);
                    InterClientEvent.Call_TRADE_INFO(null);
                    break;
                case InterMsgId.ID_CMD_CHINA_LIMIT:
                    InterClientEvent.Call_CHINA_LIMIT(mChinaLimitTime = msg.readInt());
                    break;
                case InterMsgId.ID_CMD_VIP_INFO:
                    s["vip"] = _mMainCharacter.mVip = msg.readInt();
                    s["timelimit"] = msg.readInt();
                    InterClientEvent.Call_VIP_INFO(s);
                    break;
                case InterMsgId.ID_CMD_SLOT_ADD:
                    InterClientEvent.Call_SLOT_ADD(null);
                    break;
                case InterMsgId.ID_CMD_SKILL_ADD:
                    InterSkill skill = new InterSkill();
                    skill.mTypeID = msg.readInt();
                    skill.mLevel = msg.readInt();
                    lock (_mMainCharacter.mSkills)
                        _mMainCharacter.mSkills[skill.mTypeID] = skill;
                    InterClientEvent.Call_SKILL_ADD(skill.mTypeID);
                    break;
                case InterMsgId.ID_CMD_GUIDE:
                    InterClientEvent.Call_GUIDE(msg.readInt());
                    break;
                case InterMsgId.ID_CMD_REBORN:
                    InterClientEvent.Call_REBORN(_mMainCharacter.mRebornLevel = msg.readInt());
                    break;
            }
        }
    }
}
