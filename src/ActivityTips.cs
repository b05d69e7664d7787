using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using InterMsg;
using InterSource;


/// <summary>
/// Event message notice: stays for AliveTime seconds, fades out over disappearTime, then asks the
/// UI to close it.
/// </summary>
public class ActivityTips : MonoBehaviour 
{
    public UIPanel panel; 
    public UILabel label;
    public UITexture BG;
    float time = 0;
    public float AliveTime;
    public float disappearTime = 0.5f;
    Queue<string> messages;

    public void AddAcitivityTips(string msg, bool isFirst = false)
    {
        if (isFirst)
        {
            ShowAcitivityTips(msg);
        }
        else
        {
            // Queued messages are shown in turn once the current one has faded out. Start creates
            // the queue, so enqueuing before Start throws.
            messages.Enqueue(msg);
        }
    }

    void Start()
    {
        messages = new Queue<string>();
        panel.transform.localPosition = new Vector3(0, 210, 0);
    }

    void Update()
    {
        time += Time.unscaledDeltaTime;
        if (time > AliveTime)
        {
            // Alpha falls by 1 per disappearTime seconds of scaled time, e.g. 0.5 s takes it from
            // 1 to 0.
            panel.alpha -= 1 / disappearTime * Time.deltaTime;
            // The next queued message is shown, else the close request repeats every frame until
            // the notice is destroyed.
            if (time > AliveTime + disappearTime)
            {
                if (messages.Count > 0)
                {
                    ShowAcitivityTips(messages.Dequeue());
                }
                else
                {
                    CloseActivity(true);
                }
            }
        }
    }

    public void ShowAcitivityTips(string msg)
    {
        label.text = TipStringFilter(msg);
        // Labels taller than 25 are taken as wrapped text and aligned left.
        if (label.height > 25)
        {
            label.alignment = NGUIText.Alignment.Left;
        }
        else
        {
            label.alignment = NGUIText.Alignment.Center;
        }
        // Restarts the display time and the panel's alpha.
        time = 0;
        panel.alpha = 1;
    }
    public void CloseActivity(bool gc_clean = true)
    {
        InterSource.Msgparam mMsg = new InterSource.Msgparam();

		mMsg.param = gc_clean;
        mMsg.msgType = 4867;//关闭活动提示
        Global.mUIReceive.SendMessage("uiToui", mMsg);
        mMsg = null;
    }

    /// <summary>
    /// Turns the server's HTML-like tags into NGUI color codes and wraps the text in yellow. A null
    /// or empty input still gets the wrapper.
    /// </summary>
    private string TipStringFilter(string desp)
    {
        if (!string.IsNullOrEmpty(desp))
        {
            desp = desp.Replace("<br>", "\n");
            desp = desp.Replace("</br>", string.Empty);
            desp = desp.Replace("<font color='#", "[");
            desp = desp.Replace("'>", "]");
            desp = desp.Replace("' >", "]");
            desp = desp.Replace("</font>", "[-]");
        }
        return "[f9ee1c]" + desp + "[-]";
    }
}
