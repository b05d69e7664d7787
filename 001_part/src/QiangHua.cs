using System;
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

    public void GetNextLevelData(string msg)
    {
        mNextLevelLabel.text = msg;
    }

    public void QHResult(string msg)
    {
        mResultLabel.text = msg;
        mQianghuaButtonBg.SetActive(true);
    }

    public void GetCurEquipData(string msg)
    {
        mLevelLabel.text = msg;
    }

    public void Update_StoneIcon(string url)
    {
        PanelText.Icon(mStoneTex, url, 1041);
    }
}
