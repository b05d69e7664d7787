using UnityEngine;

/// <summary>
/// The artifact (神器神甲) panel, server window 32: its pictures, top bar, and left and right lists.
/// </summary>
public class ShenQiShenJia : MonoBehaviour
{
    public UILabel[] mTopLabels;
    public UILabel[] mLeftLabels;
    public UILabel[] mRightLabels;
    /// <summary>
    /// The names of its pictures, '?'-separated; the panel's pictures are its own.
    /// </summary>
    public void LoadAllTex(string msg)
    {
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
