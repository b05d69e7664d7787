using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The Smelter's fusion tab (the panel of the djhcpanel bundle).
/// </summary>
public class HeCheng : MonoBehaviour
{
    public UITexture mItemTex;
    public Transform HeChengButton;
    public GameObject RawPrefab;
    public UIGrid mRawGrid;

    /// <summary>
    /// The raw materials shown (the server's fusion data fills them).
    /// </summary>
    [NonSerialized]
    public List<HeChengRaw> HCRawList = new List<HeChengRaw>();

    /// <summary>
    /// The fusion button: waits for the server's result (HeChengResult).
    /// </summary>
    public void HeChengClick()
    {
        HeChengButton.gameObject.SetActive(false);
    }

    public void Update_ItemIcon(string url)
    {
        PanelText.Icon(mItemTex, url, 1042);
    }

    public UILabel mLuckLabel;
    public UILabel mResultLabel;

    /// <summary>
    /// msg: one raw material a '?'-separated entry "type id#...".
    /// </summary>
    public void AllLuckInit(string msg)
    {
        mLuckLabel.text = msg;
        for (int i = 0; i < HCRawList.Count; i++)
        {
            Destroy(HCRawList[i].gameObject);
        }
        HCRawList.Clear();
        foreach (string row in msg.Split(new char[] { '?' }, StringSplitOptions.RemoveEmptyEntries))
        {
            HeChengRaw raw = NGUITools.AddChild(mRawGrid.gameObject, RawPrefab).GetComponent<HeChengRaw>();
            raw.mTypeID = int.Parse(row.Split('#')[0]);
            HCRawList.Add(raw);
        }
        mRawGrid.Reposition();
    }

    public void HeChengResult(string msg)
    {
        mResultLabel.text = msg;
        HeChengButton.gameObject.SetActive(true);
    }
}
