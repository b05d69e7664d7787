using System;
using UnityEngine;

/// <summary>
/// The daily sign-in panel (eMsg_UI_Event_1).
/// </summary>
public class EveryDay : MonoBehaviour
{
    public UILabel mSignDays;
    public UITexture mIcon;
    public GameObject LingQuButtonBG;
    public GameObject YLQ;

    [NonSerialized]
    public bool GetData = false;

    /// <summary>
    /// The claim button while today's gift can be claimed, else null.
    /// </summary>
    [NonSerialized]
    public GameObject HasCouldLQ;

    /// <summary>
    /// msg: "days signed?1?today's gift icon id", 1 while today's gift can still be claimed, 0
    /// when it was.
    /// </summary>
    public void SetData(string msg)
    {
        string[] data = msg.Split('?');
        mSignDays.text = data[0];
        ButtonState(data[1]);
        Update_Icon("data/i/" + ToolsID2String.tran(int.Parse(data[2])) + ".png");
        GetData = true;
    }

    public void ButtonState(string msg)
    {
        HasCouldLQ = msg == "1" ? LingQuButtonBG.transform.parent.gameObject : null;
        LingQuButtonBG.SetActive(HasCouldLQ != null);
        YLQ.SetActive(HasCouldLQ == null);
    }

    public void LingQu_Click()
    {
        Global.mInterClient.GetDailySignGift();
    }

    public void Update_Icon(string url)
    {
        PanelText.Icon(mIcon, url, 1057);
    }
}
