/*
 * Drives the game's panels (medal, smelter tabs, recharge activity, item choice, dungeon reward,
 * item-change tip, item tip and rebirth window) by calling the handlers that the server's replies
 * reach, then checks both the widgets they fill and the requests they send back. The constructor
 * starts one game per test, so Me and Log belong to that session. The tests open panels through
 * their bundles or prefabs and press buttons with Click. They poll RunUntil and assert its result
 * wherever a panel finishes its work on a later frame. Def is called late on purpose, to show
 * panels that first ask for an unknown definition and then refresh.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using InterMsg;
using InterPacket;
using InterSource;
using UnityEngine;
using Xunit;

/// <summary>The item, reward and forge panels, opened the way the game opens them and fed the text their server
/// windows send; the requests are read off the server stand-in.</summary>
public class PanelsTests : Fixture
{
    /// <summary>
    /// The main character of the game started in the constructor; the tests place items in its bag
    /// and change its rebirth level.
    /// </summary>
    readonly InterCharacter Me;
    /// <summary>
    /// Collects the alerts that panels raise; tests read the last entry to check refusal messages.
    /// </summary>
    readonly UiLog Log;

    public PanelsTests()
    {
        // Must come first, because the two lines after it read Global objects that only exist once
        // the game has started.
        StartGame();
        Log = Global.mUIReceive.AddComponent<UiLog>();
        Me = Global.mInterClient.mMainCharacter;
    }

    /// <summary>A panel from its asset bundle, loaded by AF_Recieve and put under the UI root's Windows.</summary>
    T Open<T>(string bundle) where T : Component
    {
        // Set by the load callback on a later frame, so the method polls until it is non-null and
        // fails the test if the bundle never arrives.
        T panel = null;
        // The callback hands the loaded prefab to ShowTip and keeps the T component of whatever
        // ShowTip returns.
        Global.uiMsgReceive.loadAssetBundle(bundle, (prefab, p) => panel = Global.uiMsgReceive.ShowTip(prefab).GetComponent<T>(), null);
        Assert.True(RunUntil(() => panel != null));
        return panel;
    }

    /// <summary>
    /// Calls OnClick on every component of the object, which is how these tests press buttons
    /// without any input events.
    /// </summary>
    static void Click(Component c) { c.gameObject.SendMessage("OnClick"); }

    static void Click(GameObject go) { go.SendMessage("OnClick"); }

    [Fact]
    public void MedalListSelectionRequirementsAndLevelUp()
    {
        // The fourth argument of the second medal (200) is never shown: the power label later
        // reads 260, which is the value given to its best version 81002.
        Def(80001, "一级勋章", 2, 100, 1, 2, 50);
        Def(80002, "二级勋章", 3, 200, 3, 5, 80);
        Def(80003, "三级勋章", 3, 300, 5, 9, 120);
        Def(81002, "二级勋章·极品", 4, 260, 3, 5, 90, 7015);
        Def(16002, "正气令牌");
        // Position -16 holds the equipped first-level medal and position 3 one more in the bag, so
        // the list shows "2" for that level. The 25 tokens at position 5 are more than the 20
        // needed later, and are shown as "20/20".
        Me.mItems[-16] = new InterItem { mPosition = -16, mTypeID = 80001 };
        Me.mItems[3] = new InterItem { mPosition = 3, mTypeID = 80001, mZipNum = 1 };
        Me.mItems[5] = new InterItem { mPosition = 5, mTypeID = 16002, mZipNum = 25 };
        Medal medal = Open<Medal>("medalpanel");
        medal.mUiMsgReceive = Global.uiMsgReceive;
        // Opening the panel asks for the list and shows the loading indicator until
        // MedalDataHander hides it.
        Assert.True(Sent(InterMsgId.ID_CMD_ICON_TALK, "xunzhang", "", "100") && Global.uiMsgReceive.JiaZai.activeSelf);

        // The reply is an XML list followed by "?_||xunzhang"; jpgl 0.15 is shown as "15%" and
        // jpid names the best version whose power is displayed.
        string list = "<xzitem><i typeid=\"80001\" jpgl=\"0\" jpid=\"0\"/><i typeid=\"80002\" jpgl=\"0.15\" jpid=\"81002\"/><i typeid=\"80003\" jpgl=\"0\" jpid=\"0\"/></xzitem>?_||xunzhang";
        // false selects the level-up mode: the level after the equipped one becomes current and
        // the button reads "shengji".
        medal.MedalDataHander(list, false);
        Assert.False(Global.uiMsgReceive.JiaZai.activeSelf);
        Assert.Equal(new[] { "MedalItem_80001", "MedalItem_80002", "MedalItem_80003" }, medal.mMedalItemPanel.GetChildList().Select(t => t.name));
        // Only the first level has a count; levels the player holds none of show an empty label.
        Assert.Equal(new[] { "2", "", "" }, medal.mMedalItemPanel.GetChildList().Select(t => t.GetComponent<MedalItem>().mMedalNum.text));
        // the equipped first level is followed by the second, with its stats and best version
        Assert.Equal(new[] { "二级勋章", "80", "3 - 5", "260", "重铸此勋章时15%几率可获得极品属性:", "15%" },
            new[] { medal.mCurMedalName, medal.mHPNum, medal.mDCNum, medal.mMedalPower, medal.mMedalTips, medal.mMedalTips2 }.Select(l => l.text));
        Assert.Equal("shengji", medal.mMedalButtonTitle.spriteName);
        // After the list is shown, the panel asks for the requirements of the selected level; the
        // exact request text differs by mode and by the selected row.
        Assert.True(Sent(InterMsgId.ID_CMD_ICON_TALK, "xunzhang", "", "301"));

        medal.MedalLevelUpdataData("<xz cl_1=\"80001\" cl_1_num=\"2\" cl_2=\"16001\" cl_2_num=\"1\" cl_3=\"16002\" cl_3_num=\"20\"/>?_||xunzhang");
        // Each requirement is shown as held/needed: 2 medals of 2, none of the unknown 16001, and
        // the 25 tokens capped at 20.
        Assert.Equal(new[] { "2/2", "0/1", "20/20" }, new[] { medal.mNeedMedalNum, medal.mNeedWuHunNum, medal.mNeedZhengQiNum }.Select(l => l.text));
        // The enter tip is active for the medal requirement and inactive for the 16001
        // requirement.
        Assert.True(medal.mNeedMedalEnterTip.activeSelf && !medal.mNeedWuHunEnterTip.activeSelf);
        // 16001 has no definition yet, so the panel requests it; Def then supplies it and the name
        // fills in on a later frame.
        Assert.True(Sent(InterMsgId.ID_CMD_GET_ITEM_DESP, 16001, "", 0));
        Def(16001, "武魂", 4);
        Assert.True(RunUntil(() => medal.mNeedWuHunName.text == "武魂"));
        Assert.Equal(new[] { "一级勋章", "正气令牌" }, new[] { medal.mNeedMedalName.text, medal.mNeedZhengQiName.text });
        // The 4 passed to Def as the third argument appears as the Orange quality frame.
        Assert.Equal("Orange", medal.mNeedWuHun.mQuality.spriteName);

        medal.EnterMedalLevelUp();
        Assert.True(Sent(InterMsgId.ID_CMD_ICON_TALK, "xunzhang", "", "401"));
        // The reply carries the new level before the "?_||xunzhang" suffix; level 3 becomes
        // current and the effect plays.
        medal.LevelUpSucess("3?_||xunzhang");
        Assert.Equal("三级勋章", medal.mCurMedalName.text);
        Assert.True(medal.mMedalEffect.gameObject.activeSelf);
        // The effect hides itself after playing.
        Assert.True(RunUntil(() => !medal.mMedalEffect.gameObject.activeSelf));
        Assert.Equal("00012", medal.mMedalEffect.mMedalSprite.spriteName);

        Click(medal.BtnRecast);
        Assert.True(Sent(InterMsgId.ID_CMD_ICON_TALK, "xunzhang", "", "500"));
        // true switches to recast: the equipped first level becomes current, the button sprite
        // changes, and a different request is sent.
        medal.MedalDataHander(list, true);
        Assert.Equal("一级勋章", medal.mCurMedalName.text);
        Assert.Equal("chongzhu", medal.mMedalButtonTitle.spriteName);
        Assert.True(Sent(InterMsgId.ID_CMD_ICON_TALK, "xunzhang", "", "601"));
        // Selecting a row in the list makes its level current.
        Click(medal.mMedalItemPanel.GetChildList()[2]);
        Assert.Equal("三级勋章", medal.mCurMedalName.text);

        // a recast list that lacks the equipped level but holds the next selects its lowest level
        medal.MedalDataHander("<xzitem><i typeid=\"80002\" jpgl=\"0.15\" jpid=\"81002\"/><i typeid=\"80003\" jpgl=\"0\" jpid=\"0\"/></xzitem>?_||xunzhang", true);
        Assert.Equal("二级勋章", medal.mCurMedalName.text);
        Assert.True(Sent(InterMsgId.ID_CMD_ICON_TALK, "xunzhang", "", "602"));
    }

    [Fact]
    public void SmelterTabsOpenTheirBundlesAfterTheServerWhereItIsAsked()
    {
        // Created straight from its prefab rather than through Open, so nothing else has run yet.
        Smelter smelter = (UnityEngine.Object.Instantiate(Placeholder.Prefab("smelterpanel")) as GameObject).GetComponent<Smelter>();
        // Runs a short bounded span with a condition that never holds, so the panel's start-up
        // code gets its frames; the result is ignored.
        RunUntil(() => false, 2);
        // The strengthen tab starts highlighted.
        Assert.Equal("biapqian_a", smelter.ZBQHButtonBG.spriteName);

        // The strengthen tab asks the server first and shows the loading indicator; its panel only
        // exists after OpenQiangHua runs with the reply stored in QiangHuaLevel.
        smelter.ShowZBQHPanel();
        Assert.True(Sent(InterMsgId.ID_CMD_ICON_TALK, "UpgradeSystem", "", "up100"));
        Assert.True(Global.uiMsgReceive.JiaZai.activeSelf);
        Assert.Null(smelter.ZBQHPanel);
        smelter.QiangHuaLevel = "5#10#2000";
        smelter.OpenQiangHua();
        Assert.True(RunUntil(() => smelter.ZBQHPanel != null));
        Assert.Equal("zbqhpanel(Clone)", smelter.ZBQHPanel.name);
        Assert.Equal(new Vector3(0, -40, 0), smelter.ZBQHPanel.transform.localPosition);
        // The stored reply is passed through unchanged to the strengthen panel's label.
        Assert.Equal("5#10#2000", smelter.ZBQHPanel.GetComponent<QiangHua>().mLevelLabel.text);
        Assert.False(Global.uiMsgReceive.JiaZai.activeSelf);

        // The refine tab works the other way round: no request until its bundle has loaded, then
        // "pray100" is sent.
        smelter.ShowZBXLPanel();
        Assert.Equal(0, Count(InterMsgId.ID_CMD_ICON_TALK, "UpgradeSystem", "", "pray100"));
        Assert.True(RunUntil(() => smelter.ZBXLPanel != null) && Sent(InterMsgId.ID_CMD_ICON_TALK, "UpgradeSystem", "", "pray100"));
        Assert.True(Global.uiMsgReceive.JiaZai.activeSelf);
        // The refine reply hides the loading indicator.
        smelter.ZBXLPanel.GetComponent<XiLian>().RecData("攻击+3");
        Assert.False(Global.uiMsgReceive.JiaZai.activeSelf);
        // Switching tabs destroyed the strengthen panel and moved PanelState to refine.
        Assert.True(smelter.ZBQHPanel == null && smelter.PanelState == Smelter.XILIAN);
        Assert.Equal(new[] { "biapqian_b", "biapqian_a" }, new[] { smelter.ZBQHButtonBG.spriteName, smelter.ZBXLButtonBG.spriteName });

        // The fusion tab also loads first and then asks; switching to the gem tab destroys the
        // fusion panel.
        smelter.ShowDJHCPanel();
        Assert.True(RunUntil(() => smelter.DJHCPanel != null) && Sent(InterMsgId.ID_CMD_ICON_TALK, "FusionSystem", "", "100"));
        Assert.Equal("djhcpanel(Clone)", smelter.DJHCPanel.name);
        smelter.ShowBSXQPanel();
        Assert.True(RunUntil(() => smelter.BSXQPanel != null) && smelter.DJHCPanel == null);

        // The strip tab follows the strengthen pattern: request first, panel once BoLiDate is set
        // and OpenBoLi runs.
        smelter.ShowZBBLPanel();
        Assert.True(Sent(InterMsgId.ID_CMD_ICON_TALK, "UpgradeSystem", "", "100"));
        smelter.BoLiDate = "3#80";
        smelter.OpenBoLi();
        Assert.True(RunUntil(() => smelter.ZBBLPanel != null));
        Assert.Equal("3#80", smelter.ZBBLPanel.GetComponent<BoLi>().BoLiData);

        // Enchanting needs rebirth level 2; at 1 the tab only raises an alert and the strip tab
        // stays selected.
        Me.mRebornLevel = 1;
        smelter.ShowZBFMPanel();
        Assert.Equal("角色二转之后才可开启【装备附魔】！", Log.Alerts.Last());
        Assert.Equal(Smelter.BOLI, smelter.PanelState);
        Me.mRebornLevel = 2;
        smelter.ShowZBFMPanel();
        Assert.True(RunUntil(() => smelter.FUMOPanel != null));
        Assert.Equal(new Vector3(0, 40, 0), smelter.FUMOPanel.transform.localPosition);
        Assert.True(smelter.ZBBLPanel == null && smelter.ZBFMBtnBg.spriteName == "biapqian_a");
        // The enchant panel's SetTexture is run with the smelter registered as smelterPanel on the
        // UI receiver.
        Global.uiMsgReceive.smelterPanel = smelter.gameObject;
        UITexture equip = smelter.FUMOPanel.GetComponent<ZBFuMo>().mEquipTex;
        smelter.FUMOPanel.GetComponent<ZBFuMo>().SetTexture("data/i/10001.png");
        // The texture is not there right after the call and only appears once the download
        // finishes.
        Assert.Null(equip.mainTexture);
        Assert.True(RunUntil(() => equip.mainTexture != null));
    }

    [Fact]
    public void RechargeActivityTabsTiersRepliesAndLateIcons()
    {
        Def(10001, "元宝礼包", 3);
        RechargeActivity panel = Open<RechargeActivity>("rechargeactivity");
        panel._UiMsgReceive = Global.uiMsgReceive;
        Global.uiMsgReceive.rechargeActivity = panel;
        // Index 2 feeds the counter on the tab whose id is 2, the second button, which shows "3".
        Global.uiMsgReceive.mActivityNum[2] = 3;

        // Format: title, '$', then "name|id" entries split by '#', ended by '?'; the first tab is
        // highlighted and its id 1 is sent as "1Win".
        panel.Init(0, "充值活动$每日充值|1#累计充值|2#限时兑换|3?");
        Assert.Equal("充值活动", panel.Label_Title.text);
        Assert.Equal(new[] { "每日充值", "累计充值", "限时兑换" }, panel.ButtonItemArr.Select(b => b.ButtonName.text));
        Assert.Equal(new[] { "kaianniu_a", "kaianniu_b", "kaianniu_b" }, panel.ButtonItemArr.Select(b => b.ButtonBg.spriteName));
        Assert.Equal(new[] { "", "3", "" }, panel.ButtonItemArr.Select(b => b.XSHDNum.text));
        Assert.True(Sent(InterMsgId.ID_CMD_ICON_TALK, "czhd", "", "1Win"));

        // After '$' come tiers split by '*' as title then items "id&count" split by '|'. After '?'
        // come the button specs: "label&tier&E" gives an enabled button;
        // "label_bottom&tier&D&event" gives a disabled one with bottom text and its own event.
        panel.Init(1, "活动期间充值即可领取$充值100元宝*10001&1|10002&5*充值500元宝*10001&2?领取&1&E#领取_每日限1次&2&D&event_lk2#_|");
        Assert.Equal("活动期间充值即可领取", panel.Label_Explanation.text);
        RechargeActivityTagItems[] tiers = panel.TagsItemGrid.GetComponentsInChildren<RechargeActivityTagItems>();
        Assert.Equal(new[] { "充值100元宝", "充值500元宝" }, tiers.Select(t => t.mTitle.text));
        Assert.Equal(new[] { "anniu_a", "lingqu_b" }, tiers.Select(t => t.BtnLQ.GetComponent<UISprite>().spriteName));
        // The D tier's button also loses its collider, so it cannot be clicked.
        Assert.Equal(new[] { true, false }, tiers.Select(t => t.BtnLQ.GetComponent<BoxCollider>().enabled));
        Assert.True(tiers[1].BottomText.gameObject.activeSelf && tiers[1].BottomText.text == "每日限1次" && tiers[1].EventStr == "event_lk2");
        RechargeActivityItem[] items = tiers[0].GetComponentsInChildren<RechargeActivityItem>();
        Assert.Equal(new[] { "1", "5" }, items.Select(i => i.mNum.text));
        Assert.True(items[0].OpenEffect && items[0].EffectColor == "Yellow");
        // 10002 has no definition, so the panel asks for it.
        Assert.True(Sent(InterMsgId.ID_CMD_GET_ITEM_DESP, 10002, "", 0));
        Assert.True(RunUntil(() => panel.mContent.activeSelf));

        // the icon not yet downloaded lands on its items when its download ends
        Assert.Null(items[0].mItem_Texture.material);
        // Waits until the icon's bytes are cached, then tells the panel its download ended.
        Assert.True(RunUntil(() => Global.netload.LoadData("data/i/10001.png", 14850) != null));
        panel.Update_rechargeIcon("data/i/10001.png");
        Assert.Equal(1, items[0].mItem_Texture.material.mainTexture.width);

        // With no event of its own, the first tier sends tab id, "lk" and its 1-based tier number.
        Click(tiers[0].BtnLQ);
        Assert.True(Sent(InterMsgId.ID_CMD_ICON_TALK, "czhd", "", "1lk1"));
        // Reply handlers address tiers 1-based: "1#..." changes tiers[0], "2#..." tiers[1].
        panel.BackLQSuccessButton("1#event_lk1b#再领一次?");
        Click(tiers[0].BtnLQ);
        Assert.True(Sent(InterMsgId.ID_CMD_ICON_TALK, "czhd", "", "event_lk1b"));
        // Marks tier 2 of tab 1 as claimed: the claimed sign shows and the button hides.
        panel.SetLQSuccessButton("1lk2?");
        Assert.True(tiers[1].YLQ.activeSelf && !tiers[1].BtnLQ.activeSelf);
        panel.BackLQSuccessButton("2#event_lk2b#再领一次?");
        Assert.Equal(new[] { "event_lk2b", "再领一次" }, new[] { tiers[1].EventStr, tiers[1].Btnname.text });
        panel.BackBSc("2#3/5?");
        Assert.Equal("3/5", tiers[1].textNum.text);
        // The middle field "O" shows the claimed sign, using the sprite named in the last field.
        panel.BackReshButton("1#O#yilingqu?");
        Assert.True(tiers[0].YLQ.activeSelf && tiers[0].YLQ.GetComponent<UISprite>().spriteName == "yilingqu");
        panel.BackBottom("1#true#今日剩余1次?");
        Assert.True(tiers[0].BottomText.gameObject.activeSelf && tiers[0].BottomText.text == "今日剩余1次");

        // A tab switch sends "<id>Win" and hides the content until the new Init arrives.
        Click(panel.ButtonItemArr[2]);
        Assert.True(Sent(InterMsgId.ID_CMD_ICON_TALK, "czhd", "", "3Win"));
        Assert.False(panel.mContent.activeSelf);
        // An exchange tier separates its materials from the result with '%' and puts its remaining
        // count after '_'. The result sits at 300, not 200, leaving a gap after the two materials
        // at 0 and 100.
        panel.Init(3, "用材料兑换神兵$兑换屠龙*10001&10|10002&5%20001&1_剩余3次?兑换&1&E#_|");
        RechargeActivityTagItems exchange = panel.TagsItemGrid.GetComponentsInChildren<RechargeActivityTagItems>().Single();
        Assert.Equal("剩余3次", exchange.textNum.text);
        Assert.Equal(new[] { 0f, 100f, 300f }, exchange.GetComponentsInChildren<RechargeActivityItem>().Select(i => i.transform.localPosition.x));

        // one tier a '#' group: each takes its own button entry
        Click(panel.ButtonItemArr[1]);
        // Tiers split by '#' inside one '*' group each take the next button spec, so the second
        // gets the disabled button and bottom text; the results are sorted because child order is
        // not checked.
        panel.Init(2, "累计充值说明$累计100*10001&1#累计500*10001&2?领取&1&E#领取_每日限1次&2&D#_|");
        Assert.Equal(new[] { "累计100 1 anniu_a -", "累计500 2 lingqu_b 每日限1次" }, panel.TagsItemGrid.GetComponentsInChildren<RechargeActivityTagItems>()
            .Select(t => t.mTitle.text + " " + t.mID + " " + t.BtnLQ.GetComponent<UISprite>().spriteName + " " + (t.BottomText.gameObject.activeSelf ? t.BottomText.text : "-")).OrderBy(x => x));

        // an exchange tier keeps its gap and arrow beside a normal tier laid out by the grid
        Click(panel.ButtonItemArr[2]);
        // Sorted strings make the check independent of the order in which the grid lays out its
        // children.
        panel.Init(3, "兑换与充值$兑换屠龙*10001&10|10002&5%20001&1_剩余3次*充值100元宝*10001&1|10002&5?兑换&1&E#领取&2&E#_|");
        Assert.True(RunUntil(() => panel.mContent.activeSelf));
        Assert.Equal(new[] { "充值100元宝 False 0,100", "兑换屠龙 True 0,100,300" }, panel.TagsItemGrid.GetComponentsInChildren<RechargeActivityTagItems>()
            .Select(t => t.mTitle.text + " " + t.jiantou.activeSelf + " " + string.Join(",", t.GetComponentsInChildren<RechargeActivityItem>().Select(i => i.transform.localPosition.x).OrderBy(x => x))).OrderBy(x => x));

        // a tab with no tiers shows its explanation
        Click(panel.ButtonItemArr[0]);
        // With nothing between the explanation and '?', the explanation is shown and no tiers are
        // built.
        panel.Init(1, "本期奖励已全部领取?_|");
        Assert.True(RunUntil(() => panel.mContent.activeSelf));
        Assert.Equal("本期奖励已全部领取", panel.Label_Explanation.text);
        Assert.Empty(panel.TagsItemGrid.GetComponentsInChildren<RechargeActivityTagItems>());
    }

    [Fact]
    public void SelectItemPanelSendsTheChosenFunction()
    {
        Def(20001, "屠龙刀", 4);
        Def(20002, "倚天剑", 4);
        Def(20003, "玄铁剑", 3);
        // Built from its prefab directly; init fills it at once, without any wait.
        SelectItemPanel panel = (UnityEngine.Object.Instantiate(Placeholder.Prefab("SelectItemPanel").GetComponent<SelectItemPanel>().gameObject) as GameObject).GetComponent<SelectItemPanel>();
        // Entries are "count*name" split by '#', then '&' and their functions in the same order,
        // then the item id between the '|' marks that is sent on confirm.
        panel.init("1*屠龙刀#1*倚天剑#1*玄铁剑&chooseA#chooseB#chooseC?|20001|");
        RewardItem[] items = panel.ItemTrList.GetComponentsInChildren<RewardItem>();
        Assert.Equal(new[] { "0", "1", "2" }, items.Select(i => i.name));
        // Items are named by index and spaced 140 apart around the centre.
        Assert.Equal(new[] { -140f, 0f, 140f }, items.Select(i => i.transform.localPosition.x));
        Assert.Equal(new[] { "倚天剑", "1" }, new[] { items[1].mNameLabel.text, items[1].mNumLabel.text });
        // The selection marker starts on the first item.
        Assert.Equal(items[0].transform, panel.XuanZhong.transform.parent);

        // Clicking an item's background moves the marker under it and opens the item tip for it.
        Click(items[1].BG);
        Assert.Equal(items[1].transform, panel.XuanZhong.transform.parent);
        Assert.True(RunUntil(() => Global.uiMsgReceive.itemTipPanel.mTipLabel.text.Contains("倚天剑")));
        Click(panel.BtnSure);
        // The id comes from the "|20001|" part, not from the chosen item; the function is the one
        // at the chosen index.
        Assert.True(Sent(InterMsgId.ID_CMD_ITEM_TALK, 20001, 0, "chooseB"));
        // Confirming destroys the panel.
        Assert.True(RunUntil(() => panel == null));
    }

    [Fact]
    public void SelectItemPanelSendsTheFunctionOfTheClickedOneOfTwoAlikeItems()
    {
        Def(20001, "屠龙刀", 4);
        Def(20002, "倚天剑", 4);
        SelectItemPanel panel = (UnityEngine.Object.Instantiate(Placeholder.Prefab("SelectItemPanel").GetComponent<SelectItemPanel>().gameObject) as GameObject).GetComponent<SelectItemPanel>();
        // The first and third entries share the name 屠龙刀, and with the marker left on the first
        // the first entry's function is sent, not the third's.
        panel.init("1*屠龙刀#1*倚天剑#2*屠龙刀&chooseA#chooseB#chooseC?|20001|");
        RewardItem[] items = panel.ItemTrList.GetComponentsInChildren<RewardItem>();
        Assert.Equal(items[0].transform, panel.XuanZhong.transform.parent);
        Click(panel.BtnSure);
        Assert.True(Sent(InterMsgId.ID_CMD_ITEM_TALK, 20001, 0, "chooseA"));
    }

    [Fact]
    public void FbSuccessPanelShowsRewardsAndLeavesWhenTheCountdownEnds()
    {
        FbSuccessPanel two = Placeholder.Create("FbSuccessPanel").GetComponent<FbSuccessPanel>();
        // Two buttons, each "event_label", split by '#'; then '@', the gold amount, '#', and
        // rewards as "countxname" split by '_'.
        two.init("award1_领取奖励#award2_双倍领取@500#10x金币_2x强化石");
        Assert.Equal(new[] { "领取奖励", "双倍领取", "500" }, new[] { two.OneBtn.text, two.TwoBtn.text, two.GlodNum.text });
        // With two buttons, the first is expected at (206, -206, 0).
        Assert.Equal(new Vector3(206, -206, 0), two.OneBtn.transform.localPosition);
        Assert.Equal(new[] { "10 金币", "2 强化石" }, two.GetComponentsInChildren<RewardItem>().Select(r => r.mNumLabel.text + " " + r.mNameLabel.text));
        two.OnClickTwo();
        Assert.True(Sent(InterMsgId.ID_CMD_ICON_TALK, "UndercityAward", "", "award2"));
        // the click stopped the countdown: no second leave with the first button's event
        Assert.False(Sent(InterMsgId.ID_CMD_ICON_TALK, "UndercityAward", "", "award1"));
        UnityEngine.Object.Destroy(two.gameObject);

        // A fresh panel, because the first was destroyed.
        FbSuccessPanel one = Placeholder.Create("FbSuccessPanel").GetComponent<FbSuccessPanel>();
        // One button only; the "?end" suffix follows the rewards.
        one.init("leavefb_离开副本@20x经验丹?end");
        Assert.False(one.TwoBtn.gameObject.activeSelf);
        Assert.Equal("20 经验丹", string.Join(",", one.GetComponentsInChildren<RewardItem>().Select(r => r.mNumLabel.text + " " + r.mNameLabel.text)));
        // The countdown label counts down in seconds.
        Assert.True(RunUntil(() => one.time.text == "9s"));
        // Turned on just before the countdown ends, so the test can see that leaving turns the
        // map's leave button off again.
        Global.uiMsgReceive.littleMap.mLeaveButton.SetActive(true);
        // When the countdown runs out the panel sends its only button's event by itself.
        Assert.True(Sent(InterMsgId.ID_CMD_ICON_TALK, "UndercityAward", "", "leavefb"));
        Assert.False(Global.uiMsgReceive.littleMap.mLeaveButton.activeSelf);
        // After leaving, the rewards are removed and the timer text is cleared.
        Assert.True(RunUntil(() => one.GetComponentsInChildren<RewardItem>().Length == 0 && one.time.text == ""));
    }

    [Fact]
    public void ChangItemTipsAsksForTheDefinitionAndEquipsAfterTheCountdown()
    {
        Me.mItems[12] = new InterItem { mPosition = 12, mTypeID = 30051 };
        // The chat message's pending list maps bag position 12 to the item type; it must be empty
        // once the item is equipped.
        Global.uiMsgReceive._ChatMessage.ItemList[12] = 30051;
        ChangItemTips tips = (UnityEngine.Object.Instantiate(Placeholder.Prefab("ChangItemTips")) as GameObject).GetComponent<ChangItemTips>();
        tips._UIMsgReceive = Global.uiMsgReceive;
        // param carries the bag position and msgDirection the item type.
        tips.AddChangItemTip(new Msgparam { param = 12, msgDirection = 30051 });
        // The type is unknown, so its definition is requested before anything is shown.
        Assert.True(Sent(InterMsgId.ID_CMD_GET_ITEM_DESP, 30051, "", 0));
        Def(30051, "屠龙刀", 4, 1200);
        Assert.True(RunUntil(() => tips.NAME.text == "屠龙刀"));
        // The power given to Def is shown with a leading '+'; quality 4 colours the name orange
        // (1, 132/255, 0).
        Assert.Equal("+1200", tips.ZHANDOULI.text);
        Assert.Equal(new Color(1, 132 / 255f, 0), tips.NAME.color);
        // Stays set while the tip counts down and is cleared after the equip request goes out.
        Assert.True(ChatMessage.isChangItem);
        Assert.True(RunUntil(() => tips.TIME.text == "[00ff00]2[-] 秒后自动装备"));
        // Nothing is sent while the countdown still runs; the equip request for position 12
        // follows once it ends.
        Assert.Equal(0, Count(InterMsgId.ID_CMD_BAG_USE_ITEM, 12, 30051, 1));
        Assert.True(Sent(InterMsgId.ID_CMD_BAG_USE_ITEM, 12, 30051, 1));
        Assert.False(ChatMessage.isChangItem);
        Assert.Empty(Global.uiMsgReceive._ChatMessage.ItemList);
    }

    [Fact]
    public void ItemTipShowsTheSectionsOfAnItemOrOfATypeAlone()
    {
        Def(30051, "屠龙刀", 4, 1200, 10, 20);
        ItemTipPanel tip = Global.uiMsgReceive.itemTipPanel;
        // The item's durability and its added attack of 2 appear, the latter as " (+0-2)" after
        // the base range 10-20.
        tip.Init(new InterItem { mTypeID = 30051, mAddDC = 2, mDuration = 3000, mDuraMax = 5000 }, 0, "", true, true, -1);
        Assert.Equal("[ff8400]屠龙刀[-]\n[c8c8c8]耐久：4/6[-]\n[ff8400]战斗力:1200[-]\n[基础属性]\n[e6c89b]物理攻击：[-][ffffff]10-20[-][00b1ff] (+0-2)[-]",
            tip.mTipLabel.text.Substring(0, tip.mTipLabel.text.IndexOf("\n[宝石镶嵌]")));
        // With only a type id, the tip uses the definition: full durability and no added bonus.
        tip.Init(null, 30051, "", true, true, -1);
        Assert.StartsWith("[ff8400]屠龙刀[-]\n[c8c8c8]耐久：6/6[-]", tip.mTipLabel.text);
        Assert.Contains("[e6c89b]物理攻击：[-][ffffff]10-20[-]", tip.mTipLabel.text);

        // a reward known by its name alone: the last tip goes, the definition is asked for once by name
        tip.Init(null, 0, "新剑", true, true, -1);
        Assert.Equal("新剑", tip.mTipLabel.text);
        // The request carries the name and a trailing 1, and is sent once only, even though the
        // tip refreshes after Def.
        Assert.True(Sent(InterMsgId.ID_CMD_GET_ITEM_DESP, 0, "新剑", 1));
        Def(30077, "新剑", 2, 0, 3, 7);
        Assert.True(RunUntil(() => tip.mTipLabel.text.Contains("[ffffff]3-7[-]")));
        Assert.Equal(1, Count(InterMsgId.ID_CMD_GET_ITEM_DESP, 0, "新剑", 1));
        // No request with an empty name and id 0 is sent.
        Assert.Equal(0, Count(InterMsgId.ID_CMD_GET_ITEM_DESP, 0, "", 0));
        tip.CloseTip();
        Assert.False(tip.gameObject.activeSelf);
    }

    [Fact]
    public void RebirthWindowShowsRequirementsAndRebornsOnlyNearTheNpc()
    {
        Zhuanshengshizhe window = Open<Zhuanshengshizhe>("zhuanshengpanel");
        XmlDataParse npc = Global.mGameReceive.GetComponent<XmlDataParse>();
        npc.mCurNpcID = 7;
        // <value> holds the numbers the labels are built from, <item> names the two required items
        // with their ids, and the <loccal save> text is the help.
        npc.mDialogHtml = "转生需要以下条件<value>80,250000000,3,5,1,1</value><item>smw_30001,zsd_30002</item><loccal save>1. 等级达到80级<br>2. 消耗金币</loccal save>";
        window.setMessage(npc);
        // The gold 250000000 is expected as "2E5000W"; an item that falls short shows its held
        // count in red next to the green need.
        Assert.Equal(new[] { "[ffff00]2E5000W[-]", "[ff0000]3[-][00ff00] / 5[-]", "[00ff00]1[-][00ff00] / 1[-]" },
            new[] { window.GoldLabel.text, window.ShenmiaowanLabel.text, window.ZhuanshengdanLabel.text });
        // With 5 of 5 held, the held count turns green too.
        npc.mDialogHtml = npc.mDialogHtml.Replace(",3,5,", ",5,5,");
        window.setMessage(npc);
        Assert.Equal("[00ff00]5[-][00ff00] / 5[-]", window.ShenmiaowanLabel.text);
        Assert.True(Sent(InterMsgId.ID_CMD_GET_ITEM_DESP, 30001, "", 0));
        window.Help();
        // The help turns <br> into a newline.
        Assert.Equal("1. 等级达到80级\n2. 消耗金币", window.HelpLabel.text);
        // With no map loaded yet, Reborn only hides the help panel.
        window.Reborn();
        Assert.False(window.helpPenal.activeSelf);

        // Places the main character and three other objects on a map so that Reborn can measure
        // distance to the current NPC.
        Send(InterMsgId.ID_CMD_MAIN_CHARACTER, 1, "me", 100, 200, 80, 1, 500, 500, 100, 100, 0, 0, 0, 0, 0);
        foreach (int[] at in new[] { new[] { 1, 501, 10 }, new[] { 7, 2, 16 }, new[] { 8, 2, 15 } })
            Send(InterMsgId.ID_CMD_MAP_ENTER, at[0], at[1], "npc", at[2], 10, 4, 100, 100, 200, 1, 0, 0, 0, 0, "", "", 0, 0, 0);
        // Reborn may only be tried once object 8 and a target exist on the map layer.
        Assert.True(RunUntil(() => DisplayMap.mLayerMid != null && DisplayMap.mLayerMid.find_object(8) != null && DisplayMap.mTarget != null));
        // NPC 7 is too far away, so only the distance alert appears and no talk is sent.
        window.Reborn();
        Assert.Equal("距离太远了！", Log.Alerts.Last());
        npc.mCurNpcID = 8;
        // NPC 8 is close enough, so the rebirth talk goes to it and never to 7.
        window.Reborn();
        Assert.True(Sent(InterMsgId.ID_CMD_NPC_TALK, 8, "reborn"));
        Assert.Equal(0, Count(InterMsgId.ID_CMD_NPC_TALK, 7, "reborn"));

        // The effect reads the rebirth level when it opens; at level 4 its sprite is "gongxinifs".
        Me.mRebornLevel = 4;
        zhuanshengsucess effect = Open<zhuanshengsucess>("zhuanshengsucess");
        // The title rises to y 900, then the effect destroys itself.
        Assert.True(RunUntil(() => effect.mLevelTitle.transform.localPosition.y == 900));
        Assert.Equal("gongxinifs", effect.FontSprite.spriteName);
        Assert.True(RunUntil(() => effect == null));
    }
}
