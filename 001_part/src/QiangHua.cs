using UnityEngine;

/// <summary>
/// The Smelter's strengthen tab (the panel of the zbqhpanel bundle).
/// </summary>
public class QiangHua : MonoBehaviour
{
    public UILabel mLevelLabel;
    public UITexture mEquipTex;

    /// <summary>
    /// The strengthen data the server sent before the tab opened.
    /// </summary>
    public void RecLevelData(string msg)
    {
        mLevelLabel.text = msg;
    }

    public void Update_EquipIcon(string url)
    {
        mEquipTex.mainTexture = Global.byte2texture(Global.netload.LoadData(url, 288));
    }
}
