using UnityEngine;

/// <summary>
/// The value-gift (超值好礼) panel, server window 36.
/// </summary>
public class ChaoZhiHaoLi : MonoBehaviour
{
    public UILabel[] mLabels;
    public UITexture mIcon;

    public void Init(string msg)
    {
        PanelText.Show(mLabels, msg);
    }

    public void Update_Icon(string url)
    {
        PanelText.Icon(mIcon, url, 1049);
    }
}
