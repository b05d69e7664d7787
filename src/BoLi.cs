using UnityEngine;

/// <summary>
/// The Smelter's platinum tab (the panel of the zbblpanel bundle).
/// </summary>
public class BoLi : MonoBehaviour
{
    public UILabel mDataLabel;
    public UITexture mEquipTex;
    public UITexture mItemTex;

    /// <summary>
    /// The platinum data the server sent before the tab opened.
    /// </summary>
    public string BoLiData
    {
        get { return mDataLabel.text; }
        set { mDataLabel.text = value; }
    }

    public void Update_EquipIcon(string url)
    {
        PanelText.Icon(mEquipTex, url, 288);
    }

    public void Update_ItemIcon(string url)
    {
        PanelText.Icon(mItemTex, url, 1042);
    }

    public UILabel mResultLabel;

    public void BoLiResult(string msg)
    {
        mResultLabel.text = msg;
    }
}
