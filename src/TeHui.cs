using UnityEngine;

/// <summary>
/// The special-offer (特惠礼包) panel, server window 60.
/// </summary>
public class TeHui : MonoBehaviour
{
    public UILabel[] mLabels;
    public UILabel mResultLabel;

    public void GetTeHuiDate(string msg)
    {
        PanelText.Show(mLabels, msg);
    }

    public void LingQuResult(string msg)
    {
        mResultLabel.text = msg.Split('?')[0];
    }
}
