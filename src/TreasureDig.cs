using UnityEngine;

/// <summary>
/// The treasure-hunt (寻宝) panel, server window 54: its data and the one and ten draw results.
/// </summary>
public class TreasureDig : MonoBehaviour
{
    public UILabel[] mLabels;
    public UILabel[] mResultLabels;
    public UITexture mIcon;

    public void GetData(string msg)
    {
        PanelText.Show(mLabels, msg);
    }

    public void GetOneData(string msg)
    {
        PanelText.Show(mResultLabels, msg);
    }

    public void GetTenData(string msg)
    {
        PanelText.Show(mResultLabels, msg);
    }

    public void Update_Icon(string url)
    {
        PanelText.Icon(mIcon, url, 1045);
    }
}
