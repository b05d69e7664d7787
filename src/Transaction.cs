using System.Collections.Generic;
using InterMsg;
using UnityEngine;

/// <summary>
/// The trade window with the player in mMainCharacter.mTradeTarget: the items I put in (mThisSlots)
/// and those the other player puts in (mDesSlots), by trade slot.
/// </summary>
public class Transaction : MonoBehaviour
{
    public UILabel mTargetLabel;
    public UITexture[] mThisSlots;
    public UITexture[] mDesSlots;

    Dictionary<UITexture, string> mUrls = new Dictionary<UITexture, string>();

    public void OpenTransactionPanel()
    {
        gameObject.SetActive(true);
        InterCharacter me = Global.mInterClient.mMainCharacter;
        mTargetLabel.text = me.mTradeTarget;
        // InterClient changes both trade lists under the lock on mDesTradeItems
        lock (me.mDesTradeItems)
        {
            ShowItems(mThisSlots, me.mThisTradeItems);
            ShowItems(mDesSlots, me.mDesTradeItems);
        }
    }

    void ShowItems(UITexture[] slots, Dictionary<object, object> items)
    {
        for (int i = 0; i < slots.Length; i++)
        {
            slots[i].mainTexture = null;
            mUrls.Remove(slots[i]);
            object item;
            if (items.TryGetValue(i, out item))
            {
                lock (Global.mInterClient.mItemDesp2)
                {
                    InterItemDef def;
                    if (Global.mInterClient.mItemDesp2.TryGetValue(((InterItem)item).mTypeID, out def))
                    {
                        mUrls[slots[i]] = "data/i/" + ToolsID2String.tran(def.mIconID) + ".png";
                    }
                }
            }
            if (mUrls.ContainsKey(slots[i]))
            {
                PanelText.Icon(slots[i], mUrls[slots[i]], 3841);
            }
        }
    }

    public void Update_TransactionIcon(string url)
    {
        foreach (KeyValuePair<UITexture, string> slot in mUrls)
        {
            if (slot.Value == url)
            {
                PanelText.Icon(slot.Key, url, 3841);
            }
        }
    }
}
