using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Timers;
using InterPacket;

namespace InterMsg
{
    /// <summary>
    /// The connection to the game server. A frame is a 4-byte big-endian length of the rest, the
    /// command id, then the fields in order (big-endian ints; a string is its UTF-8 byte count
    /// and the bytes). A receive thread reads the frames and hands them to Dispatch.
    /// </summary>
    public partial class InterClient
    {
        public Socket mSock;
        public System.Timers.Timer pingTimer = new System.Timers.Timer(5000);
        System.Timers.Timer mDelayTimer = new System.Timers.Timer(50);
        static Stopwatch mClock = Stopwatch.StartNew();

        public InterCharacter mMainCharacter { get { return _mMainCharacter; } }
        public List<object> mDelayMsg { get { return _mDelayMsg; } }
        public Dictionary<int, object> mSuitSetDesp { get { return _mSuitSetDesp; } }
        public Dictionary<int, object> mSkillSuitName { get { return _mSkillSuitName; } }
        // values are InterSkillDef; dynamic lets the panels read their fields directly
        public Dictionary<object, dynamic> mSkillDesp { get { return _mSkillDesp; } }

        public InterClient()
        {
            pingTimer.Elapsed += processPingTimer;
            mDelayTimer.Elapsed += processDelayTimer;
        }

        /// <summary>
        /// Connects to host (an address or a name, whose addresses are tried in turn) and starts
        /// the receive thread and the timers. On failure NOTIFY_DISCONNECT is raised.
        /// </summary>
        public bool Connect(string host, int port)
        {
            Closed();
            IPAddress ip;
            IPAddress[] addrs = new IPAddress[0];
            isDomainName = !IPAddress.TryParse(host, out ip);
            try
            {
                addrs = isDomainName ? Dns.GetHostAddresses(host) : new IPAddress[] { ip };
            }
            catch (SocketException)
            {
            }
            for (ipIndex = 0; ipIndex < addrs.Length; ipIndex++)
            {
                Socket sock = new Socket(addrs[ipIndex].AddressFamily, SocketType.Stream, ProtocolType.Tcp);
                try
                {
                    sock.Connect(addrs[ipIndex], port);
                }
                catch (SocketException)
                {
                    sock.Close();
                    continue;
                }
                mSock = sock;
                mMsgLengthReaded = false;
                new Thread(ReceiveLoop) { IsBackground = true, Name = "InterClient" }.Start(sock);
                mPingWatchDog = 0;
                pingTimer.Start();
                mDelayTimer.Start();
                return true;
            }
            ipIndex = -1;
            InterClientEvent.Call_NOTIFY_DISCONNECT("Connect");
            return false;
        }

        /// <summary>
        /// Runs until the socket is closed or replaced; the server closing it raises
        /// NOTIFY_DISCONNECT.
        /// </summary>
        void ReceiveLoop(object state)
        {
            Socket sock = (Socket)state;
            try
            {
                while (threadRecflag && sock == mSock)
                {
                    if (!sock.Poll(100000, SelectMode.SelectRead))
                        continue;
                    if (sock.Available == 0)
                        break;
                    ReadFrame(sock);
                }
            }
            catch (ObjectDisposedException)
            {
            }
            catch (SocketException)
            {
            }
            if (sock == mSock)
            {
                InterClientEvent.Call_NOTIFY_DISCONNECT("receive");
                pingTimer.Stop();
            }
        }

        void ReadFrame(Socket sock)
        {
            if (!mMsgLengthReaded)
            {
                if (sock.Available < HEAD_Length)
                {
                    Thread.Sleep(1);
                    return;
                }
                mMsgLength = new ByteArray(readByteBySocket(sock, HEAD_Length)).readInt();
                mMsg = new ByteArray();
                mMsgLengthReaded = true;
            }
            byte[] part = readByteBySocket(sock, mMsgLength - mMsg.length);
            mMsg.writeBytes(part, 0, part.Length);
            if (mMsg.length < mMsgLength)
                return;
            mMsgLengthReaded = false;
            mMsg.position = 0;
            mLastCommand = mMsg.readInt();
            try
            {
                Dispatch(mLastCommand, mMsg);
            }
            catch (Exception e)
            {
                Console.WriteLine("InterClient: command " + mLastCommand + ": " + e);
            }
        }

        void Dispatch(int cmd, ByteArray msg)
        {
            switch ((InterMsgId)cmd)
            {
                case InterMsgId.ID_CMD_PING_ACK:
                    mPingTime = getcurtime() - mPingTick;
                    mPingWatchDog = 0;
                    break;
                case InterMsgId.ID_CMD_INJURY:
                case InterMsgId.ID_CMD_DIE:
                    netNotifyDelayMsg(cmd, msg);
                    break;
                case InterMsgId.ID_CMD_ITEM_DESP:
                    netNotifyItemDesp(msg);
                    break;
                case InterMsgId.ID_CMD_ITEM_CHANGE:
                    netNotifyItemChange(msg);
                    break;
                case InterMsgId.ID_CMD_CONSIGN_ITEM_CHANGE:
                    netNotifyConsignItemChange(msg);
                    break;
                case InterMsgId.ID_CMD_TRADE_ITEM_CHANGE:
                    netNotifyTradeItemChange(msg);
                    break;
                case InterMsgId.ID_CMD_ITEM_STRONG_INFO:
                    netNotifyItemStrongInfo(msg);
                    break;
                case InterMsgId.ID_CMD_GEM_FUSION_INFO:
                    netNotifyGemFusionInfo(msg);
                    break;
                case InterMsgId.ID_CMD_SHOW_GIFT_LIST:
                    netNotifyShowGiftList(msg);
                    break;
                case InterMsgId.ID_CMD_WORLDLEVEL_EFFECT:
                    netNotifyWorldLevelEffect(msg);
                    break;
                case InterMsgId.ID_CMD_MAIN_CHARACTER:
                    netNotifyMainCharacter(msg);
                    break;
                case InterMsgId.ID_CMD_SKILL_LIST:
                    netNotifySkillList(msg);
                    break;
                case InterMsgId.ID_CMD_SUIT_SET_DESP:
                    netNotifySuitSetDesp(msg);
                    break;
                default:
                    DispatchMap(cmd, msg);
                    break;
            }
        }

        ByteArray BuildBA(int cmd)
        {
            ByteArray b = new ByteArray();
            b.writeInt(0);
            b.writeInt(cmd);
            return b;
        }

        void SendMsg(ByteArray b)
        {
            b.position = 0;
            b.writeInt(b.length - HEAD_Length);
            byte[] data = b.ToArray();
            sendMutex.WaitOne();
            try
            {
                if (mSock != null)
                    mSock.BeginSend(data, 0, data.Length, SocketFlags.None, sendCallback, mSock);
            }
            catch (Exception)
            {
                InterClientEvent.Call_NOTIFY_DISCONNECT("SendMsg");
                pingTimer.Stop();
            }
            finally
            {
                sendMutex.ReleaseMutex();
            }
        }

        void writeString(ByteArray b, string s)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(s);
            b.writeInt(bytes.Length);
            b.writeBytes(bytes, 0, bytes.Length);
        }

        string readString(ByteArray b)
        {
            byte[] bytes = new byte[b.readInt()];
            b.readBytes(bytes, 0, bytes.Length);
            return Encoding.UTF8.GetString(bytes);
        }

        /// <summary>
        /// Milliseconds since the game started; stamps the delayed messages and the pings.
        /// </summary>
        public uint getcurtime()
        {
            return (uint)mClock.ElapsedMilliseconds;
        }

        /// <summary>
        /// The main character is also its own entry in mMap.mGhosts, so an INJURY on it has already
        /// set its hp; this keeps hp and mp within their maxima.
        /// </summary>
        void freshHPMP()
        {
            if (_mMainCharacter.mMaxHp > 0 && _mMainCharacter.mHp > _mMainCharacter.mMaxHp)
                _mMainCharacter.mHp = _mMainCharacter.mMaxHp;
            if (_mMainCharacter.mMaxMp > 0 && _mMainCharacter.mMp > _mMainCharacter.mMaxMp)
                _mMainCharacter.mMp = _mMainCharacter.mMaxMp;
        }

        /// <summary>
        /// Sends a ping; mPingWatchDog counts the pings not yet answered and mPingTime is the last
        /// round trip.
        /// </summary>
        void processPingTimer(object source, ElapsedEventArgs e)
        {
            mPingWatchDog++;
            mPingTick = getcurtime();
            SendMsg(BuildBA((int)InterMsgId.ID_CMD_PING));
        }

        #region requests
        public void IconTalk(string script, string param, string talkId)
        {
            ByteArray b = BuildBA((int)InterMsgId.ID_CMD_ICON_TALK);
            writeString(b, script);
            writeString(b, param);
            writeString(b, talkId);
            SendMsg(b);
        }

        public void UseSkill(int skillId, int x, int y, uint targetId, int flag)
        {
            ByteArray b = BuildBA((int)InterMsgId.ID_CMD_USE_SKILL);
            b.writeInt(skillId);
            b.writeInt(x);
            b.writeInt(y);
            b.writeInt((int)targetId);
            b.writeInt(flag);
            SendMsg(b);
        }

        public void NpcTalk(int npcId, string talk)
        {
            ByteArray b = BuildBA((int)InterMsgId.ID_CMD_NPC_TALK);
            b.writeInt(npcId);
            writeString(b, talk);
            SendMsg(b);
        }

        public void ItemTalk(int itemScript, int arg, string func)
        {
            ByteArray b = BuildBA((int)InterMsgId.ID_CMD_ITEM_TALK);
            b.writeInt(itemScript);
            b.writeInt(arg);
            writeString(b, func);
            SendMsg(b);
        }

        public void BagUseItem(int pos, int typeId, int num)
        {
            ByteArray b = BuildBA((int)InterMsgId.ID_CMD_BAG_USE_ITEM);
            b.writeInt(pos);
            b.writeInt(typeId);
            b.writeInt(num);
            SendMsg(b);
        }

        /// <summary>
        /// Asks for an item definition by type id, or by name when byName is 1; the reply lands in
        /// mItemDesp2.
        /// </summary>
        public void GetItemDesp(int typeId, string itemName, int byName = 0)
        {
            ByteArray b = BuildBA((int)InterMsgId.ID_CMD_GET_ITEM_DESP);
            b.writeInt(typeId);
            writeString(b, itemName);
            b.writeInt(byName);
            SendMsg(b);
        }

        public void VcoinShopList(int type, int page)
        {
            ByteArray b = BuildBA((int)InterMsgId.ID_CMD_VCOIN_SHOP_LIST);
            b.writeInt(type);
            b.writeInt(page);
            SendMsg(b);
        }
        #endregion

        #region notices
        /// <summary>
        /// INJURY: srcid, change, newhp, delay (ms); DIE: srcid, delay. Queued for
        /// processDelayTimer until the delay has passed.
        /// </summary>
        void netNotifyDelayMsg(int cmd, ByteArray msg)
        {
            Dictionary<object, object> entry = new Dictionary<object, object>();
            entry["msgid"] = cmd;
            entry["srcid"] = (uint)msg.readInt();
            entry["change"] = 0;
            entry["newhp"] = 0;
            if (cmd == (int)InterMsgId.ID_CMD_INJURY)
            {
                entry["change"] = msg.readInt();
                entry["newhp"] = msg.readInt();
            }
            entry["tttime"] = (int)(getcurtime() + (uint)msg.readInt());
            timerMutex.WaitOne();
            mDelayMsg.Add(entry);
            timerMutex.ReleaseMutex();
        }

        void netNotifyItemDesp(ByteArray msg)
        {
            InterItemDef def = new InterItemDef();
            def.mTypeID = msg.readInt();
            def.mName = readString(msg);
            def.mQuality = msg.readInt();
            def.mDurationMax = msg.readInt();
            def.mComatEffectiveness = msg.readInt();
            def.mAC = msg.readInt();
            def.mACMax = msg.readInt();
            def.mMAC = msg.readInt();
            def.mMACMax = msg.readInt();
            def.mDC = msg.readInt();
            def.mDCMax = msg.readInt();
            def.mMC = msg.readInt();
            def.mMCMax = msg.readInt();
            def.mSC = msg.readInt();
            def.mSCMax = msg.readInt();
            def.mDodge = msg.readInt();
            def.mCritRate = msg.readInt();
            def.mMaxHp = msg.readInt();
            def.mMaxMp = msg.readInt();
            def.SubType = msg.readInt();
            def.mIconID = msg.readInt();
            def.mInnerID = msg.readInt();
            def.mDoAction = msg.readInt();
            def.mNeedLevel = msg.readInt();
            def.mPrice = msg.readInt();
            def.mHp = msg.readInt();
            def.mMp = msg.readInt();
            def.mDesp = readString(msg);
            lock (mItemDesp2)
            {
                mItemDesp2[def.mTypeID] = def;
            }
        }

        /// <summary>
        /// id, name, job, gender, level, reborn level, hp, max hp, mp, max mp, vip, money, bound
        /// money, whole-body strengthen count, load time. The character is also put on the map.
        /// </summary>
        void netNotifyMainCharacter(ByteArray msg)
        {
            InterCharacter me = _mMainCharacter;
            me.mID = (uint)msg.readInt();
            me.mName = readString(msg);
            me.mJob = msg.readInt();
            me.mGhostJob = me.mJob;
            me.mGhostGender = msg.readInt();
            me.mLevel = msg.readInt();
            me.mRebornLevel = msg.readInt();
            me.mHp = msg.readInt();
            me.mMaxHp = msg.readInt();
            me.mMp = msg.readInt();
            me.mMaxMp = msg.readInt();
            me.mVip = msg.readInt();
            me.mGameMoney = msg.readInt();
            me.mGameMoneyBind = msg.readInt();
            me.mUpgradeCount = msg.readInt();
            me.mLoadtime = msg.readInt();
            lock (mMap.mGhosts)
            {
                mMap.mGhosts[me.mID.ToString()] = me;
            }
        }

        /// <summary>
        /// count, then (type id, level) per skill; replaces the main character's skills.
        /// </summary>
        void netNotifySkillList(ByteArray msg)
        {
            int count = msg.readInt();
            lock (_mMainCharacter.mSkills)
            {
                _mMainCharacter.mSkills.Clear();
                for (int i = 0; i < count; i++)
                {
                    InterSkill skill = new InterSkill();
                    skill.mTypeID = msg.readInt();
                    skill.mLevel = msg.readInt();
                    _mMainCharacter.mSkills[skill.mTypeID] = skill;
                }
            }
        }

        /// <summary>
        /// suit id, name, tier count, then per tier: pieces needed, attribute count, the attribute
        /// codes joined by ':', and one int value per attribute.
        /// </summary>
        void netNotifySuitSetDesp(ByteArray msg)
        {
            Dictionary<string, object> suit = new Dictionary<string, object>();
            List<Dictionary<string, object>> tiers = new List<Dictionary<string, object>>();
            int id = msg.readInt();
            suit["name"] = readString(msg);
            suit["iSize"] = msg.readInt();
            suit["paramlist"] = tiers;
            for (int i = 0; i < (int)suit["iSize"]; i++)
            {
                Dictionary<string, object> tier = new Dictionary<string, object>();
                List<int> values = new List<int>();
                tier["suitNum"] = msg.readInt();
                tier["size"] = msg.readInt();
                tier["strAttribs"] = readString(msg);
                for (int j = 0; j < (int)tier["size"]; j++)
                    values.Add(msg.readInt());
                tier["iValue"] = values;
                tiers.Add(tier);
            }
            lock (mSuitSetDesp)
            {
                mSuitSetDesp[id] = suit;
            }
        }
        #endregion
    }
}
