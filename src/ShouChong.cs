/*
 * Shows first-recharge text on its labels, a state line and a downloaded icon.
 */
using UnityEngine;

/// <summary>
/// The first-recharge (首充) panel, server window 34.
/// </summary>
public class ShouChong : MonoBehaviour
{
    public UILabel[] mLabels;
    public UILabel mStateLabel;
    public UITexture mIcon;

    public void Init(string msg)
    {
        PanelText.Show(mLabels, msg);
    }

    public void SetState(string msg)
    {
        // Keeps only the text before the first '?'; with no '?', the whole message shows.
        mStateLabel.text = msg.Split('?')[0];
    }

    public void Update_Icon(string url)
    {
        PanelText.Icon(mIcon, url, 1048);
    }
}
