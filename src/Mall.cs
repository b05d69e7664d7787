using UnityEngine;

/// <summary>
/// The mall (商城) panel; shows a downloaded shop icon.
/// </summary>
public class Mall : MonoBehaviour
{
    public UITexture mIcon;

    public void Update_ShopIcon(string url)
    {
        PanelText.Icon(mIcon, url, 1040);
    }
}
