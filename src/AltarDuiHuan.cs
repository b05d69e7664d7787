using UnityEngine;

/// <summary>
/// The altar exchange window, server window 112.
/// </summary>
public class AltarDuiHuan : MonoBehaviour
{
    public UILabel[] mLabels;

    public void Init(string msg)
    {
        PanelText.Show(mLabels, msg);
    }

    public void Updata(string msg)
    {
        PanelText.Show(mLabels, msg);
    }
}
