using UnityEngine;

/// <summary>
/// The eight-diagrams (八卦) panel; shows a downloaded gift picture.
/// </summary>
public class EightDiagrams : MonoBehaviour
{
    public UITexture mIcon;

    public void UpdateGiftShow(string url)
    {
        PanelText.Icon(mIcon, url, 16645);
    }
}
