using System;
using UnityEngine;

/// <summary>
/// The daily sign-in panel (eMsg_UI_Event_1).
/// </summary>
public class EveryDay : MonoBehaviour
{
    public UILabel mSignDays;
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
    /// msg: "days signed?1" when today's gift can still be claimed ("?0" when it was).
    /// </summary>
    public void SetData(string msg)
    {
        string[] data = msg.Split('?');
        mSignDays.text = data[0];
        ButtonState(data[1]);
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
}
