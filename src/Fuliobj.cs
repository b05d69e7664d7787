using UnityEngine;

/// <summary>
/// One gift row of the welfare panel: a level or online-time gift and its claim button; shows
/// its icon once downloaded.
/// </summary>
public class Fuliobj : SevenDayObj
{
    public UILabel mTitle;
    public GameObject LQButtonBG;
    public GameObject YLQ;

    /// <summary>
    /// 0: not reached yet, 1: can be claimed, 2: claimed.
    /// </summary>
    public int mState;

    protected override int IconType
    {
        get { return 1047; }
    }

    public void SetData(string title, int state)
    {
        mTitle.text = title;
        mState = state;
        LQButtonBG.transform.parent.gameObject.SetActive(state == 1);
        YLQ.SetActive(state == 2);
    }

    /// <summary>
    /// The level-gift claim, named by the row's title; the server's answer (Fuli.SetLevelButton)
    /// marks the row.
    /// </summary>
    public void LingQu()
    {
        Global.mInterClient.IconTalk("LevelGift", string.Empty, mTitle.text);
    }

    public void OnLineLinQu()
    {
        SetData(mTitle.text, 2);
    }

    public void SetIcon(int iconId)
    {
        mIconUrl = "data/i/" + ToolsID2String.tran(iconId) + ".png";
        Update_Icon(mIconUrl);
    }
}
