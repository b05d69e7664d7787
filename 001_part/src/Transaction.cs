using UnityEngine;

/// <summary>
/// The trade window with the player in mMainCharacter.mTradeTarget.
/// </summary>
public class Transaction : MonoBehaviour
{
    public UILabel mTargetLabel;
    public UITexture mIcon;

    public void OpenTransactionPanel()
    {
        gameObject.SetActive(true);
        mTargetLabel.text = Global.mInterClient.mMainCharacter.mTradeTarget;
    }

    public void Update_TransactionIcon(string url)
    {
        PanelText.Icon(mIcon, url, 3841);
    }
}
