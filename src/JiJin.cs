using UnityEngine;

/// <summary>
/// The fund (基金) panel, server window 33.
/// </summary>
public class JiJin : MonoBehaviour
{
    public UILabel[] mLabels;

    public void SetDate(string msg)
    {
        PanelText.Show(mLabels, msg);
    }
}
