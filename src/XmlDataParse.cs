using System;
using UnityEngine;

/// <summary>
/// On the root object "Game": holds the NPC dialog the server sent last and follows the links of
/// dialog buttons and other windows; shows the task tracker and the liveness points gained.
/// </summary>
public class XmlDataParse : MonoBehaviour
{
    public GameObject FlyEffect;
    public GameObject FlyTarget;
    public UIPanel mLivenessPanel;
    public UILabel mLivenessAdd;
    public UILabel mTaskLabel;

    [NonSerialized]
    public string mDialogHtml = "";

    [NonSerialized]
    public int mCurNpcID;

    /// <summary>
    /// An NPC's dialog (its "&lt;window&gt;" text) for the dialog window (UIMsgReceive.SetDialogData).
    /// </summary>
    public void GetTalkData(string title, string msg, uint npcId)
    {
        mDialogHtml = msg;
        mCurNpcID = (int)npcId;
        Global.mUIReceive.SendMessage("SetDialogData");
    }

    /// <summary>
    /// Shows the task in the tracker.
    /// </summary>
    public void GetTaskData(string shortDesp, string name, int taskId, int state, int p1, int p2, int p3, int p4)
    {
        mTaskLabel.text = name + "\n" + shortDesp;
    }

    public void doAddLivenessAnim(int point)
    {
        mLivenessAdd.text = "+" + point;
        mLivenessAdd.gameObject.SetActive(true);
    }

    /// <summary>
    /// A "local_" link opens its guide on this side; any other link is the event the server's
    /// script runs for the NPC (npcId, else the NPC of the last dialog).
    /// </summary>
    public void ParseLinkText(string link, string text, bool fromDialog, int npcId)
    {
        InterSource.Msgparam guide = new InterSource.Msgparam();
        guide.msgType = 13062;
        switch (link)
        {
            case "local_repairshop_panel":
                string key = "mOneKeyRepairTips" + Global.mInterClient.mMainCharacter.mName;
                PlayerPrefs.SetInt(key, PlayerPrefs.GetInt(key, 0) + 1);
                guide.param = "OneKeyRepair";
                Global.mUIReceive.SendMessage("uiToui", guide);
                break;
            case "local_repairshopquick_panel":
                guide.param = "OneKeyRepairquick";
                Global.mUIReceive.SendMessage("uiToui", guide);
                break;
            default:
                Global.mInterClient.NpcTalk(npcId != 0 ? npcId : mCurNpcID, link);
                break;
        }
    }

    /// <summary>
    /// The reward flies from the middle of the screen to the bag.
    /// </summary>
    public void PlayFlyEffect()
    {
        FlyEffect.transform.localPosition = Vector3.zero;
        FlyEffect.SetActive(true);
        iTween.MoveTo(FlyEffect, iTween.Hash("position", FlyTarget.transform.position, "time", 0.6f, "oncomplete", "FlyEffectDone", "oncompletetarget", gameObject));
    }

    void FlyEffectDone()
    {
        FlyEffect.SetActive(false);
    }
}
