using UnityEngine;

/// <summary>
/// The chat panel; shows a downloaded role icon.
/// </summary>
public class Chat : MonoBehaviour
{
    public UITexture mIcon;

    public void Update_RoleIcon(string url)
    {
        PanelText.Icon(mIcon, url, 1031);
    }
}
