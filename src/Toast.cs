using UnityEngine;

/// <summary>
/// The toast window (server window 3): a message from another player.
/// </summary>
public class Toast : MonoBehaviour
{
    public UILabel[] mLabels;
    public uint mSrcId;

    public void setData(string msg, uint srcid)
    {
        mSrcId = srcid;
        PanelText.Show(mLabels, msg);
    }
}
