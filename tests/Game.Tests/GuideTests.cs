using System.Collections.Generic;
using System.IO;
using System.Linq;
using GameServerStub;
using InterMsg;
using InterPacket;
using UnityEngine;
using Xunit;

/// <summary>The new-hand guides, the NPC dialog buttons, the skill panel and the notices, on a UI root and a
/// network client connected to the server stand-in.</summary>
public class GuideTests : Fixture
{
    readonly InterClientNet mNet = new InterClientNet();
    readonly UIMsgReceive mUI;

    public GuideTests()
    {
        // The base constructor has already reset the engine and cleared these globals, so each
        // test starts from this wiring alone.
        Global.mInterClient = mNet.Client;
        Global.mGameReceive = Placeholder.Create("Game");
        Global.mGameReceive.GetComponent<XmlDataParse>();
        Global.mUIReceive = Placeholder.Create("UI Root");
        Global.uiMsgReceive = mUI = Global.mUIReceive.GetComponent<UIMsgReceive>();
        mLog = Global.mUIReceive.AddComponent<UiLog>();
        Placeholder.Create("AF_Recieve").GetComponent<Recieve>();
        Global.netload = Spawn<NetLoaderMaster>("start");
        Global.mBestIP = Web;
        ShortcutBarController.PanelStatus = 1;
    }

    readonly UiLog mLog;

    /// <summary>
    /// Writes a real PNG from www under the cache path for the url, so a later load of that url
    /// finds image bytes. Urls left uncached stay without a texture, and several tests rely on that
    /// to see the loading marker.
    /// </summary>
    static void Cached(string url)
    {
        Global.WriteBytes(Global.APP_Path + "/cache/" + url, File.ReadAllBytes(Path.Combine(Repo, "www/data/i/10001.png")));
    }

    public override void Dispose()
    {
        mNet.Dispose();
        base.Dispose();
    }

    /// <summary>Waits for a request with this id and these fields.</summary>
    void Request(int cmd, params object[] fields)
    {
        // Frames are matched on the exact encoded body, so the field types must match too, e.g. an
        // int 12 and a string "npc_buy_1".
        byte[] body = TcpGameServer.Encode(fields);
        List<TcpGameServer.Frame> found = null;
        // The loop checks the n-th frame of this command each time and goes on while WaitFor
        // returns at least n of them. For example, with two NPC_TALK frames and a match in the
        // second, n=1 misses and n=2 returns. If no frame matches, the first shorter list ends the
        // loop, and the failure lists the frames it holds.
        for (int n = 1; (found = mNet.Server.WaitFor(cmd, n)).Count >= n; n++)
        {
            if (found[n - 1].Body.SequenceEqual(body))
                return;
        }
        Assert.Fail("not sent: " + cmd + " among " + string.Join(", ", found.Select(TcpGameServer.Describe)));
    }

    /// <summary>Job 101's skills: the normal attack, 401 (learnt, level 2, passive), 402 (learnt, level 1, active), 404 (from level 16) and
    /// 414 (the ultimate).</summary>
    void SkillTables()
    {
        SkillParam.Init();
        SkillParam.data = new int[,] { { 100, 0, 1, 1, 0, 0, 0 }, { 401, 1, 5, 7, 0, 10, 5 }, { 402, 0, 5, 11, 0, 10, 5 }, { 404, 0, 5, 16, 0, 10, 5 }, { 414, 0, 5, 40, 0, 10, 5 } };
        mNet.Client.mMainCharacter.mJob = 101;
        mNet.Client.mMainCharacter.mSkills[100] = new InterSkill { mTypeID = 100, mLevel = 1 };
        mNet.Client.mMainCharacter.mSkills[401] = new InterSkill { mTypeID = 401, mLevel = 2 };
        mNet.Client.mMainCharacter.mSkills[402] = new InterSkill { mTypeID = 402, mLevel = 1 };
        // L2_train 200 is what turns skill 401 at level 2 with 50 exp into "50/200" and a bar of
        // 50/200 = 0.25 in the skill test.
        mNet.Client.mSkillDesp[401] = new InterSkillDef { skill_id = 401, L1_train = 50, L2_train = 200 };
        mNet.Client.mSkillDesp[402] = new InterSkillDef { skill_id = 402 };
    }

    [Fact]
    public void SkillRowsShowLevelAndExpOrHowTheSkillIsLearnt()
    {
        SkillTables();
        Dictionary<object, object> skills = mNet.Client.mMainCharacter.mSkills;
        // The fields are a count of 3 followed by an id, level and exp for each skill. The wait
        // below watches 401's exp of 50 to know the list has been applied.
        mNet.Send(InterMsgId.ID_CMD_SKILL_LIST, 3, 100, 1, 0, 401, 2, 50, 402, 1, 0);
        Assert.True(RunUntil(() => { lock (skills) return skills.ContainsKey(401) && ((InterSkill)skills[401]).mExp == 50; }));
        // Only 401's icon is cached, so its row gets a texture with the loading marker hidden,
        // while 404's row keeps loading.
        Cached("data/s/skill401.jpg");
        Skill panel = Placeholder.Create("skill").GetComponent<Skill>();
        Engine.RunFrame(0.02f);
        Engine.RunFrame(0.02f);
        // Rows cover all five skills of job 101 in the table, learnt or not. Each is named by its
        // 1-based position and the skill id.
        Assert.Equal(new[] { "1_100", "2_401", "3_402", "4_404", "5_414" }, panel.ItemArr.Select(i => i.name));
        skillItem fire = panel.ItemArr[1];
        Assert.Equal("Lv.2", fire.uLevel.text);
        Assert.Equal(("50/200", 0.25f), (fire.uExpNum.text, fire.Exp.value));
        Assert.True(fire.Exp.gameObject.activeSelf);
        // The normal attack shows its level with the top-level text in green markup. The unlearnt
        // 404 shows its level-16 learning rule in red, and the ultimate shows where it is
        // obtained.
        Assert.Equal("[00ff00]Lv.1 已经达到最高级[-]", panel.ItemArr[0].uLevel.text);
        Assert.False(panel.ItemArr[2].Exp.gameObject.activeSelf);
        Assert.Equal("[ff0000]16级自动学习[-]", panel.ItemArr[3].uLevel.text);
        Assert.Equal("BOSS掉落或商城获得", panel.ItemArr[4].uLevel.text);
        Assert.Equal("zhong", panel.ItemArr[4].Skill_Type.spriteName);
        Assert.Equal("pei", fire.Skill_Type.spriteName);
        Assert.NotNull(fire.spr.mainTexture);
        Assert.False(fire.mLoading.activeSelf);
        Assert.True(panel.ItemArr[3].mLoading.activeSelf);

        // Clicking the row of 401, the passive skill, selects it by name and keeps the equip
        // button hidden.
        fire.gameObject.SendMessage("OnClick");
        Assert.Equal("小炎球术", panel.mCurSkillName.text);
        Assert.False(panel.mCurSkillOtherButtonSprite.gameObject.activeSelf);
    }

    [Fact]
    public void DialogButtonLaysOutItsHintAndHandsItsLinkToTheDialog()
    {
        GameObject dialog = Placeholder.Create("dialog");
        mUI._dialogControllerSpecial = dialog;
        Global.mGameReceive.GetComponent<XmlDataParse>().mCurNpcID = 12;
        // The link "npc_buy_1_FlyEffect" splits on click: the FlyEffect suffix shows the fly
        // effect, and the request carries only "npc_buy_1".
        NewDialogButton b = dialog.GetComponent<NewDialogControllerSpecial>().AddButton("npc_buy_1_FlyEffect", "btn_text_buy", "买", "btn_bg_red", "点这里");
        Assert.Same(b.GameUI, b.mTextImg.atlas);
        Assert.Equal("btn_text_buy", b.mTextImg.spriteName);
        Assert.Equal("btn_bg_red", b.mBg.spriteName);
        UILabel hint = dialog.GetComponent<FontTest>().mLabelList.Single();
        Assert.Equal("点这里", hint.text);
        Assert.Equal(30, hint.fontSize);
        // The hint sits 60 units above the button label, and the guide frame is 10 wider than the
        // button background.
        Assert.Equal(60, hint.transform.localPosition.y - b.mlabel.transform.localPosition.y);
        Assert.Equal(b.mBg.width + 10, b.mGuideTex.width);
        float top = b.mGuideArrow.transform.localPosition.y;
        List<float> ys = new List<float>();
        // The condition always returns false, so this only records the arrow's height over 40
        // frames, about 0.8 s. The arrow dips 20 below its start and is back at the top within the
        // last 20 samples; both checks compare to one decimal place.
        RunUntil(() => { ys.Add(b.mGuideArrow.transform.localPosition.y); return false; }, 40);
        Assert.Equal(top - 20, ys.Min(), 1);
        Assert.Equal(top, ys.Skip(20).Max(), 1);

        b.gameObject.SendMessage("OnClick");
        Assert.True(Global.mGameReceive.GetComponent<XmlDataParse>().FlyEffect.activeSelf);
        Request((int)InterMsgId.ID_CMD_NPC_TALK, 12, "npc_buy_1");
        // The click alone hides the guide texture; the dialog itself goes one frame later.
        Assert.False(b.mGuideTex.gameObject.activeSelf);
        Engine.RunFrame(0.02f);
        // The local variable turns equal to null only through the engine's destroyed-object
        // comparison, so this proves the dialog was destroyed and the UI reference cleared.
        Assert.True(dialog == null && mUI._dialogControllerSpecial == null);
    }

    [Fact]
    public void StrongerRowShowsItsStarsAndFollowsItsLink()
    {
        IWantBeStrongRow row = Placeholder.Create("row").GetComponent<IWantBeStrongRow>();
        Engine.RunFrame(0.02f);
        // The row text holds the label, then the number of lit stars out of five (4 here), then
        // further fields, then the link in angle brackets. A plain link goes to the server as
        // NPC_TALK with npc 0.
        row.Init("提升装备强化_4_1_1_<qianghua_open>");
        Assert.Equal("提升装备强化", row.labelText.text);
        Assert.Equal(new[] { true, true, true, true, false }, row.starList.Select(s => s.activeSelf));
        row.OnGoTo();
        Request((int)InterMsgId.ID_CMD_NPC_TALK, 0, "qianghua_open");
        Assert.Equal(2, mUI.isNeedToReOpenIWantBeStrongFlag);

        // The local_repairshop_panel link stays on the client: it posts message 13062 with
        // "OneKeyRepair", the same message Guide uses to open a guide by type name. It also sets a
        // per-character flag in PlayerPrefs.
        row.Init("修理装备_2_4_0_<local_repairshop_panel>");
        row.OnGoTo();
        Assert.True(mLog.Got(13062, "OneKeyRepair"));
        Assert.Equal(1, PlayerPrefs.GetInt("mOneKeyRepairTips" + mNet.Client.mMainCharacter.mName));

        row.Init("每日签到_1_2_0_<sign>");
        row.OnGoTo();
        // The sign link adds no message and no request: the log still holds only the repair
        // message, and the server has only the first NPC_TALK.
        Assert.Single(mLog.Messages);
        Assert.Single(mNet.Server.Received, f => f.Cmd == (int)InterMsgId.ID_CMD_NPC_TALK);
    }

    [Fact]
    public void SeatShowsTheInspectedPlayersGearAndOpensPlayerOrAward()
    {
        ImperialHegemony ih = Placeholder.Create("ih").GetComponent<ImperialHegemony>();
        mUI.impHegemonyPanel = ih.gameObject;
        // Each seat gets the character type equal to its index, so seat 0 is the first type.
        for (int i = 0; i < ih.mCharacters.Count; i++)
        {
            ih.mCharacters[i].charType = (IHCharacter.CharType)i;
        }
        Engine.RunFrame(0.02f);
        InterGhost ghost = new InterGhost { mName = "张三", mGhostGender = 200 };
        // Positions -6, -4 and -8 give the cloth, weapon and hat. The cloth and weapon images come
        // from the item's inner id (5 and 6) and the hat from its icon id (7).
        ghost.mInfoItems[-6] = new InterItem { mTypeID = 30001, mPosition = -6 };
        ghost.mInfoItems[-4] = new InterItem { mTypeID = 30002, mPosition = -4 };
        ghost.mInfoItems[-8] = new InterItem { mTypeID = 30003, mPosition = -8 };
        mNet.Client.mMap.mMiniGhosts[10023] = ghost;
        mNet.Client.mItemDesp2[30001] = new InterItemDef { mTypeID = 30001, mInnerID = 5 };
        mNet.Client.mItemDesp2[30002] = new InterItemDef { mTypeID = 30002, mInnerID = 6 };
        mNet.Client.mItemDesp2[30003] = new InterItemDef { mTypeID = 30003, mIconID = 7 };
        string cloth = "data/in/" + ToolsID2String.tran(5) + ".png", weapon = "data/in/" + ToolsID2String.tran(6) + ".png";
        Cached(cloth);
        Cached("data/in/" + ToolsID2String.tran(7) + ".png");

        // The list names only the first seat, so seat 1 shows the vacant text and its
        // empty-character object.
        ih.UpdateMainUI("张三??");
        ih.UpdatePlayerShow("张三", 10023);
        IHCharacter lord = ih.mCharacters[0];
        Assert.Equal("张三", lord.name.GetComponent<UILabel>().text);
        Assert.NotNull(lord.cloth.GetComponent<UITexture>().mainTexture);
        Assert.Null(lord.weapon.GetComponent<UITexture>().mainTexture);
        Assert.Equal(-90.9f, lord.weapon.transform.localPosition.x, 3);
        Assert.True(lord.loading.activeSelf);
        Assert.Equal("  虚位以待", ih.mCharacters[1].name.GetComponent<UILabel>().text);
        Assert.True(ih.mCharacters[1].emptyCharacter.activeSelf);

        Cached(weapon);
        ih.UpdateImageShow(weapon);
        Assert.NotNull(lord.weapon.GetComponent<UITexture>().mainTexture);
        Assert.False(lord.loading.activeSelf);

        // Clicking an occupied seat posts the open-player message with that name. Clicking seat 1
        // posts nothing at first; it opens the award window only after the main character bears
        // the listed player's name.
        lord.gameObject.SendMessage("OnClick");
        Assert.True(mLog.Got((int)UIMessageDef.UI_OPEN_IMPERIALHEGEMONYPLAYER, "张三"));
        ih.mCharacters[1].gameObject.SendMessage("OnClick");
        Assert.Single(mLog.Messages);
        mNet.Client.mMainCharacter.mName = "张三";
        ih.mCharacters[1].gameObject.SendMessage("OnClick");
        Assert.True(mLog.Got((int)UIMessageDef.UI_OPEN_RIGHTAWARDWINDOW, "FromIH"));

        // the next player in the seat wears nothing
        Assert.NotNull(lord.hat.GetComponent<UITexture>().mainTexture);
        // A player with no info items clears the weapon and hat textures, hides the wing and needs
        // no loading.
        mNet.Client.mMap.mMiniGhosts[10024] = new InterGhost { mName = "李四", mGhostGender = 200 };
        lord.LoadCharacter("李四", 10024u);
        Assert.False(lord.loading.activeSelf);
        Assert.Null(lord.weapon.GetComponent<UITexture>().mainTexture);
        Assert.Null(lord.hat.GetComponent<UITexture>().mainTexture);
        Assert.False(lord.wing.activeSelf);
    }

    [Fact]
    public void EventTipBecomesColourMarkupThenFadesAndCloses()
    {
        ActivityTips tip = Placeholder.Create("tip").GetComponent<ActivityTips>();
        mUI.activityTipsPanel = tip.gameObject;
        Engine.RunFrame(0.02f);
        // The font tags become NGUI colour markup and br becomes a newline. The whole text is
        // wrapped in the default colour f9ee1c, and each font colour closes with [-].
        tip.AddAcitivityTips("世界BOSS<font color='#ff0000'>赤月恶魔</font>已刷新<br>速去击杀", true);
        Assert.Equal("[f9ee1c]世界BOSS[ff0000]赤月恶魔[-]已刷新\n速去击杀[-]", tip.label.text);
        Assert.Equal(210, tip.panel.transform.localPosition.y);
        // Past 3.3 s of game time the panel is part-way through its fade. Within 100 more frames
        // it posts message 4867 with true to the UI root.
        RunUntil(() => Time.time > 3.3f);
        Assert.InRange(tip.panel.alpha, 0.1f, 0.9f);
        Assert.True(RunUntil(() => mLog.Got(4867, true), 100));
    }

    GuildTips Guide(GuildTips.GuildType type)
    {
        // Guides open by message 13062 carrying the enum name; one frame later the UI holds the
        // guide panel.
        Global.mUIReceive.SendMessage("uiToui", new InterSource.Msgparam { msgType = 13062, param = type.ToString() });
        Engine.RunFrame(0.02f);
        return mUI.guildTipsPanel.GetComponent<GuildTips>();
    }

    /// <summary>Runs frames until the guide shows the prompt, then tells whether its frame follows the control.</summary>
    bool PointsAt(GuildTips g, GameObject control, string prompt)
    {
        return PointsAt(g, () => control, prompt);
    }

    bool PointsAt(GuildTips g, System.Func<GameObject> control, string prompt)
    {
        // The first wait's result is not checked; the control is then moved so the frame must
        // follow it within 10 frames, not just sit where the control was.
        RunUntil(() => g.TipsLabel.text == prompt && control() != null, 100);
        control().transform.position = new Vector3(3, 4, 0);
        return RunUntil(() => g.Kuang.transform.position == new Vector3(3, 4, 0), 10) && g.TipsLabel.text == prompt;
    }

    /// <summary>A window notice of the server, as the client hands it to the UI.</summary>
    void Window(int window, int talk, string msg)
    {
        // The dictionary keys are those the UI reads for a window notice; srcid is a uint.
        mUI.interToui(new InterSource.Msgparam { msgType = (int)eMsg.eMsg_Net_NPC_TALK_WINDOW, param = new Dictionary<object, object> { { "windowid", window }, { "talkid", talk }, { "srcid", 7u }, { "msg", msg } } });
        Engine.RunFrame(0.02f);
    }

    [Fact]
    public void SignInGuideOpensThePanelPointsAtClaimThenCloseAndReports()
    {
        GuildTips g = Guide(GuildTips.GuildType.SignInGuild);
        EveryDay day = mUI.everydayPanel.GetComponent<EveryDay>();
        // This data differs from the next test only in its middle field, 1 here and 0 there. That
        // field decides whether the guide points at the claim button or alerts that today is
        // signed and skips to closing.
        Window(43, 0, "3?1?30001");
        Assert.True(PointsAt(g, day.LingQuButtonBG.transform.parent.gameObject, "点击领取"));

        g.Kuang_Click();
        Assert.True(PointsAt(g, mUI._GamePanelOut, "点击关闭"));
        Assert.True(g.TipsFontBG.gameObject.activeSelf);
        // The claim tap sends request 16292 with an empty body.
        Request(16292);

        g.Kuang_Click();
        Request((int)InterMsgId.ID_CMD_NEW_HAND_GUIDE, (int)GuildTips.GuildType.SignInGuild);
        Engine.RunFrame(0.02f);
        // Closing the guide destroys its panel on the next frame, clears the guide flag and closes
        // the sign-in panel too.
        Assert.True(g == null && mUI.guildTipsPanel == null && !mUI.GuildTipsFlag && mUI.everydayPanel == null);
    }

    [Fact]
    public void SignInGuideSkipsTheClaimWhenTodayIsSigned()
    {
        GuildTips g = Guide(GuildTips.GuildType.SignInGuild);
        mUI.everydayPanel.GetComponent<EveryDay>().SetData("3?0?30001");
        Assert.True(PointsAt(g, mUI._GamePanelOut, "点击关闭"));
        Assert.Contains("您今日已经签到过啦！", mLog.Alerts);
        g.Kuang_Click();
        Request((int)InterMsgId.ID_CMD_NEW_HAND_GUIDE, (int)GuildTips.GuildType.SignInGuild);
    }

    [Fact]
    public void StrengthenGuideStopsWithTheAlertWhenTheLevelIsTooLow()
    {
        GuildTips g = Guide(GuildTips.GuildType.QiangHuaGuild);
        // The strengthen guide opens the smelter panel by itself and asks for the upgrade data.
        Assert.True(RunUntil(() => mUI.smelterPanel != null));
        Smelter smelter = mUI.smelterPanel.GetComponent<Smelter>();
        Engine.RunFrame(0.02f);
        Request((int)InterMsgId.ID_CMD_ICON_TALK, "UpgradeSystem", "", "up100");
        Window(50, 200, "+3");
        Assert.True(RunUntil(() => smelter.ZBQHPanel != null));
        QiangHua q = smelter.ZBQHPanel.GetComponent<QiangHua>();
        // The worn item is placed at -4 before the window notice names item 30002 at position -4.
        // The next notice sets the level and gold needed, so NeededGold reads 5000.
        InterItem worn = mNet.Client.mMainCharacter.mItems[-4] = new InterItem { mPosition = -4, mTypeID = 30002 };
        Window(50, 10, "30002#-4#3");
        Window(50, 0, "+4#需要等级30#金币5000");
        Assert.Same(worn, q.It.Item);
        Assert.Equal(5000, q.NeededGold);
        Assert.True(PointsAt(g, q.BlackStoneTex[0].gameObject, "点击强化石"));
        g.Kuang_Click();
        Assert.True(PointsAt(g, q.EightStoneTex[2].gameObject, "选择强化石"));
        g.Kuang_Click();
        Assert.True(PointsAt(g, q.mQianghuaButtonBg, "点击强化"));
        // The last tap tries to strengthen, and the level check fails with the alert. The guide
        // then ends, leaving the strengthen button shown, and reports guide200.
        g.Kuang_Click();
        Engine.RunFrame(0.02f);
        Assert.Contains("等级不足,无法强化!", mLog.Alerts);
        Assert.True(g == null && mUI.guildTipsPanel == null && !mUI.GuildTipsFlag && q.mQianghuaButtonBg.activeSelf);
        Request((int)InterMsgId.ID_CMD_ICON_TALK, "UpgradeSystem", "", "guide200");
    }

    [Fact]
    public void SkillGuidePutsTheFirstActiveSkillOnTheWheel()
    {
        SkillTables();
        GuildTips g = Guide(GuildTips.GuildType.OpenSkill);
        Assert.True(PointsAt(g, mUI._DisplayGround._LeftTopController.Portrait, "点击头像"));
        g.Kuang_Click();
        Assert.True(PointsAt(g, mUI.mShortcutBar.ItemButton[2], "点击技能"));
        g.Kuang_Click();
        Assert.True(RunUntil(() => mUI.SkillPanelObj != null && mUI.SkillPanelObj.GetData));
        Skill panel = mUI.SkillPanelObj;
        // Row 2 is skill 402, the first active skill, because 401 in row 1 is passive.
        Assert.True(PointsAt(g, panel.ItemArr[2].gameObject, "选择主动技能"));
        g.Kuang_Click();
        Assert.True(PointsAt(g, panel.mCurSkillOtherButtonSprite.gameObject, "点击装备"));
        Assert.Equal("zhuangbei_a", panel.mCurSkillOtherButtonSprite.spriteName);
        g.Kuang_Click();
        Assert.True(PointsAt(g, mUI.Rotary.ButtonTrans[0].gameObject, "装备技能"));
        g.Kuang_Click();
        Assert.True(PointsAt(g, mUI._GamePanelOut, "点击关闭"));
        // After equipping, 402 sits in wheel slot 0 and the button sprite changes from equip to
        // unequip.
        Assert.Equal(402, mUI.Rotary.ButtonTrans[0].ButtonID);
        Assert.Equal("xiexia_a", panel.mCurSkillOtherButtonSprite.spriteName);
        g.Kuang_Click();
        Request((int)InterMsgId.ID_CMD_NEW_HAND_GUIDE, (int)GuildTips.GuildType.OpenSkill);
        // Finishing the guide stores the character name under mSkillTips; the activated-skill test
        // sets this key by hand to skip the guide.
        Assert.Equal(mNet.Client.mMainCharacter.mName, PlayerPrefs.GetString("mSkillTips", null));
        Engine.RunFrame(0.02f);
        Assert.True(panel == null && mUI.skillPanel == null);
    }

    /// <summary>The notice the UI shows for a skill the server adds.</summary>
    ActivateTips Activated(int skill)
    {
        ActivateTips tips = Placeholder.Create("activate").GetComponent<ActivateTips>();
        mUI.activateTipsPanel = tips.gameObject;
        tips.GetSkillActive(skill);
        return tips;
    }

    [Fact]
    public void ActivatedSkillShowsItsNoticeThenOpensTheSkillGuideOrTheWheel()
    {
        SkillTables();
        mNet.Client.mMainCharacter.mSkills[404] = new InterSkill { mTypeID = 404, mLevel = 1 };
        Cached("data/s/skill402.jpg");
        ActivateTips tips = Activated(402);
        Assert.Equal("天元拒", tips.NameLabel.text);
        Assert.NotNull(tips.SkillTex.mainTexture);
        // With mSkillTips unset, the notice closes itself and opens the skill guide. With it set,
        // as for 404 below, the skill goes straight to wheel slot 0.
        Assert.True(RunUntil(() => tips == null));
        Assert.Equal(GuildTips.GuildType.OpenSkill, mUI.guildTipsPanel.GetComponent<GuildTips>().mType);

        PlayerPrefs.SetString("mSkillTips", mNet.Client.mMainCharacter.mName);
        tips = Activated(404);
        Assert.Equal("地狱火", tips.NameLabel.text);
        // 404's icon is not cached yet, so the notice starts without a texture until
        // Update_SkillIcon loads it after caching.
        Assert.Null(tips.SkillTex.mainTexture);
        Cached("data/s/skill404.jpg");
        tips.Update_SkillIcon("data/s/skill404.jpg");
        Assert.NotNull(tips.SkillTex.mainTexture);
        Assert.True(RunUntil(() => mUI.activateTipsPanel == null));
        Assert.Equal(404, mUI.Rotary.ButtonTrans[0].ButtonID);
    }

    [Fact]
    public void SuitSkillIconFliesToAFreeWheelSlotAndStaysThere()
    {
        SkillTables();
        Cached("data/s/skill402.jpg");
        // Slot 0 is taken by 401, and slot 1's target position is set, so the icon must fly to
        // (50, 60, 0) and land in slot 1.
        mUI.Rotary.ButtonTrans[0].ButtonID = 401;
        mUI.Rotary.Right_buttonVector3[1] = new Vector3(50, 60, 0);
        SuitSkillAnime anime = Placeholder.Create("suit").GetComponent<SuitSkillAnime>();
        anime.Rotary = mUI.Rotary;
        anime.GetSkillActive(402);
        Texture icon = anime.SkillTex.mainTexture;
        Assert.NotNull(icon);
        Assert.True(RunUntil(() => anime.transform.localPosition == new Vector3(50, 60, 0)));
        Assert.True(RunUntil(() => anime == null));
        RotaryButton slot = mUI.Rotary.ButtonTrans[1];
        Assert.Equal(402, slot.ButtonID);
        // The slot takes the very texture object the animation showed.
        Assert.Same(icon, slot.Maskbg.mainTexture);

        SuitSkillAnime again = Placeholder.Create("suit2").GetComponent<SuitSkillAnime>();
        again.Rotary = mUI.Rotary;
        again.GetSkillActive(402);
        // 402 is already on the wheel, so the second animation ends with slot 1 unchanged.
        Assert.True(RunUntil(() => again == null));
        Assert.Equal(402, slot.ButtonID);

        // Message 3332 with skill 402 and direction 2 starts that slot's cooldown mask. About a
        // second later it is part-filled, and it hides within 100 more frames.
        Global.mUIReceive.SendMessage("uiToui", new InterSource.Msgparam { msgType = 3332, param = 402, msgDirection = 2 });
        Assert.True(slot.CDMask.gameObject.activeSelf);
        RunUntil(() => false, 50);
        Assert.InRange(slot.CDMask.fillAmount, 0.1f, 0.9f);
        Assert.True(RunUntil(() => !slot.CDMask.gameObject.activeSelf, 100));
    }

    /// <summary>Taps the frame; true when the guide then points at the control with that prompt.</summary>
    bool Next(GuildTips g, System.Func<GameObject> control, string prompt)
    {
        // The control is fetched through a delegate because the panel it lives on may only appear
        // after the tap; until then the delegate yields null and PointsAt keeps waiting.
        g.Kuang_Click();
        return PointsAt(g, control, prompt);
    }

    [Fact]
    public void TheOtherGuidesWalkTheirStepsToTheirEnd()
    {
        GuildTips g = Guide(GuildTips.GuildType.OneKeySell);
        Assert.True(Next(g, () => mUI.mShortcutBar.ItemButton[1], "点击背包"));
        Assert.True(Next(g, () => mUI.equipPanel == null ? null : mUI.equipPanel.GetComponent<Equip>().PortableButton, "点击随身商店"));
        Assert.True(Next(g, () => mUI.mPortableShop == null ? null : mUI.mPortableShop.OneKeySellButton, "点击一键出售"));
        Assert.True(Next(g, () => mUI._GamePanelOut, "点击关闭"));
        g.Kuang_Click();
        Request((int)InterMsgId.ID_CMD_NEW_HAND_GUIDE, (int)GuildTips.GuildType.OneKeySell);
        Engine.RunFrame(0.02f);

        g = Guide(GuildTips.GuildType.LevelGift);
        Fuli fuli = mUI.fuliPanel.GetComponent<Fuli>();
        // Entries are separated by ? and fields by #: level, state, item. The guide points at the
        // one entry in state 1, "20级", which the claim request names. Window 22 then moves that
        // row to state 2.
        fuli.LevelData("10级#2#30001?20级#1#30002?30级#0#30003");
        Assert.True(PointsAt(g, fuli.HasCouldLQ.LQButtonBG.transform.parent.gameObject, "点击领取"));
        Assert.True(Next(g, () => mUI._GamePanelOut, "点击关闭"));
        Request((int)InterMsgId.ID_CMD_ICON_TALK, "LevelGift", "", "20级");
        Assert.Equal(1, fuli.mObjList[1].GetComponent<Fuliobj>().mState);
        Window(22, 1, "20级#2");
        Assert.Equal(2, fuli.mObjList[1].GetComponent<Fuliobj>().mState);
        g.Kuang_Click();
        Request((int)InterMsgId.ID_CMD_NEW_HAND_GUIDE, (int)GuildTips.GuildType.LevelGift);
        Engine.RunFrame(0.02f);
        Assert.True(mUI.fuliPanel == null);

        g = Guide(GuildTips.GuildType.LeaveFB);
        Assert.True(PointsAt(g, mUI.littleMap.mLeaveButton, "点击离开"));
        Assert.True(Next(g, () => mUI.littleMap.mLeaveTips.transform.FindChild("2_Commit").gameObject, "点击确定"));
        g.Kuang_Click();
        Assert.False(mUI.littleMap.mLeaveTips.activeSelf);
        // This guide sends no finishing request here; the test ends it by destroying the panel
        // directly.
        mUI.DestroyGuildTipsPanel();
        Engine.RunFrame(0.02f);

        g = Guide(GuildTips.GuildType.OpenHeCheng);
        Assert.True(Next(g, () => mUI.mShortcutBar.ItemButton[6], "点击装备"));
        Assert.True(Next(g, () => mUI.smelterPanel == null ? null : mUI.smelterPanel.GetComponent<Smelter>().DJHCButton, "选择合成,"));
        Smelter smelter = mUI.smelterPanel.GetComponent<Smelter>();
        g.Kuang_Click();
        Assert.True(RunUntil(() => smelter.DJHCPanel != null));
        HeCheng fusion = smelter.DJHCPanel.GetComponent<HeCheng>();
        // Each ? entry starts with an item id, which fills the raw list as 12002 and 12003.
        Window(48, 0, "12002#3#10?12003#1#5");
        Assert.Equal(new[] { 12002, 12003 }, fusion.HCRawList.Select(r => r.mTypeID));
        HeChengRaw raw = fusion.HCRawList[0];
        Assert.True(PointsAt(g, raw.gameObject, "点击合成"));
        Assert.True(Next(g, () => fusion.HeChengButton.gameObject, "点击合成"));
        Assert.True(raw.mSelected.activeSelf);
        g.Kuang_Click();
        // The last tap of the fusion guide sends the luckwheelvcoin request, and the guide panel
        // is gone a frame later.
        Request((int)InterMsgId.ID_CMD_ICON_TALK, "luckwheelvcoin", "", "800");
        Engine.RunFrame(0.02f);
        Assert.Null(mUI.guildTipsPanel);

        g = Guide(GuildTips.GuildType.OneKeyRepair);
        Assert.True(Next(g, () => mUI.mShortcutBar.ItemButton[1], "点击背包"));
        Assert.True(Next(g, () => mUI.mPortableShop == null ? null : mUI.mPortableShop.mBuyPanelButton, "点击打开,"));
        // In this guide the third step points at the same button the sell guide uses, with the buy
        // prompt, and its tap leaves the repair panel open.
        Assert.True(Next(g, () => mUI.mPortableShop.OneKeySellButton, "点击购买,"));
        g.Kuang_Click();
        Assert.True(mUI.mPortableShop.mRepairPanel.activeSelf);
        Request((int)InterMsgId.ID_CMD_NEW_HAND_GUIDE, (int)GuildTips.GuildType.OneKeyRepair);
        Engine.RunFrame(0.02f);
        Assert.Null(mUI.guildTipsPanel);
    }
}
