using System.Collections.Generic;
using System.IO;
using System.Linq;
using GameServerStub;
using InterMsg;
using InterPacket;
using InterSource;
using UnityEngine;
using Xunit;

/// <summary>The map's jobs, from the server stand-in's messages to a client the start connected; the local player is 1.</summary>
public class MapTests : Fixture
{
    /// <summary>
    /// Skill data and relations are static and outlive a test. Clearing them and then waiting for
    /// 4101 proves the data came from this start.
    /// </summary>
    public MapTests()
    {
        DisplayMap.mUsePlayerLast = false;
        SkillParam.data = null;
        SkillParam.SkillRelations.Clear();
        StartGame();
        Assert.True(RunUntil(() => SkillParam.data != null && SkillParam.SkillRelations.ContainsKey(4101)));
        // The main character record comes before its map entry, so id 1 is already the local
        // player when it appears.
        Send(InterMsgId.ID_CMD_MAIN_CHARACTER, 1, "me", 1, 200, 30, 0, 500, 500, 100, 100, 0, 0, 0, 0, 0);
        Enter(1, 501, "me", 10, 10);
    }

    DisplayObjectPlayer Enter(int id, int type, string name, int x, int y, int hp = 100, int gender = 200, int cloth = 1, int weapon = 0,
        int wing = 0, int wingItem = 0, string title = "", string guild = "", int insignia = 0, int gemstone = 0)
    {
        Send(InterMsgId.ID_CMD_MAP_ENTER, id, type, name, x, y, 4, hp, 100, gender, cloth, weapon, wing, 0, wingItem, title, guild, 0x3399FF,
            insignia, gemstone);
        // The name check makes a second entry for an id already on the map wait for the new object
        // instead of returning the old one.
        Assert.True(RunUntil(() => Player(id) != null && Player(id).mName == name));
        return Player(id);
    }

    static DisplayObjectPlayer Player(int id)
    {
        return DisplayEffect.FindPlayer((uint)id);
    }

    void Cast(int id, int skill, int target, int x = 0, int y = 0)
    {
        // Skill ids under 400 are sent as a plain attack, the rest as magic.
        int action = skill < 400 ? (int)ActionType.ATTACK : (int)ActionType.MAGIC;
        Send(InterMsgId.ID_CMD_MAP_SKILL, id, action, 2, skill, 0, target, x, y);
    }

    static Vector3 At(DisplayObjectPlayer p)
    {
        return p.transform.localPosition;
    }

    [Fact]
    public void CharacterEntersWalksRunsAndLeaves()
    {
        DisplayObjectPlayer wolf = Enter(7, (int)E_OBJECT_TYPE.MONSTER, "wolf", 5, 5, hp: 50);
        RunUntil(() => false, 2);
        // Cells are 48 wide and 32 high, with y growing downward: cell (5,5) is (240,-160), (6,5)
        // has x 288, and (6,6) has y -192.
        Assert.Equal(new Vector3(240, -160, 0), At(wolf));
        Assert.Equal("wolf", wolf.mTextName.text);
        Assert.True(wolf.mSpritHp.gameObject.activeSelf);
        // hp 50 of the max of 100 that Enter always sends fills half the bar.
        Assert.Equal(0.5f, wolf.mSpritHp.value);
        // A monster entering does not take the target away from the local player.
        Assert.Same(Player(1), DisplayMap.mTarget);

        Send(InterMsgId.ID_CMD_MAP_MOVE, 7, (int)ActionType.WALK, 2, 6, 5);
        Assert.True(RunUntil(() => wolf.IsMove()));
        RunUntil(() => false, 6);
        // Six frames into a one-cell walk, the wolf is strictly between x 240 and 288.
        Assert.InRange(At(wolf).x, 241, 287);
        Assert.Equal(2, wolf.mPlayer.Direction);
        Assert.Equal(DisplayGameObject.actionid_walk, wolf.mPlayer.Action);
        Assert.True(RunUntil(() => !wolf.IsMove()));
        RunUntil(() => false, 1);
        Assert.Equal(new Vector3(288, -160, 0), At(wolf));

        Send(InterMsgId.ID_CMD_MAP_MOVE, 7, (int)ActionType.RUN, 4, 6, 6);
        Assert.True(RunUntil(() => wolf.IsMove()));
        int frames = 0;
        while (wolf.IsMove() && frames++ < 100) Engine.RunFrame(0.02f);
        // At 0.02 s a frame, a one-cell run lasts 15 to 17 frames.
        Assert.InRange(frames, 15, 17);
        RunUntil(() => false, 1);
        Assert.Equal(new Vector3(288, -192, 0), At(wolf));
        Assert.Equal(4, wolf.mPlayer.Direction);

        Send(InterMsgId.ID_CMD_MAP_LEAVE, 7);
        // wolf == null relies on Unity's == for destroyed objects. The ghost entry, keyed by the
        // id as a string, must go too.
        Assert.True(RunUntil(() => Player(7) == null && wolf == null));
        Assert.False(Global.mInterClient.mMap.mGhosts.ContainsKey("7"));
    }

    [Theory]
    [InlineData(402, "DisplayEffectMCOwner", 0, 15)]
    [InlineData(401, "DisplayEffectOwnerFlyTarget", 7, 31)]
    [InlineData(4101, "DisplayEffectOwnerFlyTarget", 7, 31)]
    [InlineData(107, "DisplayEffectFly", 7, 15)]
    [InlineData(409, "DisplayEffectFireWall", 0, 431)]
    [InlineData(404, "DisplayEffectHallFire", 0, 16)]
    [InlineData(403, "DisplayEffectOwnerPosition", 0, 31)]
    [InlineData(501, "DisplayEffectOwnerTarget", 7, 30)]
    [InlineData(514, "DisplayEffectWaitFlyPosition", 0, 32)]
    [InlineData(602, "DisplayEffectLevelUp", 0, 30)]
    [InlineData(10000, "DisplayEffectLaunchedMount", 0, 22)]
    public void SkillEffectIsBuiltPlaysOverFramesAndEnds(int skill, string effect, int target, int expectedFrames)
    {
        DisplayObjectPlayer me = Player(1);
        Enter(7, (int)E_OBJECT_TYPE.MONSTER, "wolf", 14, 10);
        Cast(1, skill, target, 12, 10);
        Assert.True(RunUntil(() => DisplayMap.mPlayingEffects.Exists(e => e.GetType().Name == effect)));
        HashSet<string> drawn = new HashSet<string>();
        int frames = 0;
        // Errors collects logged text, so an exception that is caught and logged during the effect
        // still fails the test.
        Assert.DoesNotContain("Exception", Errors(() =>
        {
            while (DisplayMap.mPlayingEffects.Count > 0 && frames++ < 1000)
            {
                Engine.RunFrame(0.02f);
                foreach (tk2dSprite s in Object.FindObjectsOfType<tk2dSprite>())
                    if (s.Collection != null && s.Collection.name.StartsWith("e/")) drawn.Add(s.Collection.name);
            }
        }));
        Assert.Empty(DisplayMap.mPlayingEffects);
        // Frame counts are exact at 0.02 s per frame, so any change in an effect's length shows
        // here.
        Assert.Equal(expectedFrames, frames);
        // At least one frame drew from the skill's own sprite collection under e/<skill>/.
        Assert.Contains(drawn, n => n.StartsWith("e/" + skill + "/"));
        Assert.Empty(me.mEffects);
        // Pooled flights are handed back inactive, not destroyed.
        Assert.DoesNotContain(Object.FindObjectsOfType<DisplayEffectMapFly>(), m => m.gameObject.activeSelf);
    }

    [Fact]
    public void FlightArrivesAtItsTargetWithItsLastFrame()
    {
        DisplayObjectPlayer wolf = Enter(7, (int)E_OBJECT_TYPE.MONSTER, "wolf", 14, 10);
        Cast(1, 107, 7, 14, 10);
        Assert.True(RunUntil(() => DisplayMap.mPlayingEffects.Count > 0));
        Vector3 last = Vector3.zero;
        while (DisplayMap.mPlayingEffects.Count > 0)
        {
            Engine.RunFrame(0.02f);
            foreach (DisplayEffectMapFly fly in Object.FindObjectsOfType<DisplayEffectMapFly>())
                if (fly.gameObject.activeSelf) last = fly.transform.localPosition;
        }
        Assert.Equal((At(wolf).x, At(wolf).y), (last.x, last.y));
    }

    [Fact]
    public void FlightOfACasterThatLeftDuringItsCastEndsAndGoesBackToThePool()
    {
        Enter(7, (int)E_OBJECT_TYPE.MONSTER, "wolf", 14, 10);
        Cast(7, 401, 1);
        Assert.True(RunUntil(() => DisplayMap.mPlayingEffects.Count > 0));
        Send(InterMsgId.ID_CMD_MAP_LEAVE, 7);
        Assert.True(RunUntil(() => Player(7) == null));
        // With its caster gone the flight keeps playing, but it must still end within 300 frames
        // and without an exception.
        Assert.DoesNotContain("Exception", Errors(() => Assert.True(RunUntil(() => DisplayMap.mPlayingEffects.Count == 0, 300))));
        Assert.DoesNotContain(Object.FindObjectsOfType<DisplayEffectMapFly>(), m => m.gameObject.activeSelf);
    }

    [Fact]
    public void OthersEnteringBeforeTheLocalPlayerWaitForItsMapWithTheirLaterMovesAndHits()
    {
        // With the local player gone, the entries, hits and moves that follow have no map to land
        // on. They must still apply once it enters again.
        Send(InterMsgId.ID_CMD_MAP_LEAVE, 1);
        Assert.True(RunUntil(() => DisplayMap.mTarget == null));
        Assert.DoesNotContain("Exception", Errors(() =>
        {
            Send(InterMsgId.ID_CMD_MAP_ENTER, 7, 501, "rival", 12, 10, 6, 100, 100, 200, 1, 0, 0, 0, 0, "", "", 0, 0, 0);
            Send(InterMsgId.ID_CMD_MAP_ENTER, 8, 501, "passer", 13, 10, 6, 100, 100, 200, 1, 0, 0, 0, 0, "", "", 0, 0, 0);
            Send(InterMsgId.ID_CMD_MAP_HP, 7, 80, 100, -20, 1, (int)ServerCode.SERVER_NOTIFY_POWERHIT);
            Send(InterMsgId.ID_CMD_MAP_HP, 7, 80, 100, 0, 1, (int)ServerCode.SR_MISS);
            Send(InterMsgId.ID_CMD_MAP_MOVE, 7, (int)ActionType.WALK, 2, 11, 9);
            Send(InterMsgId.ID_CMD_MAP_LEAVE, 8);
            RunUntil(() => false, 20);
            Enter(1, 501, "me again", 10, 10);
        }));
        DisplayObjectPlayer rival = Player(7);
        // Only the last hp and the last move sent should show. The leave of 8 must be kept as
        // well.
        Assert.Equal((80, 11, 9, 2), (rival.mCurHp, rival.mLogicPositionX, rival.mLogicPositionY, rival.mPlayer.Direction));
        Assert.Null(Player(8));
        Assert.Same(Player(1), DisplayMap.mTarget);
    }

    [Fact]
    public void MapChangeEndsTheEffectsAndTheFireWallCellsAndTheFlightGoBackToThePool()
    {
        Enter(7, (int)E_OBJECT_TYPE.MONSTER, "wolf", 14, 10);
        Cast(1, 409, 0, 12, 10);
        // A fire wall uses five flights, and the monster's 107 adds a sixth.
        Assert.True(RunUntil(() => Object.FindObjectsOfType<DisplayEffectMapFly>().Count(m => m.gameObject.activeSelf) == 5));
        Cast(7, 107, 1);
        Assert.True(RunUntil(() => Object.FindObjectsOfType<DisplayEffectMapFly>().Count(m => m.gameObject.activeSelf) == 6));
        DisplayEffectMapFly[] used = Object.FindObjectsOfType<DisplayEffectMapFly>();
        Enter(1, 501, "me on a new map", 30, 30);
        Assert.Empty(DisplayMap.mPlayingEffects);
        Assert.DoesNotContain(Object.FindObjectsOfType<DisplayEffectMapFly>(), m => m.gameObject.activeSelf);
        Cast(1, 409, 0, 32, 30);
        Assert.True(RunUntil(() => Object.FindObjectsOfType<DisplayEffectMapFly>().Count(m => m.gameObject.activeSelf) == 5));
        // After the map change the same pooled objects are reused, so no new flight is made for
        // the second wall.
        Assert.Subset(new HashSet<DisplayEffectMapFly>(used), new HashSet<DisplayEffectMapFly>(Object.FindObjectsOfType<DisplayEffectMapFly>()));
    }

    [Fact]
    public void OwnCastStartsTheCooldownWhichReachesTheUIAndEndsClearingTheShield()
    {
        UiLog ui = Global.mUIReceive.AddComponent<UiLog>();
        for (int i = 0; i < SkillParam.data.GetLength(0); i++)
            if (SkillParam.data[i, 0] == 412) SkillParam.data[i, 2] = 3;
        DisplayObjectPlayer me = Player(1);
        Cast(1, 412, 0);
        Assert.True(RunUntil(() => ui.Messages.Count > 0));
        Assert.Equal((3332, 412, 3), (ui.Messages[0].msgType, (int)ui.Messages[0].param, ui.Messages[0].msgDirection));
        Assert.True(me.mMofadunbegin);
        Assert.True(me.MoFaDunEffect.activeSelf);
        Assert.True(CDTimeManager.CDList.ContainsKey(412));
        // The shield lasts exactly as long as the cooldown; both end together.
        Assert.True(RunUntil(() => !me.mMofadunbegin));
        Assert.False(CDTimeManager.CDList.ContainsKey(412));
        Assert.False(me.MoFaDunEffect.activeSelf);
    }

    [Fact]
    public void ALateEndOfARestartedCooldownLeavesTheNewCooldown()
    {
        CDTimeManager.Add(412, false);
        CDTime first = CDTimeManager.CDList[412];
        CDTimeManager.Add(412, false);
        // The first cooldown's end event fires after the restart and must not remove the newer
        // entry.
        first.CDOverEvent(null, null);
        Assert.True(CDTimeManager.CDList.ContainsKey(412) && CDTimeManager.CDList[412].IsEnterCD);
        // The cooldown list is static, so the entry is cleared for the tests that follow.
        CDTimeManager.ResetCDs(412);
    }

    [Fact]
    public void InjuryShowsTheNumberByItsFlagOnTheRightObjectAndDeathPlays()
    {
        DisplayObjectPlayer me = Player(1);
        DisplayObjectPlayer wolf = Enter(7, (int)E_OBJECT_TYPE.MONSTER, "wolf", 5, 5);
        DisplayObjectPlayer other = Enter(8, (int)E_OBJECT_TYPE.PLAYER, "other", 6, 5, weapon: 3, wing: 2);
        Send(InterMsgId.ID_CMD_MAP_HP, 7, 90, 100, -10, 1, (int)ServerCode.SERVER_NOTIFY_POWERHIT);
        Send(InterMsgId.ID_CMD_MAP_HP, 1, 500, 500, 0, 7, (int)ServerCode.SR_MISS);
        Send(InterMsgId.ID_CMD_MAP_HP, 7, 60, 100, -30, 1, (int)ServerCode.SERVER_NOTIFY_HIGHESTHIT);
        Send(InterMsgId.ID_CMD_MAP_HP, 7, 50, 100, -10, 1, (int)ServerCode.SERVER_NOTIFY_ENERGYHURT);
        Assert.True(RunUntil(() => wolf.mCurHp == 50));
        RisingText[] texts = Object.FindObjectsOfType<RisingText>();
        // Texts appear in the order the hits were sent: crit, miss, highest, then energy hurt.
        Assert.Equal(new[] { "CritPrefab(Clone)", "MissPrefab(Clone)", "HighestPrefab(Clone)", "TextPrefab(Clone)" }, texts.Select(t => t.name));
        Assert.Same(wolf._gameMsgReceive.Crit, texts[0].gameObject);
        Assert.Equal(RisingText.CutType.Double, texts[0].RisingCutType);
        Assert.Same(Global.uiMsgReceive._DisplayGround._LeftTopController.transform, texts[0].transform.parent);
        Assert.Equal(RisingText.CutType.Miss, texts[1].RisingCutType);
        // The miss is placed on me, the target of that message, 26.59 to the right of its
        // position.
        Assert.Equal(At(me).x + 26.59f, texts[1].transform.localPosition.x, 0);
        Assert.Equal((RisingText.CutType.Highest, 20f), (texts[2].RisingCutType, texts[2].transform.localScale.x));
        Assert.Equal("反弹: -10", texts[3].Label.text);
        Assert.Equal(At(wolf).x + 26.59f, texts[3].transform.localPosition.x, 0);

        for (int i = 0; i < 6; i++) Send(InterMsgId.ID_CMD_INJURY, 8, -1, 99 - i, 0);
        Assert.True(RunUntil(() => other.mCurHp == 94));
        // Six hits of 1 are sent, yet five "-1" texts are expected on screen.
        Assert.Equal(5, Object.FindObjectsOfType<RisingText>().Count(t => t.Label != null && t.Label.text == "-1"));

        Assert.True(other.Weapon_sprite.gameObject.activeSelf && other.Wing_sprite.gameObject.activeSelf);
        Send(InterMsgId.ID_CMD_DIE, 7, 0);
        Send(InterMsgId.ID_CMD_DIE, 8, 0);
        Assert.True(RunUntil(() => wolf.mState == DisplayObjectPlayer.STATE_DIE && other.mState == DisplayObjectPlayer.STATE_DIE));
        DisplayDieEffect death = Object.FindObjectOfType<DisplayDieEffect>();
        Assert.Same(wolf, death.mTarget);
        // A dying monster gets the death effect and loses its shadow. A dying player instead drops
        // weapon and wing a little later and keeps its clothing.
        Assert.False(wolf.ShadowTK2D.activeSelf);
        RunUntil(() => false, 20);
        Assert.False(other.Weapon_sprite.gameObject.activeSelf || other.Wing_sprite.gameObject.activeSelf);
        Assert.True(other.Clothing_sprite.gameObject.activeSelf);
        Assert.True(RunUntil(() => death == null));
    }

    [Fact]
    public void LocalPlayerMountsAndDismountsWithRequestsAndTheLaunchPlays()
    {
        DisplayObjectPlayer me = Player(1);
        Send(InterMsgId.ID_CMD_MAP_MOUNT, 1, 5, 2, 0);
        // Mounting the local player sends request 16375 with the encoded (1, 2, 5).
        Assert.True(RunUntil(() => Server.WaitFor(16375, 1, 0).Count > 0));
        Assert.Equal(TcpGameServer.Encode(1, 2, 5), Server.WaitFor(16375)[0].Body);
        Assert.True(me.IsOnMount());
        Assert.Contains(DisplayMap.mPlayingEffects, e => e is DisplayEffectLaunchedMount);
        Assert.True(RunUntil(() => DisplayMap.mPlayingEffects.Count == 0));
        Send(InterMsgId.ID_CMD_MAP_MOUNT, 1, 5, 2, 1);
        Assert.True(RunUntil(() => me.mSetectMount));

        Cast(1, 402, 0);
        // A magic cast while mounted first sends the dismount (2, 2, 5), then plays the cast with
        // the launch effect and the mount hidden.
        Assert.True(RunUntil(() => Server.WaitFor(16375, 1, 0).Exists(f => f.Body.SequenceEqual(TcpGameServer.Encode(2, 2, 5)))));
        Assert.True(RunUntil(() => me.mPlayer.Action == DisplayGameObject.actionid_magic));
        Assert.Contains(DisplayMap.mPlayingEffects, e => e is DisplayEffectLaunchedMount);
        Assert.False(me.Mount_sprite.gameObject.activeSelf);
    }

    [Fact]
    public void AppearanceUsesTheLowDetailSubstitutionsAndShowsTheHeadWidgets()
    {
        // mUsePlayerLast turns on substitutions: bare's cloth and weapon are replaced, while
        // winged's are kept.
        DisplayMap.mUsePlayerLast = true;
        DisplayObjectPlayer bare = Enter(8, 501, "bare", 3, 3, cloth: 33, weapon: 12, wing: 4);
        DisplayObjectPlayer winged = Enter(9, 501, "winged", 4, 3, gender: 201, cloth: 33, weapon: 12, wing: 4, wingItem: 110001,
            title: "1", guild: "Iron", insignia: 1234, gemstone: 6);
        Assert.Equal(new[] { 8, 40, 2, 0 }, bare.mPlayer.mDress);
        Assert.Equal(new[] { 33, 12, 2, 0 }, winged.mPlayer.mDress);

        Assert.True(RunUntil(() => winged.MedalSprite.gameObject.activeSelf && winged.isSetStar));
        Assert.Equal("1234", winged.MedalSprite.CurrentSpriteName);
        Assert.Equal("liuhe", winged.setStar.CurrentSpriteName);
        Assert.False(bare.MedalSprite.gameObject.activeSelf || bare.isSetStar);
        GameObject title = winged.headgearText["title"], guild = winged.headgearText["gangsName"];
        Assert.Equal("wulinmengzhu", title.GetComponent<tk2dSprite>().CurrentSpriteName);
        Assert.Equal("Iron", guild.GetComponent<UILabel>().text);
        // The guild colour 0x3399FF is 51/255, 153/255 and 255/255, that is (0.2, 0.6, 1).
        Assert.Equal(new Color(0.2f, 0.6f, 1f), guild.GetComponent<UILabel>().color);
        float name = winged.mTextName.transform.localPosition.y;
        // Head widgets stack upward: name, then guild, then title.
        Assert.True(name < guild.transform.localPosition.y && guild.transform.localPosition.y < title.transform.localPosition.y);
    }
}
