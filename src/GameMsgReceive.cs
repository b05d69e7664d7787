using System;
using System.Collections.Generic;
using InterMsg;
using InterSource;
using UnityEngine;

/// <summary>
/// The game side of the server's notices, on the root object "Game" (Global.mGameReceive). The notices come on the
/// network and timer threads and wait in a queue for Update, which plays them on the map: characters enter (the
/// local player's entry makes a new map; others that come before it wait for it), leave, move, attack and cast,
/// change hp, die and mount. It also keeps the pool of attack-effect objects.
/// </summary>
public class GameMsgReceive : MonoBehaviour
{
    public static string ZhanShenName = "";

    public GameObject Res_Player;
    public GameObject Res_DieEffect;
    public SkillSound _SkillSound;
    [NonSerialized]
    public GameObject Crit;
    [NonSerialized]
    public UIMsgReceive mUIMsgRec;

    static List<GameObject> sAttackEffects = new List<GameObject>();
    Queue<Msgparam> queue = new Queue<Msgparam>();
    // Entries of other characters that come before the local player's own (there is no map yet): kept up to date by
    // their moves, hp changes and leaves, and placed on the map that the player's entry makes.
    Dictionary<uint, Dictionary<string, object>> mEarlyEntries = new Dictionary<uint, Dictionary<string, object>>();

    void Awake()
    {
        InterClientEvent.AddListener(interTogame);
    }

    void Start()
    {
        mUIMsgRec = Global.uiMsgReceive;
    }

    void OnDestroy()
    {
        InterClientEvent.RemoveListener(interTogame);
    }

    void interTogame(int msgType, object param)
    {
        Msgparam msg = new Msgparam();
        msg.msgType = msgType;
        msg.param = param;
        lock (queue)
        {
            queue.Enqueue(msg);
        }
    }

    void Update()
    {
        UIMsgReceive.DrainQueue(queue, msg =>
        {
            switch ((eMsg)msg.msgType)
            {
                case eMsg.eMsg_Net_MAP_ENTER:
                    processEnter((Dictionary<string, object>)msg.param);
                    break;
                case eMsg.eMsg_Net_MAP_LEAVE:
                    processLeave((Dictionary<string, object>)msg.param);
                    break;
                case eMsg.eMsg_Net_MAP_MOVE:
                    processMove((Dictionary<string, object>)msg.param);
                    break;
                case eMsg.eMsg_Net_MAP_SKILL:
                    processSkill((Dictionary<string, object>)msg.param);
                    break;
                case eMsg.eMsg_Net_MAP_HP:
                    processHp((Dictionary<string, object>)msg.param);
                    break;
                case eMsg.eMsg_Net_MAP_MOUNT:
                    processMount((Dictionary<string, object>)msg.param);
                    break;
                case eMsg.eMsg_Net_INJURY:
                case eMsg.eMsg_Net_DIE:
                    processInjury((Dictionary<object, object>)msg.param, msg.msgType == (int)eMsg.eMsg_Net_DIE);
                    break;
            }
        });
    }

    static DisplayObjectPlayer Find(Dictionary<string, object> d)
    {
        return DisplayEffect.FindPlayer((uint)(int)d["id"]);
    }

    void KeepEarly(Dictionary<string, object> d, params string[] keys)
    {
        Dictionary<string, object> entry;
        if (mEarlyEntries.TryGetValue((uint)(int)d["id"], out entry))
        {
            foreach (string key in keys)
            {
                entry[key] = d[key];
            }
        }
    }

    void processEnter(Dictionary<string, object> d)
    {
        uint id = (uint)(int)d["id"];
        bool me = id == Global.mInterClient.mMainCharacter.mID;
        if (!me && DisplayMap.mTarget == null)
        {
            mEarlyEntries[id] = d;
            return;
        }
        if (me || DisplayMap.mLayerMid == null)
        {
            if (DisplayMap.mLayerMid != null)
            {
                DestroyImmediate(DisplayMap.mLayerMid.transform.parent.gameObject);
            }
            GameObject map = new GameObject("Map");
            map.transform.SetParent(transform, false);
            map.AddComponent<DisplayMap>();
        }
        DisplayObjectPlayer p = Find(d);
        if (p == null)
        {
            p = Instantiate(Res_Player, DisplayMap.mLayerMid.transform).GetComponent<DisplayObjectPlayer>();
            p.mParam = id;
            p._gameMsgReceive = this;
            DisplayMap.mLayerMid.add_object(p);
            p.Init();
        }
        p.mName = p.mTextName.text = (string)d["name"];
        p.mObjectType = me ? (int)E_OBJECT_TYPE.MYSELF : (int)d["type"];
        p.mIsMain = me ? 1 : 0;
        if (me)
        {
            DisplayMap.mTarget = p;
        }
        p.mGender = (int)d["gender"];
        p.set_position((int)d["x"], (int)d["y"]);
        p.mPlayer.Direction = (int)d["dir"];
        p.Dress(DisplayGameObject.dress_cloth, (int)d["cloth"]);
        p.Dress(DisplayGameObject.dress_weapon, (int)d["weapon"]);
        p.Dress(DisplayGameObject.dress_wing, (int)d["wing"]);
        p.Dress(DisplayGameObject.dress_mount, (int)d["mount"]);
        p.SetHP((int)d["hp"], (int)d["maxhp"]);
        if ((string)d["title"] != "")
        {
            p.Show_title((string)d["title"]);
        }
        if ((string)d["guild"] != "")
        {
            p.Show_gangsName((string)d["guild"], (int)d["guildcolor"]);
        }
        p.CheckMedalLevel(id);
        p.CheckSetStarLevel();
        if (me)
        {
            List<Dictionary<string, object>> early = new List<Dictionary<string, object>>(mEarlyEntries.Values);
            mEarlyEntries.Clear();
            foreach (Dictionary<string, object> entry in early)
            {
                processEnter(entry);
            }
        }
    }

    void processLeave(Dictionary<string, object> d)
    {
        DisplayObjectPlayer p = Find(d);
        if (p != null)
        {
            p.DestroyTheEnd(true);
        }
        mEarlyEntries.Remove((uint)(int)d["id"]);
    }

    void processMove(Dictionary<string, object> d)
    {
        DisplayObjectPlayer p = Find(d);
        if (p == null)
        {
            KeepEarly(d, "x", "y", "dir");
            return;
        }
        if ((int)d["action"] == (int)ActionType.RUN)
        {
            p.run((int)d["dir"], (int)d["x"], (int)d["y"]);
        }
        else
        {
            p.walk((int)d["dir"], (int)d["x"], (int)d["y"]);
        }
    }

    /// <summary>
    /// An attack or a cast: the character turns (dir; -1 keeps its facing) and plays the skill's effect, aimed at the
    /// object target or else the tile.
    /// </summary>
    void processSkill(Dictionary<string, object> d)
    {
        DisplayObjectPlayer p = Find(d);
        if (p == null)
        {
            return;
        }
        Eff eff = new Eff();
        eff.ownerID = p.mParam;
        eff.skill_type = (int)d["skill"];
        eff.resID = (int)d["res"];
        eff.paramID = (int)d["target"];
        eff.paramX = (int)d["x"];
        eff.paramY = (int)d["y"];
        p.trun((int)d["dir"]);
        if ((int)d["action"] == (int)ActionType.MAGIC)
        {
            p.magic(eff);
        }
        else
        {
            p.attack(eff);
        }
    }

    /// <summary>
    /// A hit (the number, styled by the hit's flags) or a heal, and the new hp.
    /// </summary>
    void processHp(Dictionary<string, object> d)
    {
        DisplayObjectPlayer p = Find(d);
        if (p == null)
        {
            KeepEarly(d, "hp", "maxhp");
            return;
        }
        if ((int)d["change"] > 0)
        {
            p.Add_HPChangeTips((int)d["change"]);
        }
        else
        {
            p.Add_Injury((int)d["change"], (uint)(int)d["attacker"], (int)d["hp"] <= 0, (int)d["flags"]);
        }
        p.SetHP((int)d["hp"], (int)d["maxhp"]);
    }

    /// <summary>
    /// INJURY and DIE from InterClient's delay queue: the number, the new hp, and the death.
    /// </summary>
    void processInjury(Dictionary<object, object> d, bool die)
    {
        DisplayObjectPlayer p = DisplayEffect.FindPlayer((uint)d["srcid"]);
        if (p == null)
        {
            return;
        }
        p.Add_Injury((int)d["change"], 0, die);
        p.SetHP(die ? 0 : (int)d["newhp"], p.mMaxHp);
        if (die)
        {
            p.die();
        }
    }

    void processMount(Dictionary<string, object> d)
    {
        DisplayObjectPlayer p = Find(d);
        if (p != null)
        {
            p.mSetectMount = (int)d["selected"] != 0;
            p.Dress(DisplayGameObject.dress_mount, (int)d["type"]);
        }
    }

    /// <summary>
    /// A character gets on or off its mount: the mount-launch effect plays on it.
    /// </summary>
    public void processLaunchedMount(uint id)
    {
        Eff eff = new Eff();
        eff.skill_type = 10000;
        eff.ownerID = id;
        DisplayEffectFactory.BuildEffect(eff).start();
    }

    /// <summary>
    /// An attack-effect object (a tk2dSprite with a DisplayEffectMapFly), shown, from the pool or new.
    /// </summary>
    public static GameObject AttackEffectGetPoor()
    {
        GameObject obj = null;
        while (obj == null && sAttackEffects.Count > 0)
        {
            obj = sAttackEffects[sAttackEffects.Count - 1];
            sAttackEffects.RemoveAt(sAttackEffects.Count - 1);
        }
        if (obj == null)
        {
            obj = new GameObject("AttackEffect");
            obj.AddComponent<tk2dSprite>();
            obj.AddComponent<DisplayEffectMapFly>();
        }
        DisplayEffectMapFly map = obj.GetComponent<DisplayEffectMapFly>();
        map._MCPosition = null;
        map._OnlyFly = null;
        obj.SetActive(true);
        return obj;
    }

    public static void AttackEffetAddPoor(GameObject obj)
    {
        sAttackEffects.Add(obj);
    }

    /// <summary>
    /// Buff effects on a player; the client holds no buff data to show.
    /// </summary>
    public void CheckParalysis(DisplayObjectPlayer player)
    {
    }

    public void CheckRingBuff()
    {
    }
}
