/*
 * Fills the seven-day panel: gift text and icons from mmsg, and button captions from a
 * '?'-separated message.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The seven-day gift panel, server window 21.
/// </summary>
public class SevenDay : MonoBehaviour
{
    /// <summary>
    /// Must be set before SetData, which reads it instead of taking the text.
    /// </summary>
    public string mmsg = "";
    public UILabel[] mLabels;
    public UILabel[] mButtonLabels;
    public List<GameObject> mObjList = new List<GameObject>();

    public void SetData()
    {
        SevenDayObj.ShowRows<SevenDayObj>(mLabels, mObjList, mmsg);
    }

    public void ButtonSet(string msg)
    {
        PanelText.Show(mButtonLabels, msg);
    }
}
