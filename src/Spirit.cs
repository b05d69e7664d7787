using UnityEngine;

/// <summary>
/// The spirit (元神) panel, server window 5: its data, its equipment and the quick-buy reply.
/// </summary>
public class Spirit : MonoBehaviour
{
    public UILabel[] mLabels;
    public UILabel[] mEquipLabels;
    public UILabel mQuickBuyLabel;
    public UITexture mIcon;

    public void setData(string msg)
    {
        PanelText.Show(mLabels, msg);
    }

    public void zbSetData(string msg)
    {
        PanelText.Show(mEquipLabels, msg);
    }

    public void QuickBuy(string msg)
    {
        mQuickBuyLabel.text = msg.Split('?')[0];
    }

    public void Update_SpiritIcon(string url)
    {
        PanelText.Icon(mIcon, url, 3586);
    }
}
