// PENDING: stand-ins for other issues' classes until they land on main; this file is deleted then.
using UnityEngine;

public class XmlDataParse : MonoBehaviour { public string mDialogHtml; public int mCurNpcID; }

public class LittleMap : MonoBehaviour { public int mLeaveCount; public void SureLeaveFB() { mLeaveCount++; } }
