using UnityEngine;

/// <summary>
/// The paid lottery panel, server window 70: left and right lists, draw results, help and the
/// claim preview.
/// </summary>
public class FuFeiChouJiangPanel : MonoBehaviour
{
    public UILabel[] mLeftLabels;
    public UILabel[] mRightLabels;
    public UILabel[] mResultLabels;
    public UILabel mHelpLabel;
    public UILabel mLingQuLabel;

    public void RefreshLeft(string msg)
    {
        PanelText.Show(mLeftLabels, msg);
    }

    public void GetOneData(string msg)
    {
        PanelText.Show(mResultLabels, msg);
    }

    public void GetTenData(string msg)
    {
        PanelText.Show(mResultLabels, msg);
    }

    public void ShowHelp(string msg)
    {
        mHelpLabel.text = msg;
        mHelpLabel.gameObject.SetActive(true);
    }

    public void RefreshRight(string msg)
    {
        PanelText.Show(mRightLabels, msg);
    }

    public void FindLingQuPre(string msg)
    {
        mLingQuLabel.text = msg.Split('?')[0];
    }
}
