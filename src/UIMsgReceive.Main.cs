/*
 * Turns server notices and panel-to-panel messages into panels and tips under Windows. Notices are
 * queued by other threads, then drained and dispatched by message type in Update on the main
 * thread. uiToui first gives guide, skill and seat messages to uiTouiGuide; the rest open a
 * secondary panel. Only one secondary panel is open at a time. OpenSecPanel closes the current
 * one, shows JiaZai and queues the bundle load; the load callback then calls ShowPanel, which
 * hides JiaZai and records the panel in mSecPanelObj and UIPanelState. Guide panels go into
 * mGuidePanels through ShowTip instead, and only the window-close messages destroy them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using InterMsg;
using InterSource;
using UnityEngine;

/// <summary>
/// The UI root's message hub: server notices come in through interToui (from InterClientEvent, on
/// the network thread) and are handled in Update on the main thread; UI messages between panels go
/// through uiToui.
/// </summary>
public partial class UIMsgReceive : MonoBehaviour
{
    // secondary panel states (UIPanelState)
    const int TOAST = 1, RECHARGEACTIVITY = 2, OFFLINE = 3, MOUNT = 4, TRANSACTION = 5, ALTAR = 6, IMPHEGEMONY = 7, ZHUANSHENG = 8, PLAYERPROPERTY = 9;
    const int SIHUO = UiMsgType.UIMSG_OPEN_SIHUO;

    // the panels the main screen's icons open (their UIPanelState is the message type), by bundle
    static readonly Dictionary<int, string> sBundles = new Dictionary<int, string>
    {
        { UiMsgType.UIMSG_OPEN_SPIRIT, "spiritpanel" }, { UiMsgType.UIMSG_OPEN_ATTRIBUTE, "attributepanel" },
        { UiMsgType.UIMSG_OPEN_LIVENESS, "livenesspanel" }, { UiMsgType.UIMSG_OPEN_SEVENDAY, "sevendaypanel" },
        { UiMsgType.UIMSG_OPEN_KAIFU, "kaifupanel" }, { UiMsgType.UIMSG_OPEN_SHENQI, "shenqipanel" },
        { UiMsgType.UIMSG_OPEN_JIJIN, "jijinpanel" }, { UiMsgType.UIMSG_OPEN_SHOUCHONG, "shouchongpanel" },
        { UiMsgType.UIMSG_OPEN_CHAOZHI, "chaozhipanel" }, { UiMsgType.UIMSG_OPEN_CZJL, "czjlpanel" },
        { UiMsgType.UIMSG_OPEN_SIGNIN, "signinpanel" }, { UiMsgType.UIMSG_OPEN_JYGIFT, "jygiftpanel" },
        { UiMsgType.UIMSG_OPEN_SIHUO, "sihuopanel" }, { UiMsgType.UIMSG_OPEN_TREASURE, "treasurepanel" },
        { UiMsgType.UIMSG_OPEN_TREASUREITEM, "treasureitempanel" }, { UiMsgType.UIMSG_OPEN_EVENT_WINDOW, "tesewanfapanel" },
        { UiMsgType.UIMSG_OPEN_CHOUJIANG, "choujiangpanel" }, { UiMsgType.UIMSG_OPEN_TEHUI, "tehuipanel" },
        { UiMsgType.UIMSG_OPEN_FUFEICHOUJIANG, "fufeichoujiangpanel" }, { UiMsgType.UIMSG_OPEN_CHAT, "chatpanel" },
        { UiMsgType.UIMSG_OPEN_MALL, "mallpanel" }, { UiMsgType.UIMSG_OPEN_WING, "wingpanel" },
        { UiMsgType.UIMSG_OPEN_JYL, "jylpanel" }, { UiMsgType.UIMSG_OPEN_MEDAL, "medalpanel" }, { UiMsgType.UIMSG_OPEN_DEPOT, "depotpanel" },
        { UiMsgType.UIMSG_OPEN_CHONGZHI, "chongzhipanel" }, { UiMsgType.UIMSG_OPEN_IWANTBESTRONG, "iwantbestrongpanel" },
    };

    /// <summary>
    /// DrainQueue takes items out only while it holds lock(queue), so whoever enqueues must lock
    /// the same queue object.
    /// </summary>
    Queue<object> queue = new Queue<object>();
    bool isGetTipsDwon;
    /// <summary>
    /// True from OpenSecPanel until PanelOut, so it already reads true while the bundle is still
    /// loading.
    /// </summary>
    bool SecPanel;
    /// <summary>
    /// Set by ShowPanel once the panel exists and reset to 0 by PanelOut.
    /// </summary>
    int UIPanelState;
    /// <summary>
    /// The one open secondary panel; PanelOut destroys it before any other is shown.
    /// </summary>
    GameObject mSecPanelObj;
    /// <summary>
    /// Makes the enter-game coroutines start once per component, on the first frame the main
    /// character has a nonzero id.
    /// </summary>
    bool mEntered;

    /// <summary>
    /// Set from the VIP-info notice and copied into VIPTIME.
    /// </summary>
    static int VIPTIMELIMIT;
    /// <summary>
    /// UTC ticks (100 ns units) taken when the game is entered.
    /// </summary>
    static long LoginTime;
    long Timenow;
    float LoginLoadingTime;
    int Liveaddpoint;
    bool RecPKHDTS = true;
    int HDTSSeed;
    JYLPanelParam jylparam;
    [NonSerialized]
    public bool AutoHGHYTask;
    public static int ShowJiHuo;
    public static int ShowVIP;
    [NonSerialized]
    public string CacheJiFenNum = "";
    [NonSerialized]
    public string WhoKillMe = "";
    [NonSerialized]
    public string DeadGiveEquip = "";
    Dictionary<string, string> BossState = new Dictionary<string, string>();
    Dictionary<string, bool> CheckBossState = new Dictionary<string, bool>();
    int RCHDCount;

    // scene objects
    public GameObject Windows;
    public GameObject Joystick;
    public GameObject mConnectAgainTips;
    public GameObject mRCHDEffect;
    public LoginController mLoginController;
    public BGController _BGController;
    public GamePanelController _GamePanelController;
    public DialogController _dialogController;
    public FbSuccessPanel fbSuccessPanel;
    public OtherPlayer OplayerS;
    XmlDataParse _xmlDataParse;
    GameMsgReceive _gameMsgReceive;

    // prefabs
    public GameObject Res_PowerAnimation;
    public GameObject DuiHuan;
    public SelectItemPanel SelectItemPanel;
    public GameObject Res_ActivityTips;
    public GameObject Res_ChangItemTips;
    public zhuanshengsucess Res_zhuanshengsucess;

    // open panels (null while closed) and their components
    GameObject toastPanel, spiritPanel, attributePanel, livenessPanel, sevendayPanel, shenqiPanel, jijinPanel, shouchongPanel;
    GameObject chaozhiPanel, CzJlPanel, BMPPanel, offLinePanel, JYPanel, MountPanel, SIHUOPanel, bonusPanel, medalPanel;
    GameObject BonusItemPanel, BOSSPanel, ChouJiangPanel, thlbPanel, ShowaltarPanel, FuFeiChouJiangPanel, SelectItemPanelObj, DuihuanObj;
    GameObject SellPanel, bonusdepotPanel, DepotPanel, chatPanel, mallPanel, qhlbPanel, zzhyPanel, kfylPanel, zjjnPanel, zgbqPanel;
    GameObject qwfwPanel, tesewanfaPanel, wingPanel, rechargeActivityPanel, ZhuanshengPanel, eightDiagramsPanel, jylPanel, iWantBeStrongPanel;
    string mIWantBeStrongList = "";
    Attribute _Attribute;
    Wing WingPanelObj;
    KaiFu kaifuController;
    EveryDay mSignIn;
    Mount mount;
    Medal mMedal;
    Equip mBonusDepot, EquipPanelObj, mSellPanel, localDepot;
    Spirit spiritPanelObj;
    Transaction TransactionObj;
    PlayerProperty PlayerProperty;
    BuyPlugs mBuyPlugs;
    PowerAnimation PowerAnimationObj;

    /// <summary>
    /// The rebirth panel's loader hands _xmlDataParse on, so it must be fetched here before any
    /// such panel loads.
    /// </summary>
    void Start()
    {
        _xmlDataParse = Global.mGameReceive.GetComponent<XmlDataParse>();
        _gameMsgReceive = Global.mGameReceive.GetComponent<GameMsgReceive>();
    }

    /// <summary>
    /// Order per frame: VIP timer and joystick first, then the one-time enter-game check, then
    /// every queued notice.
    /// </summary>
    void Update()
    {
        UpdateVIPTime();
        ShowJoystic();
        // mInterClient is null before connecting, and the main character's id stays 0 until it
        // arrives.
        if (!mEntered && Global.mInterClient != null && Global.mInterClient.mMainCharacter.mID != 0)
        {
            // the main character has arrived: the game is entered
            mEntered = true;
            LoginTime = DateTime.Now.ToUniversalTime().Ticks;
            StartCoroutine(CheckOffLine());
            StartCoroutine(OnEnterGame());
            StartCoroutine(CloseShortcutBar());
        }
        // Dispatch casts each item to Msgparam. An item of another type throws out of Update, and
        // the items behind it stay queued for the next frame.
        DrainQueue(queue, obj => Dispatch((Msgparam)obj));
    }

    /// <summary>
    /// Hands each message the network threads queued to handle, on the main thread.
    /// </summary>
    public static void DrainQueue<T>(Queue<T> queue, Action<T> handle)
    {
        // The lock is held only for Count and Dequeue, and handle runs outside it. Producers are
        // therefore not blocked while a handler runs, and items enqueued meanwhile are handled in
        // this same call.
        while (true)
        {
            T obj;
            lock (queue)
            {
                if (queue.Count == 0)
                {
                    break;
                }
                obj = queue.Dequeue();
            }
            handle(obj);
        }
    }

    void Dispatch(Msgparam msg)
    {
        object p = msg.param;
        // A msgType with no case below is dropped without effect.
        switch ((eMsg)msg.msgType)
        {
            case eMsg.eMsg_Net_NPC_TALK_WINDOW:
                NpcTalkWindow(msg);
                break;
            case eMsg.eMsg_Net_NPC_TALK:
                // processNPCTalk runs first. The title check below then needs p to be a
                // Dictionary<object, object> with a string "title", or the cast or lookup throws.
                processNPCTalk(p);
                // the rebirth (转生) or ascension (飞升) master's dialogs, its requirements or its answer, go to the rebirth panel
                string npc = (string)((Dictionary<object, object>)p)["title"];
                if (npc.Contains("转生师者") || npc.Contains("飞升师者"))
                {
                    _dialogController.Close();
                    OpenSecPanel("zhuanshengpanel", loadZhuansheng, null);
                }
                break;
            case eMsg.eMsg_Net_PLAYER_TALK:
                CheckPLAYERTalk(p);
                break;
            case eMsg.eMsg_Net_TASK:
                InsertTask(p);
                break;
            case eMsg.eMsg_Net_NAME_ADD:
                processNameAdd(p);
                break;
            case eMsg.eMsg_Net_NEW_FUNCTION:
                processNewFunction(p);
                break;
            case eMsg.eMsg_Net_SEVENDAY_WINDOW:
                processSevenDayWindown(p);
                break;
            case eMsg.eMsg_Net_OPEN_GUI_PANEL:
                processOpenGUIPanel(p);
                break;
            case eMsg.eMsg_Net_ACTIVITY_LEVEL:
                processActivityLevelChange(p);
                break;
            case eMsg.eMsg_Net_MAIN_POWER:
                ShowMainPower(p);
                break;
            case eMsg.eMsg_Net_SUIT_SKILL:
                UpdateRotary(p);
                break;
            case eMsg.eMsg_Net_ADD_ROTARY:
                AddRotary(p);
                break;
            case eMsg.eMsg_Net_OTHER_PLAYER:
                openOtherPlayerPanel(p);
                break;
            case eMsg.eMsg_Net_PLAYER_INFO:
                Info_Player(p);
                break;
            case eMsg.eMsg_Net_TRADE_INVITE:
                SetOtherPlayerTradeInviteButton(p);
                break;
            case eMsg.eMsg_Net_TRADE_INFO:
                OtherPlayerTradeInfo();
                break;
            case eMsg.eMsg_Net_CHINA_LIMIT:
                ProcessChinaLimit(p);
                break;
            case eMsg.eMsg_Net_NOTIFY_DISCONNECT:
                DisconnectNet();
                break;
            case eMsg.eMsg_Net_VIP_INFO:
                // The boxed value must be an int exactly, or the unboxing cast throws.
                VIPTIMELIMIT = (int)((Dictionary<string, object>)p)["timelimit"];
                VIPTIME = VIPTIMELIMIT;
                break;
            case eMsg.eMsg_Net_SLOT_ADD:
                SlotAdd();
                break;
            case eMsg.eMsg_Net_ITEM_CHANGE:
                // The position is the item slot; a negative one is an equipped slot, as ItemChange
                // and CheckBetterItem treat it.
                ItemChange(((Dictionary<string, int>)p)["position"]);
                break;
            case eMsg.eMsg_Net_SKILL_ADD:
                // One activate-tips panel is reused for every skill notice until message 4865
                // destroys it and clears the field.
                if (activateTipsPanel == null)
                {
                    activateTipsPanel = ShowTip(Res_ActivateTips);
                }
                activateTipsPanel.GetComponent<ActivateTips>().GetSkillActive(p);
                break;
            case eMsg.eMsg_Net_GUIDE:
                // p must be a boxed int to unbox before the enum cast.
                OpenGuildTips((GuildTips.GuildType)(int)p);
                break;
            case eMsg.eMsg_Net_REBORN:
                ShowTip(Res_zhuanshengsucess.gameObject);
                break;
        }
    }

    /// <summary>
    /// An item slot changed: the open panels showing it redraw it, and an equipped item that broke
    /// posts the repair notice.
    /// </summary>
    void ItemChange(int pos)
    {
        if (medalPanel != null && mMedal != null)
        {
            mMedal.SetMedalNum();
        }
        // Equipped slots only refresh the attribute panel and durability, and the return keeps
        // them out of CheckBetterItem and the bag panels.
        if (pos < 0)
        {
            if (attributePanel != null && _Attribute != null)
            {
                LoadAttribute(pos);
            }
            LoadAttributeNaijiu(pos);
            return;
        }
        CheckBetterItem(pos);
        if (equipPanel != null)
        {
            // equipPanel comes from loadGUIDEPANEL, so its Equip component is fetched again here
            // each time.
            EquipPanelObj = equipPanel.GetComponent<Equip>();
            LoadEquip(pos);
        }
        if (SellPanel != null && mSellPanel != null)
        {
            LoadSell(pos);
        }
        if (DepotPanel != null && localDepot != null)
        {
            LoadDepot(pos);
        }
    }

    /// <summary>
    /// The portable shop's sell list: slot changes (LoadSell) and its icons reach it from now on.
    /// </summary>
    public void ShowSellList(GameObject panel)
    {
        SellPanel = panel;
        mSellPanel = panel.GetComponent<Equip>();
        mSellPanel.UpLvDepotHander();
    }

    /// <summary>
    /// A bag item (slots 0-49) of more combat power than every equipped item of its kind is offered
    /// in the better-item notice (one at a time; the others wait in the chat's list). Its kind is in
    /// its definition, which is asked for and waited on when missing.
    /// </summary>
    void CheckBetterItem(int pos)
    {
        Dictionary<int, InterItem> items = Global.mInterClient.mMainCharacter.mItems;
        InterItem item;
        InterItemDef def;
        lock (items)
        {
            // Slots 50 and up, empty slots and items of power 0 or less are never offered.
            if (pos >= 50 || !items.TryGetValue(pos, out item) || item.mComat_effectiveness <= 0)
            {
                return;
            }
        }
        lock (Global.mInterClient.mItemDesp2)
        {
            Global.mInterClient.mItemDesp2.TryGetValue(item.mTypeID, out def);
        }
        if (def == null)
        {
            // After asking for the definition, the coroutine reruns the whole check, so the slot
            // is read again rather than trusting this item.
            Global.mInterClient.GetItemDesp(item.mTypeID, string.Empty);
            StartCoroutine(WaitBetterItemDef(pos, item.mTypeID));
            return;
        }
        lock (items)
        {
            foreach (InterItem equipped in items.Values)
            {
                // Equality counts as not better, so an item only as strong as the equipped one is
                // not offered.
                if (equipped.mPosition < 0 && equipped.mSubType == def.SubType && equipped.mComat_effectiveness >= item.mComat_effectiveness)
                {
                    return;
                }
            }
        }
        // ItemList is keyed by slot, so a later offer for the same slot replaces the earlier one.
        _ChatMessage.ItemList[pos] = item.mTypeID;
        _ChatMessage.ShowItemChangePanel();
        ShowChangItemTip(pos, item.mTypeID);
    }

    /// <summary>
    /// Polls every half second with no limit; it ends only once the definition is present or when
    /// the coroutine stops with this component.
    /// </summary>
    IEnumerator WaitBetterItemDef(int pos, int typeId)
    {
        while (true)
        {
            lock (Global.mInterClient.mItemDesp2)
            {
                if (Global.mInterClient.mItemDesp2.ContainsKey(typeId))
                {
                    break;
                }
            }
            yield return new WaitForSeconds(0.5f);
        }
        CheckBetterItem(pos);
    }

    /// <summary>
    /// Opens the better-item notice for the item in that bag slot, unless one is open.
    /// </summary>
    public void ShowChangItemTip(int pos, int typeId)
    {
        // While a notice is open this call does nothing; message 4869 destroys it and clears the
        // field.
        if (changItemTipsPanel == null)
        {
            changItemTipsPanel = ShowTip(Res_ChangItemTips);
            Msgparam tip = new Msgparam();
            tip.param = pos;
            tip.msgDirection = typeId;
            ChangItemTips tips = changItemTipsPanel.GetComponent<ChangItemTips>();
            tips._UIMsgReceive = this;
            tips.AddChangItemTip(tip);
        }
    }

    /// <summary>
    /// Messages between the UI's panels.
    /// </summary>
    public void uiToui(object obj)
    {
        Msgparam msg = (Msgparam)obj;
        // Ids handled there never reach the switch below, so a guide id takes precedence over any
        // case here.
        if (uiTouiGuide(msg))
        {
            return;
        }
        switch (msg.msgType)
        {
            case UiMsgType.UIMSG_REQUEST_WINDOW:
                OpenSecPanel("altarpanel", loadAltar, null);
                break;
            case UiMsgType.UIMSG_1_WINDOW_CLOSE:
            // 15873 closes the same way: guide panels first, then the secondary panel.
            case 15873:
                GuidePanelOut();
                PanelOut(true);
                break;
            // Closes the secondary panel and shows the login controller again.
            case 8192:
                PanelOut(true);
                mLoginController.gameObject.SetActive(true);
                break;
            case 16896:
                OpenSecPanel("imperialhegemony", loadImperialHegemony, null);
                break;
            case (int)UIMessageDef.UI_OPEN_IMPERIALHEGEMONYPLAYER:
                OpenSecPanel("playerproperty", loadPlayerProperty, msg.param);
                break;
            case 3331:
                AddSkillEffect(msg.param);
                break;
            case 13062:
                // param is an enum member's name; a name GuildType lacks makes Enum.Parse throw
                // ArgumentException.
                OpenGuildTips((GuildTips.GuildType)Enum.Parse(typeof(GuildTips.GuildType), (string)msg.param));
                break;
            case UiMsgType.UIMSG_OPEN_EVENT_WINDOW:
                // Unlike the default case, this one passes the message's own param, so
                // loadEventWindow can show the server window's text.
                OpenSecPanel(sBundles[msg.msgType], loadEventWindow, msg.param);
                break;
            case 4883:
                if (activityTipsPanel == null)
                {
                    activityTipsPanel = ShowTip(Res_ActivityTips);
                }
                activityTipsPanel.GetComponent<ActivityTips>().AddAcitivityTips((string)msg.param, true);
                break;
            default:
                // Ids neither here nor in sBundles are dropped.
                if (sBundles.ContainsKey(msg.msgType))
                {
                    // The message type rides along as the param, and loadPanel uses it as the
                    // panel state.
                    OpenSecPanel(sBundles[msg.msgType], loadPanel, msg.msgType);
                }
                break;
        }
    }

    /// <summary>
    /// Queues the loading of a panel's asset bundle with the asset-job receiver; cb gets the loaded
    /// prefab and param.
    /// </summary>
    public void loadAssetBundle(string name, AssetInfo.loadAssetBundleComplete cb, object param)
    {
        // For example, "spiritpanel" becomes Global.ASSERT_PATH + "spiritpanel.assetbundle".
        AssetInfo job = new AssetInfo(Global.ASSERT_PATH + name + ".assetbundle", cb, param);
        job.tasktype = TaskType.PANEL;
        // GameObject.Find returns null when no active object has that name, and SendMessage on it
        // would then throw.
        GameObject.Find("AF_Recieve").SendMessage("AddAssetJobs", job);
    }

    /// <summary>
    /// Closes the secondary panel that is open, with its frame.
    /// </summary>
    public void PanelOut(bool gc_clean)
    {
        // Taken before the destroy: the reopen countdown below only counts calls that actually
        // closed a panel.
        bool closed = mSecPanelObj != null;
        Destroy(mSecPanelObj);
        mSecPanelObj = null;
        UIPanelState = 0;
        SecPanel = false;
        JiaZai.SetActive(false);
        _BGController.gameObject.SetActive(false);
        if (gc_clean)
        {
            // Frees the assets the destroyed panel no longer uses; skipped when gc_clean is false.
            Resources.UnloadUnusedAssets();
        }
        // a row of the "I want to be stronger" panel that opens a window set the flag to 2: the panel closes as that window
        // opens (1), and opens again when that window closes (0)
        if (closed && isNeedToReOpenIWantBeStrongFlag > 0 && --isNeedToReOpenIWantBeStrongFlag == 0)
        {
            Msgparam open = new Msgparam();
            open.msgType = UiMsgType.UIMSG_OPEN_IWANTBESTRONG;
            uiToui(open);
        }
    }

    /// <summary>
    /// PanelOut first keeps one secondary panel at a time; JiaZai then stays up until ShowPanel
    /// hides it in the load callback.
    /// </summary>
    void OpenSecPanel(string name, AssetInfo.loadAssetBundleComplete cb, object param)
    {
        PanelOut(true);
        JiaZai.SetActive(true);
        SecPanel = true;
        loadAssetBundle(name, cb, param);
    }

    /// <summary>
    /// Puts a loaded panel under Windows as the open secondary panel.
    /// </summary>
    GameObject ShowPanel(UnityEngine.Object asset, int state)
    {
        GameObject obj = ShowTip(asset);
        JiaZai.SetActive(false);
        UIPanelState = state;
        mSecPanelObj = obj;
        return obj;
    }

    /// <summary>
    /// Puts a loaded panel or tip under Windows.
    /// </summary>
    public GameObject ShowTip(UnityEngine.Object prefab)
    {
        GameObject obj = (GameObject)Instantiate(prefab);
        // Reparenting keeps the world transform, so the local position and scale are reset to sit
        // at Windows' origin at scale 1.
        obj.transform.parent = Windows.transform;
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localScale = Vector3.one;
        return obj;
    }

    void loadTOAST(UnityEngine.Object asset, object param)
    {
        // args needs a string "msg" and a boxed uint "srcid"; a boxed int there would make the
        // uint cast throw.
        Dictionary<object, object> args = (Dictionary<object, object>)param;
        toastPanel = ShowPanel(asset, TOAST);
        toastPanel.GetComponent<Toast>().setData((string)args["msg"], (uint)args["srcid"]);
    }

    /// <summary>
    /// Global.Alert's text, on the toast panel as the server's window 3 shows its text.
    /// </summary>
    void Alert(string text)
    {
        Dictionary<object, object> toast = new Dictionary<object, object>();
        toast["windowid"] = 3;
        toast["talkid"] = 1;
        // Must be 0u, a uint, because loadTOAST unboxes srcid as uint.
        toast["srcid"] = 0u;
        toast["msg"] = text;
        Msgparam msg = new Msgparam();
        msg.param = toast;
        // Goes through the same path as the server's window 3, so the toast looks the same.
        NpcTalkWindow(msg);
    }

    void loadRECHARGEACTIVITY(UnityEngine.Object asset, object param)
    {
        Dictionary<object, object> args = (Dictionary<object, object>)param;
        rechargeActivityPanel = ShowPanel(asset, RECHARGEACTIVITY);
        rechargeActivity = rechargeActivityPanel.GetComponent<RechargeActivity>();
        rechargeActivity._UiMsgReceive = this;
        // The dictionary must hold an int "talkid" and a string "msg".
        rechargeActivity.Init((int)args["talkid"], (string)args["msg"]);
    }

    void loadOFFLINE(UnityEngine.Object asset, object param)
    {
        offLinePanel = ShowPanel(asset, OFFLINE);
    }

    void loadMount(UnityEngine.Object asset, object param)
    {
        MountPanel = ShowPanel(asset, MOUNT);
        mount = MountPanel.GetComponent<Mount>();
        // param is the string the mount panel uses to pick its button.
        mount.MountSetectButton((string)param);
    }

    void loadTransaction(UnityEngine.Object asset, object param)
    {
        TransactionObj = ShowPanel(asset, TRANSACTION).GetComponent<Transaction>();
        // Fills both slot rows from the current trade lists as the panel opens.
        TransactionObj.OpenTransactionPanel();
    }

    void loadAltar(UnityEngine.Object asset, object param)
    {
        ShowaltarPanel = ShowPanel(asset, ALTAR);
        // Shows the last cached points, or "" until some are cached.
        ShowaltarPanel.GetComponent<Altar>().JiFenNumLabel.text = CacheJiFenNum;
    }

    void loadZhuansheng(UnityEngine.Object asset, object param)
    {
        ZhuanshengPanel = ShowPanel(asset, ZHUANSHENG);
        ZhuanshengPanel.GetComponent<Zhuanshengshizhe>().setMessage(_xmlDataParse);
    }

    void loadPlayerProperty(UnityEngine.Object asset, object param)
    {
        PlayerProperty = ShowPanel(asset, PLAYERPROPERTY).GetComponent<PlayerProperty>();
        // param is the player name sent with UI_OPEN_IMPERIALHEGEMONYPLAYER.
        PlayerProperty.TargetName = (string)param;
    }

    void loadImperialHegemony(UnityEngine.Object asset, object param)
    {
        impHegemonyPanel = ShowPanel(asset, IMPHEGEMONY);
    }

    void loadPanel(UnityEngine.Object asset, object param)
    {
        // param is the boxed message type from uiToui's default case or loadEventWindow, and it
        // becomes UIPanelState.
        GameObject obj = ShowPanel(asset, (int)param);
        switch ((int)param)
        {
            case UiMsgType.UIMSG_OPEN_SPIRIT:
                spiritPanel = obj;
                spiritPanelObj = obj.GetComponent<Spirit>();
                break;
            case UiMsgType.UIMSG_OPEN_ATTRIBUTE:
                attributePanel = obj;
                _Attribute = obj.GetComponent<Attribute>();
                break;
            case UiMsgType.UIMSG_OPEN_LIVENESS:
                livenessPanel = obj;
                break;
            case UiMsgType.UIMSG_OPEN_SEVENDAY:
                sevendayPanel = obj;
                break;
            case UiMsgType.UIMSG_OPEN_KAIFU:
                // For the KAIFU and SIGNIN panels only the component is kept, not the GameObject.
                kaifuController = obj.GetComponent<KaiFu>();
                break;
            case UiMsgType.UIMSG_OPEN_SHENQI:
                shenqiPanel = obj;
                break;
            case UiMsgType.UIMSG_OPEN_JIJIN:
                jijinPanel = obj;
                break;
            case UiMsgType.UIMSG_OPEN_SHOUCHONG:
                shouchongPanel = obj;
                break;
            case UiMsgType.UIMSG_OPEN_CHAOZHI:
                chaozhiPanel = obj;
                break;
            case UiMsgType.UIMSG_OPEN_CZJL:
                CzJlPanel = obj;
                break;
            case UiMsgType.UIMSG_OPEN_SIGNIN:
                mSignIn = obj.GetComponent<EveryDay>();
                break;
            case UiMsgType.UIMSG_OPEN_JYGIFT:
                JYPanel = obj;
                break;
            case UiMsgType.UIMSG_OPEN_SIHUO:
                SIHUOPanel = obj;
                break;
            case UiMsgType.UIMSG_OPEN_TREASURE:
                bonusPanel = obj;
                break;
            case UiMsgType.UIMSG_OPEN_TREASUREITEM:
                BonusItemPanel = obj;
                break;
            case UiMsgType.UIMSG_OPEN_EVENT_WINDOW:
                // Both fields point at the same object, so either name reaches the event panel.
                BOSSPanel = tesewanfaPanel = obj;
                break;
            case UiMsgType.UIMSG_OPEN_CHOUJIANG:
                ChouJiangPanel = obj;
                break;
            case UiMsgType.UIMSG_OPEN_TEHUI:
                thlbPanel = obj;
                break;
            case UiMsgType.UIMSG_OPEN_FUFEICHOUJIANG:
                FuFeiChouJiangPanel = obj;
                break;
            case UiMsgType.UIMSG_OPEN_CHAT:
                chatPanel = obj;
                break;
            case UiMsgType.UIMSG_OPEN_MALL:
                mallPanel = obj;
                break;
            case UiMsgType.UIMSG_OPEN_WING:
                wingPanel = obj;
                WingPanelObj = obj.GetComponent<Wing>();
                break;
            case UiMsgType.UIMSG_OPEN_JYL:
                jylPanel = obj;
                break;
            case UiMsgType.UIMSG_OPEN_MEDAL:
                medalPanel = obj;
                mMedal = obj.GetComponent<Medal>();
                // Gives the medal panel a way back to this hub.
                mMedal.mUiMsgReceive = this;
                break;
            case UiMsgType.UIMSG_OPEN_DEPOT:
                DepotPanel = obj;
                // ItemChange reads localDepot and DepotPanel to redraw depot slots.
                localDepot = obj.GetComponent<Equip>();
                break;
            case UiMsgType.UIMSG_OPEN_CHONGZHI:
                BMPPanel = obj;
                break;
            case UiMsgType.UIMSG_OPEN_IWANTBESTRONG:
                iWantBeStrongPanel = obj;
                // mIWantBeStrongList is "" unless something set it earlier.
                obj.GetComponent<IWantBeStrong>().SetData(mIWantBeStrongList);
                break;
        }
    }

    /// <summary>
    /// The events panel; opened by the server's window 14, it shows that window's text.
    /// </summary>
    void loadEventWindow(UnityEngine.Object asset, object param)
    {
        // Runs loadPanel first so tesewanfaPanel is set before its text is shown.
        loadPanel(asset, UiMsgType.UIMSG_OPEN_EVENT_WINDOW);
        if (param != null)
        {
            tesewanfaPanel.GetComponent<TesewanfaPanel>().LoadBossUpdateTime((string)((Dictionary<object, object>)param)["msg"]);
        }
    }

    /// <summary>
    /// Shows the new-hand guide of that type over the interface, unless one is showing.
    /// </summary>
    void OpenGuildTips(GuildTips.GuildType type)
    {
        // A second guide request while one shows is dropped, not queued.
        if (guildTipsPanel != null)
        {
            return;
        }
        // Kept so the new-hand-guide request can tell the server which guide was shown.
        mGuildType = (int)type;
        guildTipsPanel = ShowTip(Res_GuildTips);
        GuildTips tips = guildTipsPanel.GetComponent<GuildTips>();
        tips.mType = type;
        tips._UIMsgReceive = this;
        tips._XmlDataParse = _xmlDataParse;
        GuildTipsFlag = true;
    }

    void ShowConnectAgainTips()
    {
        mConnectAgainTips.SetActive(true);
    }

    void SetRCHDEffect()
    {
        // Shown while the count is above 0 and hidden at 0 or below.
        mRCHDEffect.SetActive(RCHDCount > 0);
    }

    public void SetDepth(GameObject go, int depth, int z)
    {
        // Sets the depth, then moves the object to z while keeping x and y.
        SetDepth(go, depth);
        go.transform.localPosition = new Vector3(go.transform.localPosition.x, go.transform.localPosition.y, z);
    }

    // What the map's characters read from the UI: the VIP time left (hits are then shown split) and the screen panels (a critical hit shows at the top left).
    public static int VIPTIME;
    public DisplayGround _DisplayGround;

    // What the item, reward and forge panels read on the UI root.
    /// <summary>
    /// The loading indicator shown while a panel's bundle or data is on its way.
    /// </summary>
    public GameObject JiaZai;
    public UIAtlas Res_ItemEffect;
    public ItemTipPanel itemTipPanel;
    public ChatMessage _ChatMessage;
    public LittleMap littleMap;

    /// <summary>
    /// Seconds a frame of the selection highlight stays.
    /// </summary>
    public float SelectedEffectTime = 0.2f;

    /// <summary>
    /// Badge counts of the recharge-activity tabs, by tab id.
    /// </summary>
    [NonSerialized]
    public Dictionary<int, int> mActivityNum = new Dictionary<int, int>();
    /// <summary>
    /// Set by loadRECHARGEACTIVITY when that panel loads.
    /// </summary>
    [NonSerialized]
    public RechargeActivity rechargeActivity;

    // The new-hand guides (GuildTips), the panels they open, the skill and event notices and the imperial-hegemony seats' messages. uiToui hands these messages to uiTouiGuide.
    public GameObject rightAnchor, leftAnchor, TopAnchor, DownAnchor;
    public GameObject _GamePanelOut;
    public ShortcutBarController mShortcutBar;
    public RotaryContrillers Rotary;
    public GameObject Res_GuildTips;
    public GameObject Res_ActivateTips;

    /// <summary>
    /// Set by loadGUIDEPANEL. Once GuidePanelOut destroys these objects, Unity's overloaded ==
    /// makes the fields compare equal to null, which is how tests such as equipPanel != null see
    /// them closed.
    /// </summary>
    [NonSerialized]
    public GameObject everydayPanel, fuliPanel, equipPanel, skillPanel, smelterPanel, guildPanel, guildTipsPanel;

    /// <summary>
    /// These tips are cleared by messages 4865, 4867 and 4869, and changItemTipsPanel also gates
    /// ShowChangItemTip.
    /// </summary>
    [NonSerialized]
    public GameObject activateTipsPanel, activityTipsPanel, changItemTipsPanel, impHegemonyPanel, rightAwardPanel, _dialogControllerSpecial;

    [NonSerialized]
    public PortableShop mPortableShop;

    [NonSerialized]
    public Skill SkillPanelObj;

    /// <summary>
    /// True from OpenGuildTips until DestroyGuildTipsPanel.
    /// </summary>
    [NonSerialized]
    public bool GuildTipsFlag = false;

    /// <summary>
    /// The last guide type shown; sent with the new-hand-guide request.
    /// </summary>
    int mGuildType;

    /// <summary>
    /// 0 means no reopen is pending; PanelOut counts it down.
    /// </summary>
    [NonSerialized]
    public int isNeedToReOpenIWantBeStrongFlag = 0;

    public void SetDepth(GameObject obj, int depth)
    {
        // The object must carry a UIPanel, or GetComponent returns null and this line throws.
        obj.GetComponent<UIPanel>().depth = depth;
    }

    public void DestroyGuildTipsPanel()
    {
        // Clearing the field and flag lets OpenGuildTips show the next guide.
        Destroy(guildTipsPanel);
        guildTipsPanel = null;
        GuildTipsFlag = false;
    }

    // the panels the guides open, by bundle
    static readonly Dictionary<int, string> sGuideBundles = new Dictionary<int, string>
    {
        { (int)eMsg.eMsg_UI_Event_0, "equippanel" }, { (int)eMsg.eMsg_UI_Event_1, "everydaypanel" }, { (int)eMsg.eMsg_UI_Event_3, "fulipanel" },
        { (int)eMsg.eMsg_UI_Event_5, "skillpanel" }, { (int)eMsg.eMsg_UI_Event_6, "guildpanel" }, { (int)eMsg.eMsg_UI_Event_22, "portableshop" },
        { (int)eMsg.eMsg_UI_ShowAndHide_smelter, "smelter" }, { (int)UIMessageDef.UI_OPEN_RIGHTAWARDWINDOW, "rightawardwindow" },
    };

    // the panels loaded by loadGUIDEPANEL, closed by the close message
    List<GameObject> mGuidePanels = new List<GameObject>();

    /// <summary>
    /// A panel a guide opens, from its asset bundle; the opening message rides along.
    /// </summary>
    void loadGUIDEPANEL(UnityEngine.Object asset, object param)
    {
        // param is the whole Msgparam that uiTouiGuide received, so the loader can read its type
        // and param.
        Msgparam msg = (Msgparam)param;
        // ShowTip leaves mSecPanelObj, UIPanelState and JiaZai alone, so a guide panel can sit
        // beside the secondary panel.
        GameObject panel = ShowTip(asset);
        mGuidePanels.Add(panel);
        switch ((eMsg)msg.msgType)
        {
            case eMsg.eMsg_UI_Event_0:
                equipPanel = panel;
                break;
            case eMsg.eMsg_UI_Event_1:
                everydayPanel = panel;
                mSignIn = panel.GetComponent<EveryDay>();
                break;
            case eMsg.eMsg_UI_Event_3:
                fuliPanel = panel;
                // msg.param must be a boxed int here and in the smelter case.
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
    /// Closes the panels loadGUIDEPANEL opened; the close message's part, beside PanelOut.
    /// </summary>
    void GuidePanelOut()
    {
        // Every panel loadGUIDEPANEL added is destroyed, whatever its type.
        foreach (GameObject panel in mGuidePanels)
        {
            Destroy(panel);
        }
        mGuidePanels.Clear();
    }

    /// <summary>
    /// The messages of the guides, the skill notices and the seats; false for any other id.
    /// </summary>
    bool uiTouiGuide(Msgparam msg)
    {
        if (sGuideBundles.ContainsKey(msg.msgType))
        {
            // Nothing is closed first, so repeating the same message loads and adds another panel.
            loadAssetBundle(sGuideBundles[msg.msgType], loadGUIDEPANEL, msg);
            return true;
        }
        switch (msg.msgType)
        {
            case (int)eMsg.eMsg_PlayerSkill_ShowAndHide_ShortcutBar:
                // msgDirection carries the show or hide value for the shortcut bar.
                mShortcutBar.ShowPanel(msg.msgDirection);
                return true;
            case (int)eMsg.eMsg_UIToNet_RequestNewHandGuide:
                // Uses the type OpenGuildTips saved last, then closes the guide if one is showing.
                Global.mInterClient.RequestNewHandGuide(mGuildType);
                if (guildTipsPanel != null)
                {
                    DestroyGuildTipsPanel();
                }
                return true;
            case 3332:
                // param must be a boxed int; msgDirection is passed along with it.
                Rotary.StartCD((int)msg.param, msg.msgDirection);
                return true;
            case 4865:
                Destroy(activateTipsPanel);
                activateTipsPanel = null;
                // param must be a boxed bool; true also unloads unused assets.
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
        }
        // uiToui goes on to its own switch only on false.
        return false;
    }
}
