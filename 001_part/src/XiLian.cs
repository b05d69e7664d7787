using UnityEngine;

/// <summary>
/// The Smelter's wash tab (the panel of the zbxlpanel bundle).
/// </summary>
public class XiLian : MonoBehaviour
{
    public UITexture mEquipTex;

    public void Update_EquipIcon(string url)
    {
        PanelText.Icon(mEquipTex, url, 288);
    }

    public UILabel mDataLabel;

    public void RecData(string msg)
    {
        mDataLabel.text = msg;
    }
}
