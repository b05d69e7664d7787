/*
 * Routes one window message to the UI. The dictionary in msg.param is read for a "windowid" that
 * picks a feature, and in most branches a "talkid" that picks the action; the "msg" text is then
 * handed to that feature's panel component. When the panel is closed, a branch does one of three
 * things: it drops the update, it keeps the value in a field, or it opens the panel by setting up
 * _BGController and loading an asset bundle with a completion callback. Some windows are not
 * handled here and are re-sent as new Msgparam messages through uiToui. State shared with the rest
 * of the partial class includes littleMap's counters, BossState, CheckBossState, RCHDCount and
 * several cached strings.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using InterSource;

public partial class UIMsgReceive : MonoBehaviour
{
    /// <summary>
    /// msg.param must be a Dictionary&lt;object, object&gt;. Its "windowid" value, and its "talkid"
    /// value wherever one is read, must be boxed ints. Its "msg" value must be a string. An
    /// unboxing cast throws if a value has another boxed type, and the indexer throws if a key it
    /// reads is absent. Most branches first check that the target panel field is non-null, so an
    /// update sent while that panel is closed is dropped.
    /// </summary>
    private void NpcTalkWindow(InterSource.Msgparam msg)
    {
        Dictionary<object, object> tArgs = (Dictionary<object, object>)msg.param;
        // windowid selects the feature and talkid selects the action inside it. A windowid with no
        // case, or one of the empty cases (16, 19, 23, 39), falls through and nothing happens.
        switch ((int)tArgs["windowid"])
        {
            // The window is requested only while ShowaltarPanel is null, so a repeat request while
            // it is shown does nothing. The forwarded message reuses the same param object, so the
            // receiver gets the whole dictionary, windowid 103 included.
            case 103:
                if (ShowaltarPanel == null)
                {
                    Msgparam m103 = new Msgparam();
                    m103.msgType = UiMsgType.UIMSG_REQUEST_WINDOW;
                    m103.param = msg.param;
                    uiToui(m103);
                }
                break;
            case 3:
                // With no toast panel, any talkid opens it and the talkid itself is not acted on
                // here. Once the panel exists, later messages with this windowid are treated as
                // toast actions.
                if (toastPanel == null)
                {

                    // This is the panel-opening sequence shared by windows 3, 40, 41 and 45.
                    // PanelOut(true) runs first, then the _BGController geometry and background
                    // are set, then JiaZai is shown and SecPanel is set. Only after that is the
                    // bundle load requested with its completion callback.
                    PanelOut(true);
                    _BGController.center_x = 0;
                    _BGController.center_y = -33;
                    _BGController.width = 904;
                    _BGController.height = 704;
                    _BGController.innerToTop = 104;
                    _BGController.innerBGLeftX = -427;
                    _BGController.innerBGTopY = 205;
                    _BGController.innerBGWidth = 854;
                    _BGController.innerBGHeight = 583;
                    // The inner background number differs per panel (0 here, 70 for window 40, 12
                    // for window 41). The inner background texture is "1-8-BG_0" in every opening
                    // sequence of this method.
                    _BGController.SetInnerBG(0);
                    _BGController.ShowBG(false, false, false, 0);
                    _BGController.ChangeInnerBG("1-8-BG_0");
                    JiaZai.SetActive(true);
                    SecPanel = true;
                    // loadTOAST receives msg.param, which is the same dictionary object as tArgs.
                    loadAssetBundle("toastpanel", new AssetInfo.loadAssetBundleComplete(loadTOAST), msg.param);
                }
                else
                {
                    // talkid 0 closes the window with UIMSG_1_WINDOW_CLOSE and sends no param.
                    // talkid 1 passes the text and the source id together to setData. For the
                    // "srcid" cast to succeed, its value must be boxed as uint, not int. Any other
                    // talkid is ignored.
                    switch ((int)tArgs["talkid"])
                    {
                        case 0:
                            Msgparam m0 = new Msgparam();
                            m0.msgType = UiMsgType.UIMSG_1_WINDOW_CLOSE;
                            uiToui(m0);
                            break;
                        case 1:
                            Toast mToast = toastPanel.GetComponent<Toast>();
                            mToast.setData((string)tArgs["msg"], (uint)tArgs["srcid"]);
                            break;
                    }
                }
                break;
            case 5:
                switch ((int)tArgs["talkid"])
                {
                    case 1:
                        // The Spirit panel and the attribute view are checked separately, so
                        // either one, both or neither may receive the same text.
                        if (spiritPanel != null)
                        {
                            Spirit mSpirit = spiritPanel.GetComponent<Spirit>();
                            mSpirit.setData((string)tArgs["msg"]);
                        }

                        // The attribute view is updated only when both attributePanel and the
                        // _Attribute reference are set.
                        if (attributePanel != null && _Attribute != null)
                        {
                            _Attribute.SpiritSetData((string)tArgs["msg"]);
                        }

                        // This runs for every talkid 1 message of window 5, whether or not either
                        // panel is open.
                        DisplayMap.SetGhostName(Global.mInterClient.mMainCharacter, DisplayMap.mTarget);
                        break;
                    // talkid 3 and 4 reach only the Spirit panel. Without it they are dropped, and
                    // any other talkid is ignored.
                    case 3:
                        if (spiritPanel != null)
                        {
                            Spirit mSpirit = spiritPanel.GetComponent<Spirit>();
                            mSpirit.zbSetData((string)tArgs["msg"]);
                        }
                        break;

                    case 4:
                        if (spiritPanel != null)
                        {
                            Spirit mSpirit = spiritPanel.GetComponent<Spirit>();
                            mSpirit.QuickBuy((string)tArgs["msg"]);
                        }
                        break;

                }
                break;
            // Windows 8 and 14 are only re-addressed. The same param object is sent under a new
            // message type through uiToui, and nothing here reads talkid.
            case 8:
                Msgparam m8 = new Msgparam();
                m8.msgType = UiMsgType.UIMSG_PLAYER_JINHUA_WINDOW_REFRESH;
                m8.param = msg.param;
                uiToui(m8);
                break;
            case 14:
                Msgparam m14 = new Msgparam();
                m14.msgType = UiMsgType.UIMSG_OPEN_EVENT_WINDOW;
                m14.param = msg.param;
                uiToui(m14);
                break;
            case 16:
                break;
            case 17:
                // liveness stays null if the panel is closed or has no LivenessController. In that
                // case the talkid switch is skipped entirely.
                LivenessController liveness = null;
                if (livenessPanel != null)
                {
                    liveness = livenessPanel.GetComponent<LivenessController>();
                }

                if (liveness != null)
                {
                    switch ((int)tArgs["talkid"])
                    {
                        case 1:
                            liveness.SetRewardData((string)tArgs["msg"]);
                            break;
                        case 2:
                            liveness.SetButtonState((string)tArgs["msg"]);
                            break;
                        case 3:
                            liveness.SetHdData((string)tArgs["msg"]);
                            break;
                    }
                }

                break;
            case 18:
                // This is the only branch that checks for a missing "msg" key; when the key is
                // absent, string.Empty is passed. Every talkid goes unchanged to RefreshData, so
                // this method puts no limit on its range.
                if (WingPanelObj != null)
                {
                    if (tArgs.ContainsKey("msg"))
                    {
                        WingPanelObj.RefreshData((int)tArgs["talkid"], (string)tArgs["msg"]);
                    }
                    else
                    {
                        WingPanelObj.RefreshData((int)tArgs["talkid"], string.Empty);
                    }
                }

                break;
            case 19:
                break;
            case 20:
                if (mMedal != null)
                {
                    // talkid 0 and 4 both call MedalDataHander and differ only in the flag: false
                    // for 0, true for 4. talkid 3 is accepted and ignored.
                    switch ((int)tArgs["talkid"])
                    {
                        case 0:
                            mMedal.MedalDataHander((string)tArgs["msg"], false);
                            break;
                        case 1:
                            mMedal.MedalLevelUpdataData((string)tArgs["msg"]);
                            break;
                        case 2:
                            mMedal.LevelUpSucess((string)tArgs["msg"]);
                            break;
                        case 3:
                            break;
                        case 4:
                            mMedal.MedalDataHander((string)tArgs["msg"], true);
                            break;
                    }
                }
                break;
            case 21:
                switch ((int)tArgs["talkid"])
                {
                    case 0:
                        // SetData is called with no argument after the text has been stored in
                        // mmsg. Keep this order if SetData depends on mmsg.
                        if (sevendayPanel != null)
                        {
                            SevenDay sc = sevendayPanel.GetComponent<SevenDay>();
                            sc.mmsg = (string)tArgs["msg"];
                            sc.SetData();
                        }
                        break;
                    case 1:
                        if (sevendayPanel != null)
                        {
                            sevendayPanel.GetComponent<SevenDay>().ButtonSet((string)tArgs["msg"]);
                        }
                        break;
                }
                break;
            case 22:
                switch ((int)tArgs["talkid"])
                {
                    case 0:
                        // Both Fuli actions apply only while the component's State is 0. In any
                        // other state the message is dropped, even though the panel exists. The
                        // component is looked up twice, once for the check and once for the call.
                        if (fuliPanel != null && fuliPanel.GetComponent<Fuli>().State == 0)
                        {
                            fuliPanel.GetComponent<Fuli>().LevelData((string)tArgs["msg"]);
                        }

                        break;
                    case 1:
                        if (fuliPanel != null && fuliPanel.GetComponent<Fuli>().State == 0)
                        {
                            fuliPanel.GetComponent<Fuli>().SetLevelButton((string)tArgs["msg"]);
                        }
                        break;
                }

                break;
            case 23:
                break;
            case 25:
                // Windows 25 and 26 call the same three methods. They differ only in the trailing
                // index given to the rank setters: 0 for window 25 and 1 for window 26. talkid 2
                // does not use msg.
                if (kaifuController != null)
                {
                    switch ((int)tArgs["talkid"])
                    {
                        case 0:
                            kaifuController.SetLevelRankTitle((string)tArgs["msg"], 0);
                            break;
                        case 1:
                            kaifuController.SetLevelRankPlayer((string)tArgs["msg"], 0);
                            break;
                        case 2:
                            kaifuController.LingquSuccess();
                            break;
                    }
                }
                break;
            case 26:
                if (kaifuController != null)
                {
                    switch ((int)tArgs["talkid"])
                    {
                        case 0:
                            kaifuController.SetLevelRankTitle((string)tArgs["msg"], 1);
                            break;
                        case 1:
                            kaifuController.SetLevelRankPlayer((string)tArgs["msg"], 1);
                            break;
                        case 2:
                            kaifuController.LingquSuccess();
                            break;
                    }
                }
                break;
            case 27:
                if (kaifuController != null)
                {
                    switch ((int)tArgs["talkid"])
                    {
                        case 0:
                            kaifuController.SetGuildTimeData((string)tArgs["msg"]);
                            break;
                        case 1:
                            kaifuController.SetGuildRankData((string)tArgs["msg"]);
                            break;
                        case 2:
                            kaifuController.GuildLingqu((string)tArgs["msg"]);
                            break;
                    }
                }
                break;
            case 28:
                // Windows 28 to 31 share one shape. Each passes its own index to SetUpLevelData:
                // 28 passes 1, 29 passes 2, 30 passes 3 and 31 passes 4. talkid 0 and 2 behave the
                // same in all four.
                if (kaifuController != null)
                {
                    switch ((int)tArgs["talkid"])
                    {
                        case 0:
                            kaifuController.SetUpLevelTime((string)tArgs["msg"]);
                            break;
                        case 1:
                            kaifuController.SetUpLevelData((string)tArgs["msg"], 1);
                            break;
                        case 2:
                            kaifuController.GuildLingqu((string)tArgs["msg"]);
                            break;
                    }
                }
                break;
            case 29:
                if (kaifuController != null)
                {
                    switch ((int)tArgs["talkid"])
                    {
                        case 0:
                            kaifuController.SetUpLevelTime((string)tArgs["msg"]);
                            break;
                        case 1:
                            kaifuController.SetUpLevelData((string)tArgs["msg"], 2);
                            break;
                        case 2:
                            kaifuController.GuildLingqu((string)tArgs["msg"]);
                            break;
                    }
                }
                break;
            case 30:
                if (kaifuController != null)
                {
                    switch ((int)tArgs["talkid"])
                    {
                        case 0:
                            kaifuController.SetUpLevelTime((string)tArgs["msg"]);
                            break;
                        case 1:
                            kaifuController.SetUpLevelData((string)tArgs["msg"], 3);
                            break;
                        case 2:
                            kaifuController.GuildLingqu((string)tArgs["msg"]);
                            break;
                    }
                }
                break;
            case 31:
                if (kaifuController != null)
                {
                    switch ((int)tArgs["talkid"])
                    {
                        case 0:
                            kaifuController.SetUpLevelTime((string)tArgs["msg"]);
                            break;
                        case 1:
                            kaifuController.SetUpLevelData((string)tArgs["msg"], 4);
                            break;
                        case 2:
                            kaifuController.GuildLingqu((string)tArgs["msg"]);
                            break;
                    }
                }
                break;
            case 32:
                // Both the panel and its ShenQiShenJia component must exist.
                if (shenqiPanel != null)
                {
                    ShenQiShenJia shenqi = shenqiPanel.GetComponent<ShenQiShenJia>();
                    if (shenqi != null)
                    {
                        // talkid 99, 100 and 0 have fixed targets. Every other talkid, including
                        // negative ones, falls to RightInit.
                        switch ((int)tArgs["talkid"])
                        {
                            case 99:
                                shenqi.LoadAllTex((string)tArgs["msg"]);
                                break;
                            case 100:
                                shenqi.Topinit((string)tArgs["msg"]);
                                break;
                            case 0:
                                shenqi.LeftInit((string)tArgs["msg"]);
                                break;
                            default:
                                shenqi.RightInit((string)tArgs["msg"]);
                                break;
                        }

                    }
                }
                break;
            case 33:
                // Windows 33, 36 and 38 each act only on talkid 0 and pass the text to one method.
                // For other talkids the component is looked up and then nothing else happens.
                if (jijinPanel != null)
                {
                    JiJin mJijin = jijinPanel.GetComponent<JiJin>();
                    switch ((int)tArgs["talkid"])
                    {
                        case 0:
                            mJijin.SetDate((string)tArgs["msg"]);
                            break;
                    }
                }

                break;
            case 34:
                // talkid 0 initializes the ShouChong component and talkid 1 updates its state.
                // Other talkids are ignored.
                if (shouchongPanel != null)
                {
                    ShouChong mShouchong = shouchongPanel.GetComponent<ShouChong>();
                    switch ((int)tArgs["talkid"])
                    {
                        case 0:
                            mShouchong.Init((string)tArgs["msg"]);
                            break;
                        case 1:
                            mShouchong.SetState((string)tArgs["msg"]);
                            break;
                    }
                }
                break;
            case 35:
                // Only talkid 0 is acted on. When kaifuController is null, the condition stops
                // before talkid is read.
                if (kaifuController != null && (int)tArgs["talkid"] == 0)
                {
                    kaifuController.SetQfylData((string)tArgs["msg"]);
                }
                break;
            case 36:
                if (chaozhiPanel != null)
                {
                    ChaoZhiHaoLi mChaozhi = chaozhiPanel.GetComponent<ChaoZhiHaoLi>();
                    switch ((int)tArgs["talkid"])
                    {
                        case 0:
                            mChaozhi.Init((string)tArgs["msg"]);
                            break;
                    }
                }

                break;
            case 37:
            // Windows 37 and 58 share the SevenDayCz component on CzJlPanel. In talkid 0, Gift
            // also receives the windowid (37 or 58), which is the only point where the two windows
            // differ.
            case 58:
                if (CzJlPanel != null)
                {
                    SevenDayCz mczjl = CzJlPanel.GetComponent<SevenDayCz>();
                    switch ((int)tArgs["talkid"])
                    {
                        case 0:
                            mczjl.Gift((string)tArgs["msg"], (int)tArgs["windowid"]);
                            break;
                        case 1:
                            mczjl.SetBT((string)tArgs["msg"]);
                            break;
                    }
                }
                break;
            case 38:
                if (BMPPanel != null)
                {
                    ChongZhi mChongZhi = BMPPanel.GetComponent<ChongZhi>();
                    switch ((int)tArgs["talkid"])
                    {
                        case 0:
                            mChongZhi.Init((string)tArgs["msg"]);
                            break;
                    }
                }

                break;
            case 39:
                break;
            case 40:
                if (rechargeActivity != null)
                {
                    // talkid 101 to 105 select fixed actions. Any other talkid is passed into Init
                    // together with the text.
                    if ((int)tArgs["talkid"] == 101)
                    {
                        rechargeActivity.SetLQSuccessButton((string)tArgs["msg"]);
                    }
                    else if ((int)tArgs["talkid"] == 102)
                    {
                        rechargeActivity.BackLQSuccessButton((string)tArgs["msg"]);
                    }
                    else if ((int)tArgs["talkid"] == 103)
                    {
                        rechargeActivity.BackBSc((string)tArgs["msg"]);
                    }
                    else if ((int)tArgs["talkid"] == 104)
                    {
                        rechargeActivity.BackReshButton((string)tArgs["msg"]);
                    }
                    else if ((int)tArgs["talkid"] == 105)
                    {
                        rechargeActivity.BackBottom((string)tArgs["msg"]);
                    }
                    else
                    {
                        rechargeActivity.Init((int)tArgs["talkid"], (string)tArgs["msg"]);
                    }
                }
                else
                {
                    // With no recharge activity open, any talkid opens it rather than updating it.
                    // The whole tArgs dictionary goes to loadRECHARGEACTIVITY, so the callback
                    // receives the talkid that triggered the load.
                    PanelOut(true);
                    _BGController.center_x = 0;
                    _BGController.center_y = -7;
                    _BGController.width = 1113;
                    _BGController.height = 680;
                    _BGController.innerToTop = 133;
                    _BGController.innerBGLeftX = -535;
                    _BGController.innerBGTopY = 190;
                    _BGController.innerBGWidth = 1073;
                    _BGController.innerBGHeight = 608;
                    _BGController.SetInnerBG(70);
                    _BGController.ShowBG(false, false, false, 0);
                    _BGController.ChangeInnerBG("1-8-BG_0");
                    JiaZai.SetActive(true);
                    SecPanel = true;
                    loadAssetBundle("rechargeactivity", new AssetInfo.loadAssetBundleComplete(loadRECHARGEACTIVITY), tArgs);
                }
                break;
            case 41:
                switch ((int)tArgs["talkid"])
                {
                    case 1:
                        // talkid 1 opens the offline panel only when it is not already open. A
                        // repeat talkid 1 while it is open does nothing.
                        if (offLinePanel == null)
                        {
                            PanelOut(true);
                            _BGController.center_x = 0;
                            _BGController.center_y = -10;
                            _BGController.width = 840;
                            _BGController.height = 660;
                            _BGController.innerToTop = OFFLINE;
                            _BGController.innerBGLeftX = -388;
                            _BGController.innerBGTopY = 228;
                            _BGController.innerBGWidth = 777;
                            _BGController.innerBGHeight = 552;
                            _BGController.SetInnerBG(12);
                            _BGController.ShowBG(false, false, false, 0);
                            _BGController.ChangeInnerBG("1-8-BG_0");
                            JiaZai.SetActive(true);
                            SecPanel = true;
                            loadAssetBundle("offlinepanel", new AssetInfo.loadAssetBundleComplete(loadOFFLINE), tArgs);
                        }
                        break;
                    case 2:
                        // Only the first non-empty '?' piece is checked, so "msg" needs at least
                        // one such piece for the index. A value of "1" resets
                        // LittleMap.OffDeadTime to 0 and sends UIMSG_600, which makes the next
                        // talkid 3 message compute the time afresh.
                        string[] mOffMsg = ((string)tArgs["msg"]).Split(new char[] { '?' }, StringSplitOptions.RemoveEmptyEntries);
                        if (mOffMsg[0] == "1")
                        {
                            LittleMap.OffDeadTime = 0;
                            Msgparam m600 = new Msgparam();
                            m600.msgType = UiMsgType.UIMSG_600;
                            uiToui(m600);
                        }
                        break;
                    case 3:
                        // Parsing keeps the text before the first '?', then the part before the
                        // first ';', then splits it on '#'. For example, "1#600;..." gives
                        // mTempAutoPK 1 and mTempOffDeadTime 600. That part must contain two
                        // non-empty '#' pieces for the second index. If TryParse fails it leaves
                        // 0.
                        string[] tempOffDeadTime = ((string)tArgs["msg"]).Split(new char[] { '?' }, StringSplitOptions.RemoveEmptyEntries);
                        int mTempAutoPK = 0;
                        int mTempOffDeadTime = 0;
                        tempOffDeadTime = tempOffDeadTime[0].Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                        string[] tempOffDeadTime1 = tempOffDeadTime[0].Split(new char[] { '#' }, StringSplitOptions.RemoveEmptyEntries);
                        int.TryParse(tempOffDeadTime1[0], out mTempAutoPK);
                        int.TryParse(tempOffDeadTime1[1], out mTempOffDeadTime);
                        // Example: with OffDeadTime at 0 and mLoadtime at 100, a value of 600
                        // becomes 500. That result is stored and SetActivityParam runs. Once
                        // OffDeadTime is non-zero, later messages keep the stored value, and
                        // neither the store nor the SetActivityParam call happens again until
                        // something resets it to 0.
                        if (LittleMap.OffDeadTime == 0)
                        {
                            mTempOffDeadTime = mTempOffDeadTime - Global.mInterClient.mMainCharacter.mLoadtime;
                        }
                        else
                        {
                            mTempOffDeadTime = LittleMap.OffDeadTime;
                        }

                        if (LittleMap.OffDeadTime == 0)
                        {
                            LittleMap.OffDeadTime = mTempOffDeadTime;
                            littleMap.SetActivityParam();
                        }
                        break;
                }
                // This runs after every talkid except 1, including talkids with no case above. The
                // "init" icon talk for "marketer" is sent only while mGetSiHuo is neither 2 nor 3.
                // Setting it to 2 here blocks a repeat, as does the -1 handling in window 46.
                if ((int)tArgs["talkid"] != 1)
                {
                    if (littleMap.mGetSiHuo != 2 && littleMap.mGetSiHuo != 3)
                    {
                        littleMap.mGetSiHuo = 2;
                        Global.mInterClient.IconTalk("marketer", string.Empty, "init");
                    }
                }
                break;
            case 42:
                if (smelterPanel != null)
                {
                    Smelter mysSmelter = smelterPanel.GetComponent<Smelter>();
                }
                break;
            case 43:
                if (mSignIn != null)
                {
                    switch ((int)tArgs["talkid"])
                    {
                        case 0:
                            mSignIn.SetData((string)tArgs["msg"]);
                            break;
                        case 1:
                            mSignIn.ButtonState((string)tArgs["msg"]);
                            break;
                    }
                }
                break;
            case 44:
                if (JYPanel != null)
                {
                    JYGift mgift = JYPanel.GetComponent<JYGift>();
                    switch ((int)tArgs["talkid"])
                    {
                        case 0:
                            mgift.SetDate((string)tArgs["msg"]);
                            break;
                        case 1:
                            mgift.ButtonDate((string)tArgs["msg"]);
                            break;
                    }
                }
                break;
            case 45:
                // Opening requires talkid 0; while MountPanel is null, any other talkid is
                // dropped. Only the "msg" text is handed to loadMount, whereas windows 40 and 41
                // pass the whole dictionary.
                if (MountPanel == null && (int)tArgs["talkid"] == 0)
                {
                    if (MountPanel == null)
                    {
                        PanelOut(true);
                        _BGController.center_x = 0;
                        _BGController.center_y = -5;
                        _BGController.width = 1136;
                        _BGController.height = 700;
                        _BGController.innerToTop = TRANSACTION;
                        _BGController.innerBGLeftX = -543;
                        _BGController.innerBGTopY = 281;
                        _BGController.innerBGWidth = 1086;
                        _BGController.innerBGHeight = 628;
                        _BGController.ShowBG(false, false, false, 0);
                        _BGController.ChangeInnerBG("1-8-BG_0");
                        JiaZai.SetActive(true);
                        SecPanel = true;
                        loadAssetBundle("mountpanel", new AssetInfo.loadAssetBundleComplete(loadMount), tArgs["msg"]);
                    }

                }
                else if (MountPanel != null)
                {
                    // Updates go through the mount field, not a lookup on MountPanel, so mount
                    // must be valid whenever MountPanel is set. talkid 3 and 4 do not use msg.
                    // talkid 10 to 12 are accepted and ignored.
                    switch ((int)tArgs["talkid"])
                    {
                        case 1:
                            mount.MountSetectButton((string)tArgs["msg"]);
                            break;
                        case 2:
                            mount.Crit((string)tArgs["msg"]);
                            break;
                        case 3:
                            mount.MountExpChange();
                            break;
                        case 4:
                            mount.MountLevelUp();
                            break;
                        case 10:
                            break;
                        case 11:
                            break;
                        case 12:
                            break;
                    }
                }
                break;
            case 46:
                if (SIHUOPanel != null)
                {
                    // talkid 0 refreshes the SiHuo panel if it is open. talkid 1 and 2 below act
                    // on littleMap whether or not that panel exists.
                    SiHuo mSiHuo = SIHUOPanel.GetComponent<SiHuo>();
                    switch ((int)tArgs["talkid"])
                    {
                        case 0:
                            mSiHuo.SetDate((string)tArgs["msg"]);
                            break;
                    }
                }

                // talkid 2 reads an id from the first non-empty '?' piece. A positive id goes to
                // SetSiHuoButton and -1 triggers the retry logic. A value of 0, another negative
                // value or unparsable text does nothing.
                if ((int)tArgs["talkid"] == 2)
                {
                    int siHuoID = 0;
                    string siHuoInfo = (string)tArgs["msg"];
                    siHuoInfo = siHuoInfo.Split(new char[] { '?' }, StringSplitOptions.RemoveEmptyEntries)[0];
                    int.TryParse(siHuoInfo, out siHuoID);
                    if (siHuoID > 0)
                    {
                        littleMap.SetSiHuoButton(siHuoID);
                    }
                    else if (siHuoID == -1)
                    {
                        // Retries are capped by mGetSiHuoNum, which rises on every -1 reply. At
                        // counts 0 and 1, mGetSiHuo becomes 3 and the coroutine named "GetSiHuo"
                        // is started on this MonoBehaviour. From count 2 on, mGetSiHuo becomes 2
                        // instead. So the third -1 reply is the first one that starts no
                        // coroutine.
                        if (littleMap.mGetSiHuoNum < 2)
                        {
                            littleMap.mGetSiHuo = 3;
                            StartCoroutine("GetSiHuo");
                        }
                        else
                        {
                            littleMap.mGetSiHuo = 2;
                        }

                        littleMap.mGetSiHuoNum++;
                    }
                }
                else if ((int)tArgs["talkid"] == 1)
                {
                    // talkid 1 resets the button with id 0. It closes the panel only when SIHUO is
                    // the current UIPanelState and SIHUOPanel still exists.
                    littleMap.SetSiHuoButton(0);

                    if (UIPanelState == SIHUO && SIHUOPanel != null)
                    {
                        PanelOut(true);
                    }
                }

                break;
            case 47:
                // Window 47 uses the same SevenDayCz component on CzJlPanel as windows 37 and 58.
                // Here it receives the data and claim results.
                if (CzJlPanel != null)
                {
                    switch ((int)tArgs["talkid"])
                    {
                        case 0:
                            SevenDayCz mSDC = CzJlPanel.GetComponent<SevenDayCz>();
                            mSDC.SetData((string)tArgs["msg"]);
                            break;
                        case 1:
                            SevenDayCz mSDC1 = CzJlPanel.GetComponent<SevenDayCz>();
                            mSDC1.SuccessLq((string)tArgs["msg"]);
                            break;
                    }
                }
                break;
            case 48:
                switch ((int)tArgs["talkid"])
                {
                    case 0:
                        // Windows 48 to 51 reach sub-panels through the Smelter component. Both
                        // the Smelter panel and the named sub-panel object must exist, otherwise
                        // the message is dropped.
                        if (smelterPanel != null)
                        {
                            Smelter mysSmelter = smelterPanel.GetComponent<Smelter>();
                            if (mysSmelter.DJHCPanel != null)
                            {
                                HeCheng mhc = mysSmelter.DJHCPanel.GetComponent<HeCheng>();
                                mhc.AllLuckInit((string)tArgs["msg"]);
                            }
                        }
                        break;
                    case 1:
                        if (smelterPanel != null)
                        {
                            Smelter mysSmelter = smelterPanel.GetComponent<Smelter>();
                            if (mysSmelter.DJHCPanel != null)
                            {
                                HeCheng mhc = mysSmelter.DJHCPanel.GetComponent<HeCheng>();
                                mhc.HeChengResult((string)tArgs["msg"]);
                            }
                        }
                        break;
                    default:
                        break;
                }
                break;

            case 49:
                switch ((int)tArgs["talkid"])
                {
                    case 1:
                        // Window 49 reaches the XiangQian component through the Smelter's
                        // BSXQPanel. talkid 1 reports an inlay result and talkid 2 a dig-out
                        // result.
                        if (smelterPanel != null)
                        {
                            Smelter mysSmelter = smelterPanel.GetComponent<Smelter>();
                            if (mysSmelter.BSXQPanel != null)
                            {
                                XiangQian mXiangQian = mysSmelter.BSXQPanel.GetComponent<XiangQian>();
                                mXiangQian.InlaySuccess((string)tArgs["msg"]);
                            }
                        }
                        break;
                    case 2:
                        if (smelterPanel != null)
                        {
                            Smelter mysSmelter = smelterPanel.GetComponent<Smelter>();
                            if (mysSmelter.BSXQPanel != null)
                            {
                                XiangQian mXiangQian = mysSmelter.BSXQPanel.GetComponent<XiangQian>();
                                mXiangQian.DigoutSuccess((string)tArgs["msg"]);
                            }
                        }
                        break;
                    default:
                        break;
                }
                break;

            case 50:
                switch ((int)tArgs["talkid"])
                {
                    case 0:
                        // Window 50 reaches the QiangHua component through the Smelter's
                        // ZBQHPanel. talkid 0, 1 and 10 act only while that sub-panel is open.
                        if (smelterPanel != null)
                        {
                            Smelter mysSmelter = smelterPanel.GetComponent<Smelter>();
                            if (mysSmelter.ZBQHPanel != null)
                            {
                                QiangHua m = mysSmelter.ZBQHPanel.GetComponent<QiangHua>();
                                m.GetNextLevelData((string)tArgs["msg"]);
                            }
                        }
                        break;
                    case 1:
                        if (smelterPanel != null)
                        {
                            Smelter mysSmelter = smelterPanel.GetComponent<Smelter>();
                            if (mysSmelter.ZBQHPanel != null)
                            {
                                QiangHua m = mysSmelter.ZBQHPanel.GetComponent<QiangHua>();
                                m.QHResult((string)tArgs["msg"]);
                            }
                        }
                        break;
                    case 10:
                        if (smelterPanel != null)
                        {
                            Smelter mysSmelter = smelterPanel.GetComponent<Smelter>();
                            if (mysSmelter.ZBQHPanel != null)
                            {
                                QiangHua m = mysSmelter.ZBQHPanel.GetComponent<QiangHua>();
                                m.GetCurEquipData((string)tArgs["msg"]);
                            }
                        }
                        break;
                    case 200:
                        // talkid 200 does not need ZBQHPanel to exist. The level text is stored on
                        // the Smelter, then OpenQiangHua is called.
                        if (smelterPanel != null)
                        {
                            Smelter mysSmelter = smelterPanel.GetComponent<Smelter>();
                            mysSmelter.QiangHuaLevel = (string)tArgs["msg"];
                            mysSmelter.OpenQiangHua();
                        }
                        break;
                }
                break;

            case 51:
                switch ((int)tArgs["talkid"])
                {
                    case 0:
                        // This follows the same order as talkid 200 of window 50: BoLiDate is
                        // stored, then OpenBoLi is called. talkid 1 needs ZBBLPanel to be open
                        // already, and talkid 100 needs ZBXLPanel.
                        if (smelterPanel != null)
                        {
                            Smelter mysSmelter = smelterPanel.GetComponent<Smelter>();
                            mysSmelter.BoLiDate = (string)tArgs["msg"];
                            mysSmelter.OpenBoLi();
                        }
                        break;
                    case 1:
                        if (smelterPanel != null)
                        {
                            Smelter mysSmelter = smelterPanel.GetComponent<Smelter>();
                            if (mysSmelter.ZBBLPanel != null)
                            {
                                BoLi m = mysSmelter.ZBBLPanel.GetComponent<BoLi>();
                                m.BoLiResult((string)tArgs["msg"]);
                            }
                        }
                        break;

                    case 100:
                        if (smelterPanel != null)
                        {
                            Smelter mysSmelter = smelterPanel.GetComponent<Smelter>();
                            if (mysSmelter.ZBXLPanel != null)
                            {
                                XiLian m = mysSmelter.ZBXLPanel.GetComponent<XiLian>();
                                m.RecData((string)tArgs["msg"]);
                            }
                        }
                        break;
                }
                break;
            case 52:
                // Window 52 only raises this fixed alert and reads no other argument.
                Global.Alert("客户端已去掉八卦！");
                break;
            case 53:
                if (impHegemonyPanel != null)
                {
                    ImperialHegemony mImpHegemony = impHegemonyPanel.GetComponent<ImperialHegemony>();
                    switch ((int)tArgs["talkid"])
                    {
                        case 0:
                            mImpHegemony.UpdateMainUI((string)tArgs["msg"]);
                            break;
                    }
                }

                break;
            case 54:
                // Both components are looked up first and stay null while their panels are closed.
                // Each talkid checks only the component it needs. talkid 3 and 4 use neither and
                // instead require mBonusDepot to be in TreasureHuntDeport mode.
                TreasureDig mtd = null;
                TreasureItem mti = null;
                if (bonusPanel != null)
                {
                    mtd = bonusPanel.GetComponent<TreasureDig>();
                }

                if (BonusItemPanel != null)
                {
                    mti = BonusItemPanel.GetComponent<TreasureItem>();
                }

                switch ((int)tArgs["talkid"])
                {
                    case 0:
                        if (mtd != null)
                        {
                            mtd.GetData((string)tArgs["msg"]);
                        }
                        break;
                    case 1:
                        if (mtd != null)
                        {
                            mtd.GetOneData((string)tArgs["msg"]);
                        }
                        break;
                    case 2:
                        if (mtd != null)
                        {
                            mtd.GetTenData((string)tArgs["msg"]);
                        }
                        break;
                    case 3:
                        if (mBonusDepot != null && mBonusDepot.mMode == Equip.EquipMode.TreasureHuntDeport)
                        {
                            mBonusDepot.InitWindows((string)tArgs["msg"]);
                        }
                        break;
                    case 4:
                        if (mBonusDepot != null && mBonusDepot.mMode == Equip.EquipMode.TreasureHuntDeport)
                        {
                            // Refreshes item ids 2000 to 2099, which is 100 ChangeItem calls;
                            // "msg" is not read.
                            for (int im = 2000; im < 2100; im++)
                            {
                                mBonusDepot.ChangeItem(im);
                            }
                        }
                        break;
                    case 10:
                        if (mti != null)
                        {
                            mti.GetVersion((string)tArgs["msg"]);
                        }
                        break;
                    case 11:
                        if (mti != null)
                        {
                            mti.GetNetData((string)tArgs["msg"]);
                        }
                        break;
                }

                break;
            case 55:
                // A boss id (talkid other than 0) the server names for the first time starts as "0".
                if ((int)tArgs["talkid"] != 0 && !BossState.ContainsKey(((int)tArgs["talkid"]).ToString()))
                {
                    BossState.Add(((int)tArgs["talkid"]).ToString(), "0");
                }
                // The state changes only for the key matching this talkid, and only when msg
                // contains '?'. The state is the text before the first '?'. RCHDCount moves by one
                // only on a real change: "0" to "1" adds one and "1" to "0" subtracts one.
                // Example: talkid 7 arriving first with "1?x" is added as "0", flips to "1", and
                // RCHDCount rises by one. A repeated "1?x" changes nothing. A later "0?x" brings
                // the count back down.
                foreach (string tempStr55 in BossState.Keys)
                {
                    if (((int)tArgs["talkid"]).ToString() == tempStr55 && ((string)tArgs["msg"]).Contains("?"))
                    {
                        string stateStr55 = ((string)tArgs["msg"]).Split(new char[] { '?' })[0];
                        switch (stateStr55)
                        {
                            case "0":
                                if (BossState[tempStr55] == "1")
                                {
                                    RCHDCount--;
                                    SetRCHDEffect();
                                }

                                // A "0" state always records false in CheckBossState, adding the
                                // key if needed, whether or not the boss was previously at "1".
                                if (CheckBossState.ContainsKey(tempStr55))
                                {
                                    CheckBossState[tempStr55] = false;
                                }
                                else
                                {
                                    CheckBossState.Add(tempStr55, false);
                                }

                                BossState[tempStr55] = "0";
                                break;
                            case "1":
                                if (BossState[tempStr55] == "0")
                                {
                                    BossState[tempStr55] = "1";
                                    RCHDCount++;
                                    SetRCHDEffect();
                                }
                                break;
                            default:
                                break;
                        }

                        // The loop ends at the matching key. This also stops the enumeration over
                        // BossState.Keys right after the dictionary was written to, so the
                        // enumerator never takes another step after that write.
                        break;
                    }
                }
                // The boss panel is updated even when the state update above was skipped.
                if (BOSSPanel != null)
                {
                    TesewanfaPanel btc = BOSSPanel.GetComponent<TesewanfaPanel>();
                    // talkid 0 passes the whole text to LoadBossUpdateTime. Any other talkid
                    // passes only the part before the first ':', so "12:30" gives "12".
                    switch ((int)tArgs["talkid"])
                    {
                        case 0:
                            btc.LoadBossUpdateTime((string)tArgs["msg"]);
                            break;

                        default:
                            string timeStr = (string)tArgs["msg"];
                            string[] sArray = timeStr.Split(new char[] { ':' });
                            btc.SetBossUpdateTime(sArray[0], (int)tArgs["talkid"]);
                            break;
                    }
                }

                break;
            case 56:
                // Unlike window 22, these Fuli online actions do not check the component's State.
                if (fuliPanel != null)
                {
                    Fuli m = fuliPanel.GetComponent<Fuli>();
                    switch ((int)tArgs["talkid"])
                    {
                        case 0:
                            m.OnLineData((string)tArgs["msg"]);
                            break;
                        case 1:
                            m.SetOnLineButton((string)tArgs["msg"]);
                            break;

                    }
                }
                break;

            case 57:
                // Window 57 has the same shape as window 25 but uses the mount rank setters, with
                // index 0.
                if (kaifuController != null)
                {
                    switch ((int)tArgs["talkid"])
                    {
                        case 0:
                            kaifuController.SetMountRankTitle((string)tArgs["msg"], 0);
                            break;
                        case 1:
                            kaifuController.SetMountRankPlayer((string)tArgs["msg"], 0);
                            break;
                        case 2:
                            kaifuController.LingquSuccess();
                            break;
                    }
                }
                break;

            case 59:
                // talkid 0 updates littleMap's texture whether or not the ChouJiang panel exists;
                // other talkids need the panel. Every branch uses only the first non-empty '?'
                // piece, so "msg" must contain one.
                if ((int)tArgs["talkid"] == 0)
                {
                    string msgtemp0 = ((string)tArgs["msg"]).Split(new char[] { '?' }, StringSplitOptions.RemoveEmptyEntries)[0];
                    littleMap.SetChouJiangTexture(msgtemp0);
                }
                else if (ChouJiangPanel != null)
                {
                    ChouJiangPanel chjcomp = ChouJiangPanel.GetComponent<ChouJiangPanel>();
                    string msgtemp = ((string)tArgs["msg"]).Split(new char[] { '?' }, StringSplitOptions.RemoveEmptyEntries)[0];
                    switch ((int)tArgs["talkid"])
                    {
                        case 1:
                            chjcomp.HandleTalkid_1(msgtemp);
                            break;
                        case 2:
                            chjcomp.SetCountText(msgtemp);
                            break;
                        case 3:
                            //帮助提示
                            chjcomp.ShowHelp(msgtemp);
                            break;
                        case 10:
                            //结果返回协议
                            chjcomp.ShowJieGuo(msgtemp);
                            break;
                    }
                }
                break;
            case 60:
                // talkid 0 passes the data to GetTeHuiDate and talkid 1 passes the claim result.
                // Other talkids, and any message while thlbPanel is null, are dropped.
                if (thlbPanel != null)
                {
                    TeHui thcomp = thlbPanel.GetComponent<TeHui>();
                    switch ((int)tArgs["talkid"])
                    {
                        case 0:
                            thcomp.GetTeHuiDate((string)tArgs["msg"]);
                            break;
                        case 1:
                            thcomp.LingQuResult((string)tArgs["msg"]);
                            break;
                    }
                }
                break;
            case 168:
                if ((int) tArgs["talkid"] == 0)
                {
                    // Each talkid 0 message creates a fresh instance from the SelectItemPanel
                    // prefab and replaces the reference held in SelectItemPanelObj.
                    SelectItemPanelObj = Instantiate(SelectItemPanel.gameObject);
                    // Assigning transform.parent keeps the world transform. Local position and
                    // scale are therefore reset afterwards, so the panel sits at the origin of
                    // Windows at unit scale.
                    SelectItemPanelObj.transform.parent = Windows.transform;
                    SelectItemPanelObj.transform.localPosition = Vector3.zero;
                    SelectItemPanelObj.transform.localScale=Vector3.one;
                    SelectItemPanelObj.GetComponent<SelectItemPanel>().init((string)tArgs["msg"]);
                }
                break;
            case 61:
                // the "I want to be stronger" list: on its panel, opened if closed
                mIWantBeStrongList = (string)tArgs["msg"];
                if (iWantBeStrongPanel != null)
                {
                    iWantBeStrongPanel.GetComponent<IWantBeStrong>().SetData(mIWantBeStrongList);
                }
                else
                {
                    // The open request carries no param. The list text has already been kept in
                    // mIWantBeStrongList before this branch runs.
                    Msgparam m61 = new Msgparam();
                    m61.msgType = UiMsgType.UIMSG_OPEN_IWANTBESTRONG;
                    uiToui(m61);
                }
                break;
            case 63:
                if (smelterPanel != null)
                {
                    // The FuMo component is reached through the Smelter's FUMOPanel. talkid 6 is
                    // accepted and ignored, and talkids with no case are dropped.
                    GameObject FUMOPanelObj = smelterPanel.GetComponent<Smelter>().FUMOPanel;
                    if (FUMOPanelObj != null)
                    {
                        ZBFuMo zbfumocomp = FUMOPanelObj.GetComponent<ZBFuMo>();
                        switch ((int)tArgs["talkid"])
                        {
                            case 0:
                                zbfumocomp.SetGlodData((string)tArgs["msg"]);
                                break;
                            case 3:
                                zbfumocomp.RightFuMo((string)tArgs["msg"]);
                                break;
                            case 5:
                                zbfumocomp.MoveData((string)tArgs["msg"]);
                                break;
                            case 6:
                                break;
                            case 7:
                                zbfumocomp.SetMoveData((string)tArgs["msg"]);
                                break;
                            case 100:
                                zbfumocomp.SetTexture((string)tArgs["msg"]);
                                break;
                        }
                    }
                }
                break;

            case 64:
                // Only talkid 1 is used, and only its first non-empty '?' piece. It goes straight
                // to the altar label when ShowaltarPanel is shown; otherwise it is kept in
                // CacheJiFenNum.
                if ((int) tArgs["talkid"] == 1)
                {
                    if (ShowaltarPanel != null)
                    {
                        ShowaltarPanel.GetComponent<Altar>().JiFenNumLabel.text = ((string) tArgs["msg"]).Split(new char[] {'?'}, StringSplitOptions.RemoveEmptyEntries)[0];
                    }
                    else
                    {
                        CacheJiFenNum = ((string) tArgs["msg"]).Split(new char[] {'?'}, StringSplitOptions.RemoveEmptyEntries)[0];
                    }
                    
                }
                break;
            case 70:
                FuFeiChouJiangPanel fufeicjcomp = null;
                // Most talkids need the component. talkid 5 does not: it updates littleMap only
                // while littleMap's GameObject is active. talkid 6 closes the current panel
                // through PanelOut(true) when this panel is open.
                if (FuFeiChouJiangPanel != null)
                {
                    fufeicjcomp = FuFeiChouJiangPanel.GetComponent<FuFeiChouJiangPanel>();
                }
                switch ((int)tArgs["talkid"])
                {
                    case 0:
                        if(fufeicjcomp!=null)
                            fufeicjcomp.RefreshLeft((string)tArgs["msg"]);
                        break;
                    case 1:
                        if (fufeicjcomp != null)
                        {
                            fufeicjcomp.GetOneData((string)tArgs["msg"]);
                        }
                        break;
                    case 2:
                        if (fufeicjcomp != null)
                        {
                            fufeicjcomp.GetTenData((string)tArgs["msg"]);
                        }
                        break;
                    case 3:
                        //帮助提示
                        if (fufeicjcomp != null)
                        {
                            fufeicjcomp.ShowHelp((string)tArgs["msg"]);
                        }
                        break;
                    case 5:
                        string tempTexture = ((string)tArgs["msg"]).Split(new char[] { '?' }, StringSplitOptions.RemoveEmptyEntries)[0];
                        if (littleMap.gameObject.activeSelf)
                        {
                            littleMap.SetFufeiChouJiangTexture(tempTexture);
                           
                        }
                        break;
                    case 6:
                        if (fufeicjcomp != null)
                        {
                            PanelOut(true);
                        }

                        break;
                    case 10:
                        if (fufeicjcomp != null)
                        {
                            fufeicjcomp.RefreshRight((string)tArgs["msg"]);
                        }
                        break;
                    case 20:
                        if (fufeicjcomp != null)
                        {
                            fufeicjcomp.FindLingQuPre((string)tArgs["msg"]);
                        }
                        break;
                }
                break;
            case 111:
                // talkid 0 hides the JYL icon on the game panel controller and clears JYLPanel's
                // parameters. Other talkids do nothing.
                if ((int) tArgs["talkid"] == 0)
                {
                    _GamePanelController.mJYLIcon.SetActive(false);
                    JYLPanel.ClearParam();
                }

                break;
            case 112:
                switch ((int)tArgs["talkid"])
                {
                    case 2:
                        // talkid 2 instantiates DuihuanObj once, parents it under Windows and
                        // resets its local transform. Later talkid 2 messages reactivate the same
                        // instance and call Init again. talkid 3 calls Updata only if the object
                        // was created.
                        if (DuihuanObj == null)
                        {

                            DuihuanObj = Instantiate(DuiHuan);
                            DuihuanObj.transform.parent = Windows.transform;
                            DuihuanObj.transform.localPosition = Vector3.zero;
                            DuihuanObj.transform.localScale = Vector3.one;
                            AltarDuiHuan Dcomp = DuihuanObj.transform.GetComponent<AltarDuiHuan>();
                            Dcomp.Init((string)tArgs["msg"]);
                        }
                        else
                        {
                            DuihuanObj.SetActive(true);
                            AltarDuiHuan Dcomp = DuihuanObj.transform.GetComponent<AltarDuiHuan>();
                            Dcomp.Init((string)tArgs["msg"]);
                        }


                        break;
                    case 3:
                        if (DuihuanObj != null)
                        {
                            AltarDuiHuan Dcomp = DuihuanObj.transform.GetComponent<AltarDuiHuan>();
                            Dcomp.Updata((string)tArgs["msg"]);
                        }

                        break;

                }
                break;

            case 113:
                switch ((int)tArgs["talkid"])
                {
                    case 0:
                        // talkid 0 shows the panel if it is hidden, initializes it with the text
                        // and sets fubenNavigate.isInFuben. talkid 10 acts only on an active
                        // panel, calling OnClickSure before hiding it.
                        if (fbSuccessPanel != null)
                        {
                            string cachestr = (string)tArgs["msg"];
                            if (!fbSuccessPanel.gameObject.activeSelf)
                            {
                                fbSuccessPanel.gameObject.SetActive(true);
                            }

                            fbSuccessPanel.init(cachestr);

                            HookController.fubenNavigate.isInFuben = true;
                        }
                        break;
                    case 10:
                        if (fbSuccessPanel != null)
                        {
                            if (fbSuccessPanel.gameObject.activeSelf)
                            {
                                fbSuccessPanel.OnClickSure();
                                fbSuccessPanel.gameObject.SetActive(false);
                            }

                        }
                        break;

                }
                break;

            case 139:
                if (true)
                {
                    // The first '?' piece is parsed as a count. Only a positive value reaches
                    // SetXSHDTime; 0, a negative value or unparsable text is ignored.
                    string mTempCountinuousKill = (string)tArgs["msg"];
                    int mTempCountKill = 0;
                    int.TryParse(mTempCountinuousKill.Split(new char[] { '?' })[0], out mTempCountKill);
                    if (mTempCountKill > 0)
                    {
                        littleMap.SetXSHDTime(mTempCountKill);
                    }

                }
                break;
            case 2000:
                
                // Each "||" becomes "@" before splitting, so "A||B" gives WhoKillMe "A" and
                // DeadGiveEquip "B". The text needs at least one separator for the second index,
                // and talkid is not read here.
                string str = (string)tArgs["msg"];
                str = str.Replace("||","@");
                WhoKillMe = str.Split('@')[0];
                DeadGiveEquip = str.Split('@')[1];
                break;
            default:

                break;
        }
    }
}
