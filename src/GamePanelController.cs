using UnityEngine;

/// <summary>
/// The main screen's icons: the JYL invitation icon, the trade-invitation icon (a click opens the
/// invitation) and the big-news banner.
/// </summary>
public class GamePanelController : MonoBehaviour
{
    public GameObject mJYLIcon;
    public UILabel mJYLLabel;
    public GameObject mTransactionIcon;
    public UISprite mBigNews;
    public string Msg = "";

    void Start()
    {
        UIEventListener.Get(mTransactionIcon).onClick = TransactionIcon_Click;
    }

    public void ShowJYLIcon(string head)
    {
        mJYLLabel.text = head;
        mJYLIcon.SetActive(true);
    }

    public void ShowTransactionIcon()
    {
        mTransactionIcon.SetActive(true);
    }

    void TransactionIcon_Click(GameObject go)
    {
        mTransactionIcon.SetActive(false);
        Global.uiMsgReceive.OtherPlayerTradeInvite();
    }
}
