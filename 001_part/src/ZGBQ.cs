using UnityEngine;

/// <summary>
/// The ZGBQ purchase panel; shows a downloaded icon.
/// </summary>
public class ZGBQ : MonoBehaviour
{
    public UITexture mIcon;

    public void Update_RoleIcon(string url)
    {
        PanelText.Icon(mIcon, url, 4150);
    }
}
