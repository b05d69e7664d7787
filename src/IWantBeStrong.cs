using System;
using UnityEngine;

/// <summary>
/// The "I want to be stronger" panel: one IWantBeStrongRow per entry of the server's list (window
/// 61, the entries '?'-separated).
/// </summary>
public class IWantBeStrong : MonoBehaviour
{
    public GameObject Res_Row;
    public UIGrid mGrid;
    public UIScrollView mScrollView;

    public void SetData(string msg)
    {
        foreach (Transform t in mGrid.GetChildList())
        {
            NGUITools.Destroy(t.gameObject);
        }
        foreach (string entry in msg.Split(new char[] { '?' }, StringSplitOptions.RemoveEmptyEntries))
        {
            IWantBeStrongRow row = NGUITools.AddChild(mGrid.gameObject, Res_Row).GetComponent<IWantBeStrongRow>();
            row.Init(entry);
            row.SetScrollView(mScrollView);
        }
        mGrid.Reposition();
    }
}
