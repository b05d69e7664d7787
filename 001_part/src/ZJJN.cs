using UnityEngine;

/// <summary>
/// The ZJJN purchase panel; shows a downloaded icon.
/// </summary>
public class ZJJN : MonoBehaviour
{
    public UITexture mIcon;

    public void Update_RoleIcon(string url)
    {
        PanelText.Icon(mIcon, url, 4150);
    }
}
