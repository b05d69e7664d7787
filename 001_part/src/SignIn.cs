using UnityEngine;

/// <summary>
/// The sign-in (签到) panel, server window 43.
/// </summary>
public class SignIn : MonoBehaviour
{
    public UILabel[] mLabels;
    public UILabel[] mButtonLabels;

    public void SetData(string msg)
    {
        PanelText.Show(mLabels, msg);
    }

    public void ButtonState(string msg)
    {
        PanelText.Show(mButtonLabels, msg);
    }
}
