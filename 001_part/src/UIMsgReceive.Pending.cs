// PENDING: stand-ins for the members UIMsgReceive's files call on classes of issues 5 and 6 (DisplayMap,
// GameMsgReceive, Global, ChatMessage, Recieve, the smelter tabs) until those classes have them; the classes' own
// members take precedence, and this file is deleted then.
using System.Collections.Generic;
using InterMsg;
using UnityEngine;

public static class UIMsgReceivePending
{
    static bool sChangeCameraSize;
    static int sConnectState, sAllActivityLevelPoint, sMaxActivityLevelPoint;
    static List<string> sFunctionOpen = new List<string>();

    extension(DisplayMap)
    {
        public static bool ChangeCameraSize { get { return sChangeCameraSize; } set { sChangeCameraSize = value; } }
        public static int mConnectState { get { return sConnectState; } set { sConnectState = value; } }
        public static int mAllActivityLevelPoint { get { return sAllActivityLevelPoint; } set { sAllActivityLevelPoint = value; } }
        public static int mMaxActivityLevelPoint { get { return sMaxActivityLevelPoint; } set { sMaxActivityLevelPoint = value; } }

        public static void SetGhostName(InterGhost ghost, DisplayObjectPlayer obj)
        {
            if (obj != null)
            {
                obj.mName = obj.mTextName.text = ghost.mName;
            }
        }
    }

    extension(Global)
    {
        public static void AddFunctionOpen(string name)
        {
            if (!sFunctionOpen.Contains(name))
            {
                sFunctionOpen.Add(name);
            }
        }
    }

    public static void CheckParalysis(this GameMsgReceive g, DisplayObjectPlayer p) { }
    public static void CheckRingBuff(this GameMsgReceive g) { }
    public static void OnEnterGame(this Recieve r) { }
    public static void Update_RoleIcon(this ChatMessage c, string url) { }

    extension(ChatMessage c)
    {
        public GameObject newFunctionPanel { get { return c.transform.Find("newFunctionPanel").gameObject; } }
    }

    public static void AllLuckInit(this HeCheng h, string msg) { }
    public static void HeChengResult(this HeCheng h, string msg) { }
    public static void InlaySuccess(this XiangQian x, string msg) { }
    public static void DigoutSuccess(this XiangQian x, string msg) { }
    public static void GetNextLevelData(this QiangHua q, string msg) { }
    public static void QHResult(this QiangHua q, string msg) { }
    public static void GetCurEquipData(this QiangHua q, string msg) { }
    public static void Update_StoneIcon(this QiangHua q, string url) { }
    public static void BoLiResult(this BoLi b, string msg) { }
    public static void RecData(this XiLian x, string msg) { }
    public static void SetGlodData(this ZBFuMo z, string msg) { }
    public static void RightFuMo(this ZBFuMo z, string msg) { }
    public static void MoveData(this ZBFuMo z, string msg) { }
    public static void SetMoveData(this ZBFuMo z, string msg) { }
    public static void SetTexture(this ZBFuMo z, string msg) { }
}
