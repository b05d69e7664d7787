using UnityEngine;

/// <summary>
/// The opening-server events (开服活动) panel, server windows 25-31, 35 and 57: rank titles and
/// players, guild and level-up data and claim replies. mRankType is the rank shown (0/1 level or
/// mount rank, 1-4 level-up rank).
/// </summary>
public class KaiFu : MonoBehaviour
{
    public UILabel[] mTitleLabels;
    public UILabel[] mRankLabels;
    public UILabel[] mTimeLabels;
    public UILabel mLingquLabel;
    public GameObject mLingquButton;
    public int mRankType;

    public void SetLevelRankTitle(string msg, int type)
    {
        mRankType = type;
        PanelText.Show(mTitleLabels, msg);
    }

    public void SetLevelRankPlayer(string msg, int type)
    {
        mRankType = type;
        PanelText.Show(mRankLabels, msg);
    }

    public void LingquSuccess()
    {
        mLingquButton.SetActive(false);
    }

    public void SetGuildTimeData(string msg)
    {
        PanelText.Show(mTimeLabels, msg);
    }

    public void SetGuildRankData(string msg)
    {
        PanelText.Show(mRankLabels, msg);
    }

    public void GuildLingqu(string msg)
    {
        mLingquLabel.text = msg.Split('?')[0];
    }

    public void SetUpLevelTime(string msg)
    {
        PanelText.Show(mTimeLabels, msg);
    }

    public void SetUpLevelData(string msg, int type)
    {
        mRankType = type;
        PanelText.Show(mRankLabels, msg);
    }

    public void SetQfylData(string msg)
    {
        PanelText.Show(mRankLabels, msg);
    }

    public void SetMountRankTitle(string msg, int type)
    {
        SetLevelRankTitle(msg, type);
    }

    public void SetMountRankPlayer(string msg, int type)
    {
        SetLevelRankPlayer(msg, type);
    }
}
