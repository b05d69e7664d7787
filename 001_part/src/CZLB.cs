using UnityEngine;

/// <summary>
/// One gift in the recharge-reward panel (SevenDayCz); shows its icon once downloaded.
/// </summary>
public class CZLB : MonoBehaviour
{
    public string mIconUrl = "";
    public UITexture mIcon;

    public void Update_Icon(string url)
    {
        if (url == mIconUrl)
        {
            PanelText.Icon(mIcon, url, 1056);
        }
    }
}
