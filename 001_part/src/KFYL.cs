using UnityEngine;

/// <summary>
/// The opening-server gift (开服有礼) panel; shows a downloaded icon.
/// </summary>
public class KFYL : MonoBehaviour
{
    public UITexture mIcon;

    public void Update_RoleIcon(string url)
    {
        PanelText.Icon(mIcon, url, 4150);
    }
}
