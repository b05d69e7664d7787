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

    /// <summary>
    /// The wash data; the loading indicator the Smelter left on waits for it.
    /// </summary>
    public void RecData(string msg)
    {
        mDataLabel.text = msg;
        Global.uiMsgReceive.JiaZai.SetActive(false);
    }
}
