using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class StartTests : Fixture
{
    const string Phone = "com.brivania.library.SupportClass";

    GameMain Launch(params string[] servers)
    {
        File.WriteAllLines(Path.Combine(Temp, "serverlist.txt"), servers);
        return Spawn<GameMain>("GameMain");
    }

    [Fact]
    public void StartPicksTheFirstServerThatAnswersAndTheSavedWheelSlotsGetTheirIconsFromIt()
    {
        PlayerPrefs.SetString("RotarySet", "401|0|-1|0,0|0|0|0");
        Launch(DeadAddress() + " 1", Web + " 2");
        Assert.True(RunUntil(() => Global.GetBestIP() != null));
        Assert.Equal(Web, Global.GetBestIP());
        RotaryButton slot = Global.uiMsgReceive.Rotary.ButtonTrans[0];
        Assert.Equal(401, slot.ButtonID);
        Assert.True(RunUntil(() => slot.Maskbg.mainTexture != null));
    }

    [Fact]
    public void NoServerAnsweringIsReportedNotACrash()
    {
        StringWriter err = new StringWriter();
        TextWriter old = System.Console.Error;
        System.Console.SetError(err);
        try
        {
            Launch(DeadAddress() + " 1", DeadAddress() + " 2");
            Assert.True(RunUntil(() => err.ToString().Contains("no server answers")));
        }
        finally { System.Console.SetError(old); }
        Assert.Null(Global.GetBestIP());
    }

    [Fact]
    public void UpdateCheckHandsTheFeedForItsChannelToThePhone()
    {
        AndroidJavaObject.SetAnswer(Phone, "A_GetUpdateUrl", "http://" + Web + "/update.xml");
        Launch(Web + " 2");
        Assert.True(RunUntil(() => AndroidJavaObject.Calls.Exists(c => c.Contains("A_CheckUpdate"))));
        Assert.Contains(Phone + ".A_CheckUpdate(1.0.1, http://127.0.0.1:8080/download/game.apk, New skills and fixes)", AndroidJavaObject.Calls);
    }

    [Fact]
    public void FeedWithoutTheChannelsUrlHandsNothing()
    {
        AndroidJavaObject.SetAnswer(Phone, "A_GetUpdateUrl", "http://" + Web + "/update.xml");
        MonoBehaviour host = Spawn<GameMain>();
        SDKApi.update(host, "other");
        RunUntil(() => false, 200);
        Assert.DoesNotContain(AndroidJavaObject.Calls, c => c.Contains("A_CheckUpdate"));
    }

    [Fact]
    public void OtherCallsReachThePhoneWithTheirArgumentsAndReturnItsAnswers()
    {
        AndroidJavaObject.SetAnswer(Phone, "A_GetVersion", "2.3");
        AndroidJavaObject.SetAnswer(Phone, "A_GetBattery", 0.5f);
        Assert.Equal("2.3", SDKApi.getVersion());
        Assert.Equal(0.5f, SDKApi.getBatteryPercent());
        SDKApi.setNotifyEnabled(true);
        SDKApi.addNotifyAt(8, 30, "t", "c");
        SDKApi.addNotifyAfter("t", "c", 15);
        SDKApi.clearOnceTimeNotify();
        SDKApi.showAllNotify();
        SDKApi.U3D_SendToAndroid("Vibrate", 3);
        Assert.Equal(new List<string> {
            Phone + ".A_GetVersion()", Phone + ".A_GetBattery()", Phone + ".A_SetNotifyEnabled(True)",
            Phone + ".A_AddNotifyAt(8, 30, t, c)", Phone + ".A_AddNotifyAfter(t, c, 15)", Phone + ".A_ClearAfterNotify()",
            Phone + ".A_ShowAllNotify()", "com.unity3d.player.UnityPlayer.currentActivity()",
            "com.unity3d.player.UnityPlayer.currentActivity.Vibrate(3)" }, AndroidJavaObject.Calls);
    }

    [Fact]
    public void TryAllUrlsCallsSuccessOnceWithTheFirstAnswer()
    {
        List<WWW> ok = new List<WWW>();
        List<WWW> failed = null;
        string[] urls = { "http://" + DeadAddress() + "/", "http://" + Web + "/update.xml", "http://" + Web + "/" };
        new TryAllUrls(Spawn<GameMain>(), urls, null, w => ok.Add(w), l => failed = l).Connect();
        RunUntil(() => ok.Count > 0);
        RunUntil(() => false, 50);
        Assert.Single(ok);
        Assert.Contains("<version>1.0.1</version>", ok[0].text);
        Assert.Null(failed);
    }

    [Fact]
    public void TryAllUrlsReportsEveryFailedRequest()
    {
        List<WWW> failed = null;
        string[] urls = { "http://" + DeadAddress() + "/", "http://" + Web + "/missing.txt" };
        new TryAllUrls(Spawn<GameMain>(), urls, null, w => Assert.Fail("no success expected"), l => failed = l).Connect();
        Assert.True(RunUntil(() => failed != null));
        Assert.Equal(2, failed.Count);
        Assert.All(failed, w => Assert.NotNull(w.error));
    }
}
