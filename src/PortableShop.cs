using System.Collections.Generic;
using InterMsg;
using UnityEngine;

/// <summary>
/// The shop carried in the bag (eMsg_UI_Event_22): a selling tab listing the bag's items and a
/// buying tab, whose one-key button sells the list or repairs the gear.
/// </summary>
public class PortableShop : MonoBehaviour
{
    public GameObject mSellPanel;
    public GameObject mBuyPanel;
    public GameObject mBuyPanelButton;
    public GameObject OneKeySellButton;
    public UIGrid mSellGrid;
    public GameObject Res_SellItem;
    public GameObject mRepairPanel;

    Dictionary<string, UITexture> mIcons = new Dictionary<string, UITexture>();

    void Start()
    {
        InterCharacter me = Global.mInterClient.mMainCharacter;
        lock (Global.mInterClient.mItemDesp2)
        {
            foreach (InterItem item in me.mItems.Values)
            {
                if (item.mPosition >= 0 && item.mPosition < 50 && Global.mInterClient.mItemDesp2.ContainsKey(item.mTypeID))
                {
                    string url = "data/i/" + ToolsID2String.tran(Global.mInterClient.mItemDesp2[item.mTypeID].mIconID) + ".png";
                    mIcons[url] = NGUITools.AddChild(mSellGrid.gameObject, Res_SellItem).GetComponent<UITexture>();
                    Update_PortableShop_SellIcon(url);
                }
            }
        }
        mSellGrid.Reposition();
    }

    /// <summary>
    /// The selling tab: its list (an Equip over the bag) is the UI root's sell panel while it shows.
    /// </summary>
    public void Tab_SellPanel()
    {
        mSellPanel.SetActive(true);
        mBuyPanel.SetActive(false);
        Global.uiMsgReceive.ShowSellList(mSellPanel);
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
        mIcons.Clear();
    }

    public void RepairPanel()
    {
        mRepairPanel.SetActive(true);
    }

    public void Update_PortableShop_SellIcon(string url)
    {
        if (mIcons.ContainsKey(url))
        {
            PanelText.Icon(mIcons[url], url, 16130);
        }
    }

    public void Update_PortableShop_BuyIcon(string url)
    {
        if (mIcons.ContainsKey(url))
        {
            PanelText.Icon(mIcons[url], url, 16131);
        }
    }
}
