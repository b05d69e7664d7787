/*
 * Fills the recharge-reward panel: gifts become CZLB rows with icons, and other messages go field
 * by field onto the labels.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The recharge-reward panel, server windows 37 and 58 (gifts) and 47 (daily data).
/// </summary>
public class SevenDayCz : MonoBehaviour
{
    public UILabel[] mLabels;
    public UILabel[] mButtonLabels;
    public List<GameObject> mObjList = new List<GameObject>();

    public void Gift(string msg, int windowId)
    {
        SevenDayObj.ShowRows<CZLB>(mLabels, mObjList, msg);
    }

    public void SetBT(string msg)
    {
        PanelText.Show(mButtonLabels, msg);
    }

    public void SetData(string msg)
    {
        PanelText.Show(mLabels, msg);
    }

    /// <summary>
    /// Writes to the same labels as SetBT, so a claim result replaces the button captions in field
    /// order.
    /// </summary>
    public void SuccessLq(string msg)
    {
        PanelText.Show(mButtonLabels, msg);
    }
}
