using System.Collections.Generic;
using InterPacket;

namespace InterMsg
{
    /// <summary>
    /// The map's notices. Each is read into a table by the field names below, in order ("$": a string, else an int),
    /// applied to mMap and raised on InterClientEvent for the game side (GameMsgReceive).
    /// </summary>
    public partial class InterClient
    {
        void DispatchMap(int cmd, ByteArray msg)
        {
            switch ((InterMsgId)cmd)
            {
                case InterMsgId.ID_CMD_MAP_ENTER:
                    netNotifyMapEnter(ReadFields(msg, "id", "type", "$name", "x", "y", "dir", "hp", "maxhp", "gender", "cloth", "weapon",
                        "wing", "mount", "wingitem", "$title", "$guild", "guildcolor", "insignia", "gemstone"));
                    break;
                case InterMsgId.ID_CMD_MAP_LEAVE:
                    netNotifyMapLeave(ReadFields(msg, "id"));
                    break;
                case InterMsgId.ID_CMD_MAP_MOVE:
                    InterClientEvent.Call_MAP_MOVE(ReadFields(msg, "id", "action", "dir", "x", "y"));
                    break;
                case InterMsgId.ID_CMD_MAP_SKILL:
                    InterClientEvent.Call_MAP_SKILL(ReadFields(msg, "id", "action", "dir", "skill", "res", "target", "x", "y"));
                    break;
                case InterMsgId.ID_CMD_MAP_HP:
                    netNotifyMapHp(ReadFields(msg, "id", "hp", "maxhp", "change", "attacker", "flags"));
                    break;
                case InterMsgId.ID_CMD_MAP_MOUNT:
                    netNotifyMapMount(ReadFields(msg, "id", "type", "index", "selected"));
                    break;
            }
        }

        Dictionary<string, object> ReadFields(ByteArray msg, params string[] names)
        {
            Dictionary<string, object> fields = new Dictionary<string, object>();
            foreach (string name in names)
            {
                if (name.StartsWith("$"))
                    fields[name.Substring(1)] = readString(msg);
                else
                    fields[name] = msg.readInt();
            }
            return fields;
        }

        /// <summary>
        /// The character (the main character's own entry when it is the one) as it enters: name, hp, gender, medal,
        /// star, mount and the wing it wears (wingitem, an item type; 0: none).
        /// </summary>
        void netNotifyMapEnter(Dictionary<string, object> d)
        {
            string key = ((uint)(int)d["id"]).ToString();
            lock (mMap.mGhosts)
            {
                InterGhost ghost = mMap.mGhosts.ContainsKey(key) ? mMap.mGhosts[key] : new InterGhost();
                ghost.mID = (uint)(int)d["id"];
                ghost.mName = (string)d["name"];
                ghost.mHp = (int)d["hp"];
                ghost.mMaxHp = (int)d["maxhp"];
                ghost.mDead = 0;
                ghost.mGhostGender = (int)d["gender"];
                ghost.mInsignia = (int)d["insignia"];
                ghost.mGemStone = (int)d["gemstone"];
                ghost.mInfoItems.Remove((int)PropertyCode.EQUIP_WING);
                if ((int)d["wingitem"] > 0)
                {
                    InterItem wing = new InterItem();
                    wing.mPosition = (int)PropertyCode.EQUIP_WING;
                    wing.mTypeID = (int)d["wingitem"];
                    ghost.mInfoItems[wing.mPosition] = wing;
                }
                mMap.mGhosts[key] = ghost;
            }
            InterClientEvent.Call_MAP_ENTER(d);
        }

        void netNotifyMapLeave(Dictionary<string, object> d)
        {
            lock (mMap.mGhosts)
            {
                if ((uint)(int)d["id"] != _mMainCharacter.mID)
                    mMap.mGhosts.Remove(((uint)(int)d["id"]).ToString());
            }
            InterClientEvent.Call_MAP_LEAVE(d);
        }

        /// <summary>
        /// A hp change from a hit or a heal: the new hp and max hp, the change, who caused it and how (ServerCode).
        /// </summary>
        void netNotifyMapHp(Dictionary<string, object> d)
        {
            lock (mMap.mGhosts)
            {
                InterGhost ghost;
                if (mMap.mGhosts.TryGetValue(((uint)(int)d["id"]).ToString(), out ghost))
                {
                    ghost.mHp = (int)d["hp"];
                    ghost.mMaxHp = (int)d["maxhp"];
                }
            }
            InterClientEvent.Call_MAP_HP(d);
        }

        /// <summary>
        /// The mount a character rides when it can (type 0: none) and whether it has chosen to ride it (selected).
        /// </summary>
        void netNotifyMapMount(Dictionary<string, object> d)
        {
            InterMountDef mount = new InterMountDef();
            mount.mTypeId = (int)d["type"];
            mount.mIndexId = (int)d["index"];
            lock (mMap.mGhosts)
            {
                InterGhost ghost;
                if (mMap.mGhosts.TryGetValue(((uint)(int)d["id"]).ToString(), out ghost))
                    ghost.mInfoMounts = mount;
            }
            if ((uint)(int)d["id"] == _mMainCharacter.mID)
                _mMainCharacter.mMounts = mount;
            InterClientEvent.Call_MAP_MOUNT(d);
        }
    }
}
