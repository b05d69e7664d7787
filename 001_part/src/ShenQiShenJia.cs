using UnityEngine;

/// <summary>
/// The artifact (神器神甲) panel, server window 32: its pictures, top bar, and left and right lists.
/// </summary>
public class ShenQiShenJia : MonoBehaviour
{
    public UILabel[] mTopLabels;
    public UILabel[] mLeftLabels;
    public UILabel[] mRightLabels;
    public string[] mTexNames = new string[0];

    public void LoadAllTex(string msg)
    {
        mTexNames = msg.Split(new char[] { '?' }, System.StringSplitOptions.RemoveEmptyEntries);
    }

    public void Topinit(string msg)
    {
        PanelText.Show(mTopLabels, msg);
    }

    public void LeftInit(string msg)
    {
        PanelText.Show(mLeftLabels, msg);
    }

    public void RightInit(string msg)
    {
        PanelText.Show(mRightLabels, msg);
    }
}
