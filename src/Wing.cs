using UnityEngine;

/// <summary>
/// The wings (翅膀) panel, server window 18.
/// </summary>
public class Wing : MonoBehaviour
{
    public UILabel[] mLabels;
    public UITexture mIcon;
    public int mTalkId;

    public void RefreshData(int talkid, string msg)
    {
        mTalkId = talkid;
        PanelText.Show(mLabels, msg);
    }

    public void Update_WingIcon(string url)
    {
        PanelText.Icon(mIcon, url, 8451);
    }
}
