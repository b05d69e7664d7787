using UnityEngine;

/// <summary>
/// The recharge (充值) panel, server window 38.
/// </summary>
public class ChongZhi : MonoBehaviour
{
    public UILabel[] mLabels;

    public void Init(string msg)
    {
        PanelText.Show(mLabels, msg);
    }
}
