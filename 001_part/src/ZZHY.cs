using UnityEngine;

/// <summary>
/// The ZZHY purchase panel; shows a downloaded icon.
/// </summary>
public class ZZHY : MonoBehaviour
{
    public UITexture mIcon;

    public void Update_RoleIcon(string url)
    {
        PanelText.Icon(mIcon, url, 4150);
    }
}
