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
        Global.mUIReceive = Placeholder.Create("UI Root");
        Global.uiMsgReceive = mUI = Global.mUIReceive.GetComponent<UIMsgReceive>();
        Global.netload = Spawn<NetLoaderMaster>("start");
        Global.mBestIP = Web;
        ShortcutBarController.PanelStatus = 1;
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

    void Request(int cmd, params object[] fields)
    {
        Assert.Equal(TcpGameServer.Encode(fields), mNet.Server.WaitFor(cmd).Last().Body);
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
}
