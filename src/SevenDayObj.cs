using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One day's gift in the seven-day panel; shows its icon once downloaded.
/// </summary>
public class SevenDayObj : MonoBehaviour
{
    public string mIconUrl = "";
    public UITexture mIcon;

    /// <summary>
    /// The download type its icon is asked with (the panel's branch in dataLoadOk).
    /// </summary>
    protected virtual int IconType
    {
        get { return 1046; }
    }

    /// <summary>
    /// msg: one gift a '?'-separated entry "text#icon id"; the text goes on the label, the icon on
    /// the row of the same index (its T).
    /// </summary>
    public static void ShowRows<T>(UILabel[] labels, List<GameObject> rows, string msg) where T : SevenDayObj
    {
        string[] fields = msg.Split(new char[] { '?' }, StringSplitOptions.RemoveEmptyEntries);
        for (int i = 0; i < fields.Length; i++)
        {
            string[] data = fields[i].Split('#');
            if (i < labels.Length)
            {
                labels[i].text = data[0];
            }
            if (i < rows.Count && data.Length > 1)
            {
                T row = rows[i].GetComponent<T>();
                row.mIconUrl = "data/i/" + ToolsID2String.tran(int.Parse(data[1])) + ".png";
                row.Update_Icon(row.mIconUrl);
            }
        }
    }

    public void Update_Icon(string url)
    {
        if (url == mIconUrl)
        {
            PanelText.Icon(mIcon, url, IconType);
        }
    }
}
