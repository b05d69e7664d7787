using UnityEngine;

/// <summary>
/// The shop carried in the bag (eMsg_UI_Event_22): a selling tab and a buying tab, whose one-key
/// button sells the listed bag items or repairs the gear.
/// </summary>
public class PortableShop : MonoBehaviour
{
    public GameObject mSellPanel;
    public GameObject mBuyPanel;
    public GameObject mBuyPanelButton;
    public GameObject OneKeySellButton;
    public UIGrid mSellGrid;
    public GameObject mRepairPanel;

    public void Tab_SellPanel()
    {
        mSellPanel.SetActive(true);
        mBuyPanel.SetActive(false);
    }

    public void Tab_BuyPanel()
    {
        mSellPanel.SetActive(false);
        mBuyPanel.SetActive(true);
    }

    /// <summary>
    /// Empties the list of items to sell; no server request is named for it.
    /// </summary>
    public void Sell()
    {
        foreach (Transform t in mSellGrid.GetChildList())
        {
            Destroy(t.gameObject);
        }
    }

    public void RepairPanel()
    {
        mRepairPanel.SetActive(true);
    }
}
