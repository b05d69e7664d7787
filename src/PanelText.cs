using System;
using UnityEngine;

/// <summary>
/// What the plain panels do with the server's text and the icons it names: the text's '?'-separated
/// fields go on the labels in order, a downloaded icon on a UITexture.
/// </summary>
public static class PanelText
{
    public static string[] Show(UILabel[] labels, string msg)
    {
        string[] fields = msg.Split(new char[] { '?' }, StringSplitOptions.RemoveEmptyEntries);
        for (int i = 0; i < labels.Length && i < fields.Length; i++)
        {
            labels[i].text = fields[i];
        }
        return fields;
    }

    public static void Icon(UITexture tex, string url, int type)
    {
        byte[] bytes = Global.netload.LoadData(url, type);
        if (bytes != null)
        {
            tex.mainTexture = Global.byte2texture(bytes);
        }
    }
}
