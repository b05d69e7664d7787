/*
 * Starts the game against a real TCP game server and a web server that serves a temporary copy of
 * www, so that skill tables, their version file and icons are fetched over the network. Launch
 * resets the engine and the static skill tables before each start, so a test can start several
 * times in a row. The tests check the version-based cache and the refetch of a table whose
 * download failed, the refusal of a version that is not a number, the loaded descriptions and
 * SkillUtil's rules, and an icon download that ends in a UI call and cached bytes.
 */
using System.Collections.Generic;
using System.IO;
using GameServerStub;
using InterMsg;
using InterSource;
using UnityEngine;
using Xunit;

public class SkillTests : Fixture
{
    /// <summary>
    /// Added to the UI receiver; records each object passed to dataLoadOk, which the icon test
    /// expects the downloader to call.
    /// </summary>
    class UIRecorder : MonoBehaviour
    {
        public readonly List<object> Got = new List<object>();
        void dataLoadOk(object data) { Got.Add(data); }
    }

    readonly TcpGameServer mGame = new TcpGameServer();
    readonly WebServer mWeb;
    readonly string mServed;

    public SkillTests()
    {
        // A copy of www, so that a test can change the served version.
        string www = Path.Combine(Repo, "www");
        mServed = Path.Combine(Temp, "www");
        foreach (string f in Directory.GetFiles(www, "*", SearchOption.AllDirectories))
        {
            string to = Path.Combine(mServed, Path.GetRelativePath(www, f));
            Directory.CreateDirectory(Path.GetDirectoryName(to));
            File.Copy(f, to);
        }
        // Both servers start on port 0, so the system picks free ports; Launch reads them back for
        // the server list.
        mWeb = new WebServer(mServed);
        mWeb.Start(0);
        mGame.Start(0);
    }

    public override void Dispose()
    {
        // The base fixture is torn down before the servers stop.
        base.Dispose();
        mWeb.Stop();
        mGame.Stop();
    }

    void Launch()
    {
        // The skill tables are static, so they are cleared here; without that a second start would
        // find them already filled and could not show a cache hit or a failed load.
        Engine.Reset();
        if (Global.mInterClient != null) Global.mInterClient.Closed();
        Global.mInterClient = null;
        SkillParam.data = null;
        SkillParam.SkillRelations.Clear();
        SkillParam.suitEffectData.Clear();
        SkillParam.skillAdvance.Clear();
        // Only this key is removed, so that the first test can see that loading adds it again.
        SkillParam.SkillName.Remove("4101");
        // Requests is filled from the server's threads, so it is cleared under its own lock.
        lock (mWeb.Requests) mWeb.Requests.Clear();
        // The client reads this file to find the web and game ports.
        File.WriteAllText(Path.Combine(Temp, "serverlist.txt"), "127.0.0.1:" + mWeb.Port + " " + mGame.Port);
        Spawn<GameMain>("GameMain");
    }

    bool Loaded()
    {
        // All four skill tables must be filled and the downloads finished before a test may read
        // them.
        return RunUntil(() => Global.mInterClient != null && Global.mInterClient.mSkillDesp.ContainsKey(412) && SkillParam.data != null
            && SkillParam.SkillRelations.Count > 0 && SkillParam.skillAdvance.Count > 0 && Global.netload.mLoadOk);
    }

    [Fact]
    public void SkillTablesLoadAtStartAndAreCachedByVersion()
    {
        Launch();
        Assert.True(Loaded());
        // Row 3 of the table belongs to skill 412; its seven columns are checked as loaded.
        Assert.Equal(4, Global.mInterClient.mSkillDesp.Count);
        Assert.Equal(new[] { 412, 0, 30, 35, 0, 40, 20 }, new[] { SkillParam.data[3, 0], SkillParam.data[3, 1], SkillParam.data[3, 2],
            SkillParam.data[3, 3], SkillParam.data[3, 4], SkillParam.data[3, 5], SkillParam.data[3, 6] });
        Assert.Equal(401, SkillParam.SkillRelations[4101]);
        Assert.Equal("DisplayEffectOwnerFlyTarget", SkillParam.suitEffectData[4101]);
        Assert.Equal("烈焰火球", SkillParam.SkillName["4101"]);
        Assert.Equal("灵力护盾", SkillParam.SkillName["412"]);
        Assert.Equal("火球强化", Global.mInterClient.mSkillSuitName[4101]);
        Assert.Equal(new[] { "401", "402", "404", "405", "407" }, SkillParam.skillAdvance[101]);
        string cache = Global.APP_Path + "/cache/data/magicdefnew/";
        foreach (string f in new[] { "magicdefver.txt", "magicdef.json", "Skilldata.json", "SuitSkillData.json", "skillLoadAf.json", "vda/e.vda" })
            Assert.True(File.Exists(cache + f), f);

        // A second start with the same version fetches only the root and the version file;
        // everything else comes from the cache.
        Launch();
        Assert.True(Loaded());
        Assert.Equal(new[] { "GET /", "GET /asset/magicdefnew/magicdefver.txt" }, mWeb.Requests);

        // Raising the served version makes the next start download the tables again and store the
        // new version.
        File.WriteAllText(Path.Combine(mServed, "asset/magicdefnew/magicdefver.txt"), "2");
        Launch();
        Assert.True(Loaded());
        Assert.Contains("GET /asset/magicdefnew/magicdef.json", mWeb.Requests);
        Assert.Equal("2", File.ReadAllText(cache + "magicdefver.txt"));
    }

    [Fact]
    public void ATableThatFailedOnAnUpdateIsFetchedAgainOnTheNextStart()
    {
        Launch();
        Assert.True(Loaded());
        string served = Path.Combine(mServed, "asset/magicdefnew/");
        File.WriteAllText(served + "magicdefver.txt", "2");
        // One table disappears from the server while the version rises, so that update fails for
        // that table alone.
        File.Move(served + "Skilldata.json", served + "Skilldata.off");
        Launch();
        Assert.True(RunUntil(() => { lock (mWeb.Requests) return Global.mInterClient != null && Global.mInterClient.mSkillDesp.ContainsKey(412)
            && Global.netload.mLoadOk && mWeb.Requests.Contains("GET /asset/magicdefnew/Skilldata.json"); }));
        // Keeps running for a while, so that a late fill of the table would show up before the
        // null check.
        RunUntil(() => false, 100);
        Assert.Null(SkillParam.data);

        File.Move(served + "Skilldata.off", served + "Skilldata.json");
        // With the version left unchanged, the failed table is still requested again on the next
        // start.
        Launch();
        Assert.True(Loaded());
        Assert.Contains("GET /asset/magicdefnew/Skilldata.json", mWeb.Requests);
        Assert.Equal(412, SkillParam.data[3, 0]);
    }

    [Fact]
    public void AVersionThatIsNoNumberRaisesTheAlertAndLoadsNothing()
    {
        // A version file with HTML in it raises the server error toast, and no skill descriptions
        // are loaded.
        File.WriteAllText(Path.Combine(mServed, "asset/magicdefnew/magicdefver.txt"), "<html>busy</html>");
        Launch();
        Assert.True(RunUntil(() => System.Array.Exists(Global.uiMsgReceive.Windows.GetComponentsInChildren<Toast>(), t => t.mLabels[0].text == "服务器异常，请联系管理员！")));
        Assert.Empty(Global.mInterClient.mSkillDesp);
    }

    [Fact]
    public void SkillDescriptionFollowsLevelAndOwnership()
    {
        Launch();
        Assert.True(Loaded());
        SkillDefLoader loader = new SkillDefLoader();
        Assert.Equal("在目标处燃起火墙，灼烧踏入的敌人", loader.GetSkillDescription(409, 1));
        Assert.Equal("对目标造成10点火焰伤害，附加2点", loader.GetSkillDescription(401, 1));
        // Giving the player skill 409 is what the level-2 check runs after.
        Global.mInterClient.mMainCharacter.mSkills[409] = new InterSkill { mTypeID = 409 };
        Assert.Equal("在目标处燃起火墙，每秒造成24点火焰伤害，持续8秒", loader.GetSkillDescription(409, 2));
        Assert.Equal("BOSS掉落技能书升至4级", loader.GetSkillDescription(401, 3));
        // A level beyond the table and an unknown skill both give an empty string.
        Assert.Equal("", loader.GetSkillDescription(401, 5));
        Assert.Equal("", loader.GetSkillDescription(999, 1));
    }

    [Fact]
    public void SkillRulesFollowJobOwnershipAndTable()
    {
        Launch();
        Assert.True(Loaded());
        InterCharacter me = Global.mInterClient.mMainCharacter;
        // Job 101 owns 409 and 800 but not 107; job 100 owns 107 but not 409.
        me.mJob = 101;
        Assert.True(SkillUtil.IsMyJobSkill(409) && SkillUtil.IsMyJobSkill(800));
        Assert.False(SkillUtil.IsMyJobSkill(107));
        me.mJob = 100;
        Assert.True(SkillUtil.IsMyJobSkill(107));
        Assert.False(SkillUtil.IsMyJobSkill(409));
        Assert.False(SkillUtil.HaveUtimateSkill());
        // Owning 414, an ultimate skill, is what makes HaveUtimateSkill true.
        me.mSkills[414] = new InterSkill { mTypeID = 414 };
        Assert.True(SkillUtil.IsHasSkill(414) && SkillUtil.HaveUtimateSkill() && SkillUtil.IsUtimateSkill(414));
        Assert.False(SkillUtil.IsHasSkill(401) || SkillUtil.IsUtimateSkill(412) || SkillUtil.IsFirstGetZhudongjineng(409));
        Assert.True(SkillUtil.IsFirstGetZhudongjineng(401));
        // 4 is the top level of 401; 3 is not, and an unknown skill never counts as at its
        // maximum.
        Assert.True(SkillUtil.IsMaxLevel(401, 4));
        Assert.False(SkillUtil.IsMaxLevel(401, 3) || SkillUtil.IsMaxLevel(999, 1));
    }

    [Fact]
    public void AnIconDownloadsThenTheUIIsToldAndTheBytesAreCached()
    {
        Launch();
        UIRecorder ui = Global.mUIReceive.AddComponent<UIRecorder>();
        // The download cannot start until a best server address is known.
        Assert.True(RunUntil(() => Global.GetBestIP() != null));
        // The first call finds nothing cached, returns null and starts the download; the UI is
        // later told with the type and path.
        Assert.Null(Global.netload.LoadData("data/s/skill401.jpg", 1033));
        Assert.True(RunUntil(() => ui.Got.Count > 0));
        NetData got = (NetData)ui.Got[0];
        Assert.Equal(1033, got.type);
        Assert.Equal("data/s/skill401.jpg", got.url);
        // The second call returns the bytes now cached, identical to the served file.
        byte[] bytes = Global.netload.LoadData("data/s/skill401.jpg", 1033);
        Assert.Equal(File.ReadAllBytes(Path.Combine(mServed, "data/s/skill401.jpg")), bytes);
        Assert.NotNull(Global.byte2texture(bytes));
    }
}
