// PENDING: stand-ins for other issues' classes until they land on main; this file is deleted then.
using System.Collections.Generic;
using UnityEngine;

public class XmlDataParse : MonoBehaviour { public string mDialogHtml; public int mCurNpcID; }

public class LittleMap : MonoBehaviour { public int mLeaveCount; public void SureLeaveFB() { mLeaveCount++; } }

public class DisplayMap
{
    public static bool mBlueEffectFlag = true, mPurpleEffectFlag = true, mGoldenEffectFlag = true, mOrangeEffectFlag = true, mRedEffectFlag = true;
    public static DisplayLayer mLayerMid = new DisplayLayer();
    public static DisplayObjectPlayer mTarget;
}

public class DisplayLayer
{
    public Dictionary<uint, DisplayPixesObject> mObjs = new Dictionary<uint, DisplayPixesObject>();
    public DisplayPixesObject find_object(uint id) { DisplayPixesObject o; mObjs.TryGetValue(id, out o); return o; }
}

public class DisplayPixesObject : MonoBehaviour { public int mLogicPositionX, mLogicPositionY; }

public class DisplayObjectPlayer : DisplayPixesObject { }
