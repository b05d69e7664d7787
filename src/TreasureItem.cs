using UnityEngine;

/// <summary>
/// The treasure-hunt item list, server window 54 (talkids 10 and 11).
/// </summary>
public class TreasureItem : MonoBehaviour
{
    public UILabel[] mLabels;
    public UITexture mIcon;

    /// <summary>
    /// The list's version ("version?..."); nothing here depends on it.
    /// </summary>
    public void GetVersion(string msg)
    {
    }

    public void GetNetData(string msg)
    {
        PanelText.Show(mLabels, msg);
    }

    public void Update_Icon(string url)
    {
        PanelText.Icon(mIcon, url, 1060);
    }
}
