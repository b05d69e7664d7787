using UnityEngine;

/// <summary>
/// The Smelter's enchant tab (the panel of the zbfumopanel bundle).
/// </summary>
public class ZBFuMo : MonoBehaviour
{
    public UILabel mGoldLabel;
    public UILabel mFuMoLabel;
    public UILabel mMoveLabel;
    public UITexture mEquipTex;

    public void SetGlodData(string msg)
    {
        mGoldLabel.text = msg;
    }

    public void RightFuMo(string msg)
    {
        mFuMoLabel.text = msg;
    }

    public void MoveData(string msg)
    {
        mMoveLabel.text = msg;
    }

    public void SetMoveData(string msg)
    {
        mMoveLabel.text = msg;
    }

    /// <summary>
    /// The equipment's icon url.
    /// </summary>
    public void SetTexture(string url)
    {
        PanelText.Icon(mEquipTex, url, 288);
    }
}
