using UnityEngine;

/// <summary>
/// The special-play (特色玩法) panel: boss refresh times (server window 55) and its reward picture.
/// </summary>
public class TesewanfaPanel : MonoBehaviour
{
    public UILabel[] mLabels;
    public GameObject mRewardImg;

    public void LoadBossUpdateTime(string msg)
    {
        PanelText.Show(mLabels, msg);
    }

    /// <summary>
    /// One boss's refresh time; the panel shows the times of LoadBossUpdateTime.
    /// </summary>
    public void SetBossUpdateTime(string time, int bossId)
    {
    }

    public void UpdateRewardImg()
    {
        mRewardImg.SetActive(true);
    }
}
