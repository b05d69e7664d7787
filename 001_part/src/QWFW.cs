using UnityEngine;

/// <summary>
/// The QWFW purchase panel; shows a downloaded icon.
/// </summary>
public class QWFW : MonoBehaviour
{
    public UITexture mIcon;

    public void Update_RoleIcon(string url)
    {
        PanelText.Icon(mIcon, url, 4150);
    }
}
