using System;
using System.Collections.Generic;
using InterMsg;
using UnityEngine;

/// <summary>
/// The Smelter's strengthen tab (the panel of the zbqhpanel bundle).
/// </summary>
public class QiangHua : MonoBehaviour
{
    public UILabel mLevelLabel;
    public UITexture mEquipTex;
    public UITexture[] BlackStoneTex;
    public UITexture[] EightStoneTex;
    public GameObject mStonePicker;
    public GameObject mQianghuaButtonBg;

    public class EquipSlot
    {
        public InterItem Item;
    }

    /// <summary>
    /// The equipment put in to strengthen (It.Item), the picker's stone a guide points at (from 1)
    /// and what the next level needs; the server's strengthen data fills them.
    /// </summary>
    [NonSerialized]
    public EquipSlot It = new EquipSlot();
    [NonSerialized]
    public int GuildTipsPos;
    [NonSerialized]
    public int NeededLevel;
    [NonSerialized]
    public long NeededGold;

    /// <summary>
    /// The strengthen data the server sent before the tab opened.
    /// </summary>
    public void RecLevelData(string msg)
    {
        mLevelLabel.text = msg;
    }

    public void Update_EquipIcon(string url)
    {
        PanelText.Icon(mEquipTex, url, 288);
    }

    /// <summary>
    /// 1 opens the stone picker, 0 closes it.
    /// </summary>
    public void ShowStoneClick(int open)
    {
        mStonePicker.SetActive(open == 1);
    }

    /// <summary>
    /// The strengthen button: waits for the server's result (QHResult).
    /// </summary>
    public void QiangHuaClick()
    {
        mQianghuaButtonBg.SetActive(false);
    }

    public UILabel mNextLevelLabel;
    public UILabel mResultLabel;
    public UITexture mStoneTex;

    /// <summary>
    /// msg: "next level#needed level#needed gold", each need a caption and its number.
    /// </summary>
    public void GetNextLevelData(string msg)
    {
        mNextLevelLabel.text = msg;
        string[] data = msg.Split('#');
        NeededLevel = (int)Number(data[1]);
        NeededGold = Number(data[2]);
    }

    static long Number(string field)
    {
        return long.Parse(field.Substring(field.IndexOfAny("0123456789".ToCharArray())));
    }

    public void QHResult(string msg)
    {
        mResultLabel.text = msg;
        mQianghuaButtonBg.SetActive(true);
    }

    /// <summary>
    /// msg: "item type id#slot#stone", the equipment strengthened (the player's item in that slot)
    /// and the picker's stone for it.
    /// </summary>
    public void GetCurEquipData(string msg)
    {
        mLevelLabel.text = msg;
        string[] data = msg.Split('#');
        int slot = int.Parse(data[1]);
        Dictionary<int, InterItem> items = Global.mInterClient.mMainCharacter.mItems;
        lock (items)
        {
            if (!items.TryGetValue(slot, out It.Item))
            {
                It.Item = new InterItem { mTypeID = int.Parse(data[0]), mPosition = slot };
            }
        }
        GuildTipsPos = int.Parse(data[2]);
    }

    public void Update_StoneIcon(string url)
    {
        PanelText.Icon(mStoneTex, url, 1041);
    }
}
