using System;
using InterMsg;
using InterSource;
using UnityEngine;

/// <summary>
/// The new-hand guides (GuildTips), the panels they open, the skill and event notices and the
/// imperial-hegemony seats' messages. uiToui hands these messages to uiTouiGuide.
/// </summary>
public partial class UIMsgReceive : MonoBehaviour
{
    public GameObject rightAnchor, leftAnchor, TopAnchor, DownAnchor;
    public GameObject _GamePanelOut;
    public ShortcutBarController mShortcutBar;
    public RotaryContrillers Rotary;
    public GameObject Res_GuildTips;
    public GameObject Res_ActivateTips;

    [NonSerialized]
    public GameObject everydayPanel, fuliPanel, equipPanel, skillPanel, smelterPanel, guildPanel, guildTipsPanel;

    [NonSerialized]
    public GameObject activateTipsPanel, activityTipsPanel, changItemTipsPanel, impHegemonyPanel, rightAwardPanel, _dialogControllerSpecial;

    [NonSerialized]
    public PortableShop mPortableShop;

    [NonSerialized]
    public Skill SkillPanelObj;

    [NonSerialized]
    public bool GuildTipsFlag = false;

    int mGuildType;

    [NonSerialized]
    public int isNeedToReOpenIWantBeStrongFlag = 0;

    public void SetDepth(GameObject obj, int depth)
    {
        obj.GetComponent<UIPanel>().depth = depth;
    }

    public void DestroyGuildTipsPanel()
    {
        Destroy(guildTipsPanel);
        guildTipsPanel = null;
        GuildTipsFlag = false;
    }

    /// <summary>
    /// The panels the guides open come from their asset bundles; the opening message rides along.
    /// </summary>
    void OpenGuidePanel(string bundle, Msgparam msg)
    {
        AssetInfo job = new AssetInfo(Global.ASSERT_PATH + bundle + ".assetbundle", loadGUIDEPANEL, msg);
        job.tasktype = TaskType.PANEL;
        GameObject.Find("AF_Recieve").SendMessage("AddAssetJobs", job);
    }

    void loadGUIDEPANEL(UnityEngine.Object asset, object param)
    {
        Msgparam msg = (Msgparam)param;
        GameObject panel = (GameObject)Instantiate(asset);
        panel.transform.parent = transform;
        panel.transform.localPosition = Vector3.zero;
        panel.transform.localScale = Vector3.one;
        switch ((eMsg)msg.msgType)
        {
            case eMsg.eMsg_UI_Event_0:
                equipPanel = panel;
                break;
            case eMsg.eMsg_UI_Event_1:
                everydayPanel = panel;
                break;
            case eMsg.eMsg_UI_Event_3:
                fuliPanel = panel;
                fuliPanel.GetComponent<Fuli>().State = (int)msg.param;
                break;
            case eMsg.eMsg_UI_Event_5:
                skillPanel = panel;
                SkillPanelObj = panel.GetComponent<Skill>();
                break;
            case eMsg.eMsg_UI_Event_6:
                guildPanel = panel;
                break;
            case eMsg.eMsg_UI_Event_22:
                mPortableShop = panel.GetComponent<PortableShop>();
                break;
            case eMsg.eMsg_UI_ShowAndHide_smelter:
                smelterPanel = panel;
                smelterPanel.GetComponent<Smelter>().AutoOpenState = (int)msg.param;
                break;
            case (eMsg)UIMessageDef.UI_OPEN_RIGHTAWARDWINDOW:
                rightAwardPanel = panel;
                break;
        }
    }

    /// <summary>
    /// The messages of the guides, the skill notices and the seats; false for any other id.
    /// </summary>
    bool uiTouiGuide(Msgparam msg)
    {
        switch (msg.msgType)
        {
            case (int)eMsg.eMsg_UI_Event_0:
                OpenGuidePanel("equippanel", msg);
                return true;
            case (int)eMsg.eMsg_UI_Event_1:
                OpenGuidePanel("everydaypanel", msg);
                return true;
            case (int)eMsg.eMsg_UI_Event_3:
                OpenGuidePanel("fulipanel", msg);
                return true;
            case (int)eMsg.eMsg_UI_Event_5:
                OpenGuidePanel("skillpanel", msg);
                return true;
            case (int)eMsg.eMsg_UI_Event_6:
                OpenGuidePanel("guildpanel", msg);
                return true;
            case (int)eMsg.eMsg_UI_Event_22:
                OpenGuidePanel("portableshop", msg);
                return true;
            case (int)eMsg.eMsg_UI_ShowAndHide_smelter:
                OpenGuidePanel("smelter", msg);
                return true;
            case (int)eMsg.eMsg_PlayerSkill_ShowAndHide_ShortcutBar:
                mShortcutBar.ShowPanel(msg.msgDirection);
                return true;
            case (int)eMsg.eMsg_UIToNet_RequestNewHandGuide:
                Global.mInterClient.RequestNewHandGuide(mGuildType);
                if (guildTipsPanel != null)
                {
                    DestroyGuildTipsPanel();
                }
                return true;
            case 3332:
                Rotary.StartCD((int)msg.param, msg.msgDirection);
                return true;
            case 4865:
                Destroy(activateTipsPanel);
                activateTipsPanel = null;
                if ((bool)msg.param)
                {
                    Resources.UnloadUnusedAssets();
                }
                return true;
            case 4867:
                Destroy(activityTipsPanel);
                activityTipsPanel = null;
                return true;
            case 4869:
                Destroy(changItemTipsPanel);
                changItemTipsPanel = null;
                return true;
            case (int)UIMessageDef.UI_OPEN_RIGHTAWARDWINDOW:
                OpenGuidePanel("rightawardwindow", msg);
                return true;
        }
        return false;
    }
}
