/*
 * Passes server message text to two label groups through PanelText.Show, and loads the panel's
 * icon through PanelText.Icon under netload type 1058.
 */
using UnityEngine;

/// <summary>
/// The JY gift panel, server window 44.
/// </summary>
public class JYGift : MonoBehaviour
{
    public UILabel[] mLabels;
    public UILabel[] mButtonLabels;
    public UITexture mIcon;

    public void SetDate(string msg)
    {
        PanelText.Show(mLabels, msg);
    }

    public void ButtonDate(string msg)
    {
        PanelText.Show(mButtonLabels, msg);
    }

    public void Update_Icon(string url)
    {
        PanelText.Icon(mIcon, url, 1058);
    }
}
