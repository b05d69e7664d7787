using UnityEngine;

/// <summary>
/// The purchase plug-in panel; shows a downloaded icon.
/// </summary>
public class BuyPlugs : MonoBehaviour
{
    public UITexture mIcon;

    public void Update_RoleIcon(string url)
    {
        PanelText.Icon(mIcon, url, 4150);
    }
}
