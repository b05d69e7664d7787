using UnityEngine;

/// <summary>
/// The lottery (抽奖) panel, server window 59: its state, draw count, help text and draw result.
/// </summary>
public class ChouJiangPanel : MonoBehaviour
{
    public UILabel mStateLabel;
    public UILabel mCountLabel;
    public UILabel mHelpLabel;
    public UILabel mResultLabel;
    public UITexture mRewardTex;

    public void HandleTalkid_1(string msg)
    {
        mStateLabel.text = msg;
    }

    public void SetCountText(string msg)
    {
        mCountLabel.text = msg;
    }

    public void ShowHelp(string msg)
    {
        mHelpLabel.text = msg;
        mHelpLabel.gameObject.SetActive(true);
    }

    public void ShowJieGuo(string msg)
    {
        mResultLabel.text = msg;
    }

    public void LoadRewardTextureDone(string url)
    {
        PanelText.Icon(mRewardTex, url, 20483);
    }
}
