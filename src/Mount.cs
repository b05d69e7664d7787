using UnityEngine;

/// <summary>
/// The mount (坐骑) panel, server window 45: the chosen mount, a critical feed, and the experience
/// and level-up effects.
/// </summary>
public class Mount : MonoBehaviour
{
    public UILabel[] mLabels;
    public UILabel mCritLabel;
    public GameObject mExpEffect;
    public GameObject mLevelUpEffect;

    public void MountSetectButton(string msg)
    {
        PanelText.Show(mLabels, msg);
    }

    public void Crit(string msg)
    {
        mCritLabel.text = msg.Split('?')[0];
    }

    public void MountExpChange()
    {
        mExpEffect.SetActive(true);
    }

    public void MountLevelUp()
    {
        mLevelUpEffect.SetActive(true);
    }
}
