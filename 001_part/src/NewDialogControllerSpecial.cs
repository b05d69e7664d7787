using UnityEngine;

/// <summary>
/// The special NPC dialog (UIMsgReceive._dialogControllerSpecial): its dialog buttons' hints
/// (FontTest) and its reward item icon.
/// </summary>
public class NewDialogControllerSpecial : MonoBehaviour
{
    public UITexture mItemTex;

    /// <summary>
    /// The dialog's reward item icon, once downloaded (netload type 4611).
    /// </summary>
    public void doItemLoad(string url)
    {
        PanelText.Icon(mItemTex, url, 4611);
    }
}
