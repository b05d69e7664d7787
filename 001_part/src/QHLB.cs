using UnityEngine;

/// <summary>
/// The strengthen-gift (强化礼包) panel; shows a downloaded icon.
/// </summary>
public class QHLB : MonoBehaviour
{
    public UITexture mIcon;

    public void Update_RoleIcon(string url)
    {
        PanelText.Icon(mIcon, url, 4150);
    }
}
