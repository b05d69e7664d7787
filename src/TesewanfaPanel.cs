using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The special-play (特色玩法) panel: boss refresh times (server window 55) and its reward picture.
/// </summary>
public class TesewanfaPanel : MonoBehaviour
{
    public UILabel[] mLabels;
    public GameObject mRewardImg;
    public Dictionary<int, string> mBossTime = new Dictionary<int, string>();

    public void LoadBossUpdateTime(string msg)
    {
        PanelText.Show(mLabels, msg);
    }

    public void SetBossUpdateTime(string time, int bossId)
    {
        mBossTime[bossId] = time;
    }

    public void UpdateRewardImg()
    {
        mRewardImg.SetActive(true);
    }
}
