using UnityEngine;

/// <summary>
/// One day's gift in the seven-day panel; shows its icon once downloaded.
/// </summary>
public class SevenDayObj : MonoBehaviour
{
    public string mIconUrl = "";
    public UITexture mIcon;

    public void Update_Icon(string url)
    {
        if (url == mIconUrl)
        {
            PanelText.Icon(mIcon, url, 1046);
        }
    }
}
