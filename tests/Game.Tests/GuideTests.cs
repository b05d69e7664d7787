using System.Collections.Generic;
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

    /// <summary>Records what reaches the UI root by message: the alerts and the messages between panels.</summary>
    class UiLog : MonoBehaviour
    {
        public List<string> Alerts = new List<string>();
        public List<InterSource.Msgparam> Messages = new List<InterSource.Msgparam>();

        void Alert(string text) { Alerts.Add(text); }

        void uiToui(object msg) { Messages.Add((InterSource.Msgparam)msg); }

        public bool Got(int type, object param) { return Messages.Exists(m => m.msgType == type && Equals(m.param, param)); }
    }

    static readonly byte[] Png = System.Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8z8DwHwAFBQIAX8jx0gAAAABJRU5ErkJggg==");

    static void Cached(string url)
    {
        Global.WriteBytes(Global.APP_Path + "/cache/" + url, Png);
    }

    public override void Dispose()
    {
        mNet.Dispose();
        base.Dispose();
    }

    /// <summary>Waits for a request with this id and these fields.</summary>
    void Request(int cmd, params object[] fields)
    {
        byte[] body = TcpGameServer.Encode(fields);
        List<TcpGameServer.Frame> found = null;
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
        mNet.Client.mSkillDesp[401] = new InterSkillDef { skill_id = 401, L1_train = 50, L2_train = 200 };
        mNet.Client.mSkillDesp[402] = new InterSkillDef { skill_id = 402 };
    }

    [Fact]
    public void SkillRowsShowLevelAndExpOrHowTheSkillIsLearnt()
    {
        SkillTables();
        Cached("data/s/skill401.jpg");
        Skill panel = Placeholder.Create("skill").GetComponent<Skill>();
        Engine.RunFrame(0.02f);
        Engine.RunFrame(0.02f);
        Assert.Equal(new[] { "1_100", "2_401", "3_402", "4_404", "5_414" }, panel.ItemArr.Select(i => i.name));
        skillItem fire = panel.ItemArr[1];
        Assert.Equal("Lv.2", fire.uLevel.text);
        Assert.Equal("0/200", fire.uExpNum.text);
        Assert.True(fire.Exp.gameObject.activeSelf);
        Assert.Equal("[00ff00]Lv.1 已经达到最高级[-]", panel.ItemArr[0].uLevel.text);
        Assert.False(panel.ItemArr[2].Exp.gameObject.activeSelf);
        Assert.Equal("[ff0000]16级自动学习[-]", panel.ItemArr[3].uLevel.text);
        Assert.Equal("BOSS掉落或商城获得", panel.ItemArr[4].uLevel.text);
        Assert.Equal("zhong", panel.ItemArr[4].Skill_Type.spriteName);
        Assert.Equal("pei", fire.Skill_Type.spriteName);
        Assert.NotNull(fire.spr.mainTexture);
        Assert.False(fire.mLoading.activeSelf);
        Assert.True(panel.ItemArr[3].mLoading.activeSelf);

        fire.init(new SkillDetail { mSkillID = 401, mSkillName = "小炎球术", mIsActive = true, mSkillType = 1, mSkillLevel = 2, mCurExp = 50, mMaxExp = 200 }, panel.transform);
        Assert.Equal(0.25f, fire.Exp.value);
        Assert.Equal("50/200", fire.uExpNum.text);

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
        NewDialogButton b = dialog.GetComponent<NewDialogControllerSpecial>().AddButton("npc_buy_1_FlyEffect", "btn_text_buy", "买", "btn_bg_red", "点这里");
        Assert.Same(b.GameUI, b.mTextImg.atlas);
        Assert.Equal("btn_text_buy", b.mTextImg.spriteName);
        Assert.Equal("btn_bg_red", b.mBg.spriteName);
        UILabel hint = dialog.GetComponent<FontTest>().mLabelList.Single();
        Assert.Equal("点这里", hint.text);
        Assert.Equal(30, hint.fontSize);
        Assert.Equal(60, hint.transform.localPosition.y - b.mlabel.transform.localPosition.y);
        Assert.Equal(b.mBg.width + 10, b.mGuideTex.width);
        float top = b.mGuideArrow.transform.localPosition.y;
        List<float> ys = new List<float>();
        RunUntil(() => { ys.Add(b.mGuideArrow.transform.localPosition.y); return false; }, 40);
        Assert.Equal(top - 20, ys.Min(), 1);
        Assert.Equal(top, ys.Skip(20).Max(), 1);

        b.gameObject.SendMessage("OnClick");
        Assert.True(Global.mGameReceive.GetComponent<XmlDataParse>().FlyEffect.activeSelf);
        Request((int)InterMsgId.ID_CMD_NPC_TALK, 12, "npc_buy_1");
        Assert.False(b.mGuideTex.gameObject.activeSelf);
        Engine.RunFrame(0.02f);
        Assert.True(dialog == null && mUI._dialogControllerSpecial == null);
    }

    [Fact]
    public void StrongerRowShowsItsStarsAndFollowsItsLink()
    {
        IWantBeStrongRow row = Placeholder.Create("row").GetComponent<IWantBeStrongRow>();
        Engine.RunFrame(0.02f);
        row.Init("提升装备强化_4_1_1_<qianghua_open>");
        Assert.Equal("提升装备强化", row.labelText.text);
        Assert.Equal(new[] { true, true, true, true, false }, row.starList.Select(s => s.activeSelf));
        row.OnGoTo();
        Request((int)InterMsgId.ID_CMD_NPC_TALK, 0, "qianghua_open");
        Assert.Equal(2, mUI.isNeedToReOpenIWantBeStrongFlag);

        row.Init("修理装备_2_4_0_<local_repairshop_panel>");
        row.OnGoTo();
        Assert.True(mLog.Got(13062, "OneKeyRepair"));
        Assert.Equal(1, PlayerPrefs.GetInt("mOneKeyRepairTips" + mNet.Client.mMainCharacter.mName));

        row.Init("每日签到_1_2_0_<sign>");
        row.OnGoTo();
        Assert.Single(mLog.Messages);
        Assert.Single(mNet.Server.Received, f => f.Cmd == (int)InterMsgId.ID_CMD_NPC_TALK);
    }

    [Fact]
    public void SeatShowsTheInspectedPlayersGearAndOpensPlayerOrAward()
    {
        ImperialHegemony ih = Placeholder.Create("ih").GetComponent<ImperialHegemony>();
        mUI.impHegemonyPanel = ih.gameObject;
        for (int i = 0; i < ih.mCharacters.Count; i++)
        {
            ih.mCharacters[i].imperialHegemony = ih;
            ih.mCharacters[i].charType = (IHCharacter.CharType)i;
        }
        ih.helpPanel.SetActive(false);
        Engine.RunFrame(0.02f);
        InterGhost ghost = new InterGhost { mName = "张三", mGhostGender = 200 };
        ghost.mInfoItems[-6] = new InterItem { mTypeID = 30001, mPosition = -6 };
        ghost.mInfoItems[-4] = new InterItem { mTypeID = 30002, mPosition = -4 };
        mNet.Client.mMap.mMiniGhosts[10023] = ghost;
        mNet.Client.mItemDesp2[30001] = new InterItemDef { mTypeID = 30001, mInnerID = 5 };
        mNet.Client.mItemDesp2[30002] = new InterItemDef { mTypeID = 30002, mInnerID = 6 };
        string cloth = "data/in/" + ToolsID2String.tran(5) + ".png", weapon = "data/in/" + ToolsID2String.tran(6) + ".png";
        Cached(cloth);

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

        lord.gameObject.SendMessage("OnClick");
        Assert.True(mLog.Got((int)UIMessageDef.UI_OPEN_IMPERIALHEGEMONYPLAYER, "张三"));
        ih.mCharacters[1].gameObject.SendMessage("OnClick");
        Assert.Single(mLog.Messages);
        mNet.Client.mMainCharacter.mName = "张三";
        ih.mCharacters[1].gameObject.SendMessage("OnClick");
        Assert.True(mLog.Got((int)UIMessageDef.UI_OPEN_RIGHTAWARDWINDOW, "FromIH"));
    }

    [Fact]
    public void EventTipBecomesColourMarkupThenFadesAndCloses()
    {
        ActivityTips tip = Placeholder.Create("tip").GetComponent<ActivityTips>();
        mUI.activityTipsPanel = tip.gameObject;
        tip.AliveTime = 1;
        Engine.RunFrame(0.02f);
        tip.AddAcitivityTips("世界BOSS<font color='#ff0000'>赤月恶魔</font>已刷新<br>速去击杀", true);
        Assert.Equal("[f9ee1c]世界BOSS[ff0000]赤月恶魔[-]已刷新\n速去击杀[-]", tip.label.text);
        Assert.Equal(210, tip.panel.transform.localPosition.y);
        RunUntil(() => Time.time > 1.3f);
        Assert.InRange(tip.panel.alpha, 0.1f, 0.9f);
        Assert.True(RunUntil(() => mLog.Got(4867, true), 100));
    }
}
