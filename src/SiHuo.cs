using UnityEngine;

/// <summary>
/// The marketer (私货) panel, server window 46.
/// </summary>
public class SiHuo : MonoBehaviour
{
    public UILabel[] mLabels;
    public UITexture mIcon;

    public void SetDate(string msg)
    {
        PanelText.Show(mLabels, msg);
    }

    public void Update_Icon(string url)
    {
        PanelText.Icon(mIcon, url, 1059);
    }
}
