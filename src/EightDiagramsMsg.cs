using UnityEngine;

/// <summary>
/// The eight-diagrams (八卦) message panel; shows a downloaded gift picture.
/// </summary>
public class EightDiagramsMsg : MonoBehaviour
{
    public UITexture mIcon;

    public void UpdateBgLoadDiaGifts(string url)
    {
        PanelText.Icon(mIcon, url, 16642);
    }
}
