using System;
using System.Collections.Generic;
using InterMsg;
using UnityEngine;

/// <summary>
/// The bag panel (eMsg_UI_Event_0), and the same item grid as the sell list, the depot and the
/// treasure-hunt depot (mMode): mSlots show the character's items from slot mFirstPos on.
/// </summary>
public class Equip : MonoBehaviour
{
    public enum EquipMode { Bag, Sell, Depot, TreasureHuntDeport }

    public EquipMode mMode = EquipMode.Bag;
    public GameObject PortableButton;
    public List<UITexture> mSlots = new List<UITexture>();
    public int mFirstPos = 0;

    string[] mUrls = new string[0];

    /// <summary>
    /// msg: the number of open slots first ('?'-separated); the others are hidden.
    /// </summary>
    public void InitWindows(string msg)
    {
        int open = int.Parse(msg.Split('?')[0]);
        for (int i = 0; i < mSlots.Count; i++)
        {
            mSlots[i].gameObject.SetActive(i < open);
        }
        UpLvDepotHander();
    }

    /// <summary>
    /// Draws every slot again (the depot grew).
    /// </summary>
    public void UpLvDepotHander()
    {
        for (int i = 0; i < mSlots.Count; i++)
        {
            ChangeItem(mFirstPos + i);
        }
    }

    /// <summary>
    /// Draws the item now at that bag slot, or an empty slot.
    /// </summary>
    public void ChangeItem(int pos)
    {
        int i = pos - mFirstPos;
        if (i < 0 || i >= mSlots.Count)
        {
            return;
        }
        if (mUrls.Length != mSlots.Count)
        {
            mUrls = new string[mSlots.Count];
        }
        mUrls[i] = null;
        mSlots[i].mainTexture = null;
        InterCharacter me = Global.mInterClient.mMainCharacter;
        lock (Global.mInterClient.mItemDesp2)
        {
            if (me.mItems.ContainsKey(pos) && Global.mInterClient.mItemDesp2.ContainsKey(me.mItems[pos].mTypeID))
            {
                mUrls[i] = "data/i/" + ToolsID2String.tran(Global.mInterClient.mItemDesp2[me.mItems[pos].mTypeID].mIconID) + ".png";
            }
        }
        if (mUrls[i] != null)
        {
            PanelText.Icon(mSlots[i], mUrls[i], 1026);
        }
    }

    public void Update_EquipIcon(string url)
    {
        for (int i = 0; i < mUrls.Length; i++)
        {
            if (mUrls[i] == url)
            {
                PanelText.Icon(mSlots[i], url, 1026);
            }
        }
    }
}
