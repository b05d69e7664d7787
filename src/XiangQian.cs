using UnityEngine;

/// <summary>
/// The Smelter's inlay tab (the panel of the bsxqpanel bundle).
/// </summary>
public class XiangQian : MonoBehaviour
{
    public UITexture mEquipTex;

    public void Update_EquipIcon(string url)
    {
        PanelText.Icon(mEquipTex, url, 288);
    }

    public UILabel mResultLabel;

    public void InlaySuccess(string msg)
    {
        mResultLabel.text = msg;
    }

    public void DigoutSuccess(string msg)
    {
        mResultLabel.text = msg;
    }
}
