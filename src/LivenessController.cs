using UnityEngine;

/// <summary>
/// The liveness (活跃度) panel, server window 17: rewards, their buttons, the day's events and the
/// point total.
/// </summary>
public class LivenessController : MonoBehaviour
{
    public UILabel mPointLabel;
    public UILabel[] mRewardLabels;
    public UILabel[] mButtonLabels;
    public UILabel[] mHdLabels;
    public void SetRewardData(string msg)
    {
        PanelText.Show(mRewardLabels, msg);
    }

    public void SetButtonState(string msg)
    {
        PanelText.Show(mButtonLabels, msg);
    }

    public void SetHdData(string msg)
    {
        PanelText.Show(mHdLabels, msg);
    }

    public void UpdateLiveness()
    {
        mPointLabel.text = DisplayMap.mAllActivityLevelPoint.ToString();
    }

    /// <summary>
    /// A reward icon has arrived; the rewards show as text, which stays as it is.
    /// </summary>
    public void UpdataReward()
    {
    }
}
