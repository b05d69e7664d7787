using UnityEngine;

/// <summary>
/// The property panel of the player named TargetName; filled when the server's player info with
/// that name arrives.
/// </summary>
public class PlayerProperty : MonoBehaviour
{
    public string TargetName = "";
    public uint TargetID;
    public UILabel mNameLabel;
    public UILabel mIdLabel;
    public UITexture mIcon;

    public void SetDate()
    {
        mNameLabel.text = TargetName;
        mIdLabel.text = TargetID.ToString();
    }

    public void Update_PropertyIcon(string url)
    {
        PanelText.Icon(mIcon, url, 3842);
    }
}
