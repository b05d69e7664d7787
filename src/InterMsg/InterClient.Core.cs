/*
 * Keeps the game-server connection and the tables built from its notices. Connect opens a socket
 * and starts a background thread whose ReceiveLoop gathers frames through ReadFrame and passes
 * each to Dispatch. Dispatch handles some notices itself and hands the rest to DispatchMap and
 * DispatchUI. These update mMap, mItemDesp2, mSuitSetDesp and the main character under locks, then
 * raise InterClientEvent. Requests are built by BuildBA, filled field by field and sent by SendMsg
 * under sendMutex, which timer threads also take. The tip_make_ helpers turn item definitions into
 * NGUI colour-tagged tooltip text.
 */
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
        /// <summary>
        /// The live socket. SendMsg writes to it, and each receive thread keeps running only while
        /// its own socket is still this one.
        /// </summary>
        public Socket mSock;
        /// <summary>
        /// Fires every 5000 ms. System.Timers.Timer raises Elapsed on thread-pool threads, so pings
        /// are sent off the receive thread.
        /// </summary>
        public System.Timers.Timer pingTimer = new System.Timers.Timer(5000);
        /// <summary>
        /// Fires every 50 ms to run processDelayTimer, which works on the entries that
        /// netNotifyDelayMsg queues.
        /// </summary>
        System.Timers.Timer mDelayTimer = new System.Timers.Timer(50);
        /// <summary>
        /// Static, so every instance shares one clock. It starts when the class is first used,
        /// which is the zero point of getcurtime.
        /// </summary>
        static Stopwatch mClock = Stopwatch.StartNew();

        /// <summary>
        /// These properties hand out the backing tables themselves, so callers see and change the
        /// same objects that the notices update.
        /// </summary>
        public InterCharacter mMainCharacter { get { return _mMainCharacter; } }
        public List<object> mDelayMsg { get { return _mDelayMsg; } }
        public Dictionary<int, object> mSuitSetDesp { get { return _mSuitSetDesp; } }
        public Dictionary<int, object> mSkillSuitName { get { return _mSkillSuitName; } }
        // values are InterSkillDef; dynamic lets the panels read their fields directly
        public Dictionary<object, dynamic> mSkillDesp { get { return _mSkillDesp; } }

        /// <summary>
        /// The handlers are attached once here. The timers themselves only start in Connect, after
        /// a socket is up.
        /// </summary>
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
            // Closed() runs before anything else, so a second Connect call replaces the earlier
            // connection.
            Closed();
            IPAddress ip;
            IPAddress[] addrs = new IPAddress[0];
            // Any host that does not parse as an IPv4 or IPv6 literal is treated as a name and
            // resolved through DNS.
            isDomainName = !IPAddress.TryParse(host, out ip);
            try
            {
                // A failed lookup leaves addrs empty. The loop below is then skipped and the
                // failure path raises NOTIFY_DISCONNECT.
                addrs = isDomainName ? Dns.GetHostAddresses(host) : new IPAddress[] { ip };
            }
            catch (SocketException)
            {
            }
            // ipIndex stays on the address that connected, which leaves it readable after the
            // method returns.
            for (ipIndex = 0; ipIndex < addrs.Length; ipIndex++)
            {
                // The socket is created for the address family of each entry, so IPv4 and IPv6
                // results can both be tried.
                Socket sock = new Socket(addrs[ipIndex].AddressFamily, SocketType.Stream, ProtocolType.Tcp);
                try
                {
                    sock.Connect(addrs[ipIndex], port);
                }
                catch (SocketException)
                {
                    // A refused or unreachable address closes its socket, and the next address is
                    // tried.
                    sock.Close();
                    continue;
                }
                // mSock is set before the thread starts. ReceiveLoop's loop condition compares
                // against it, and the thread would exit at once if the order were reversed.
                mSock = sock;
                // Clears any half-read frame state, so the new socket starts reading at a frame
                // head.
                mMsgLengthReaded = false;
                // A background thread does not keep the process alive. The socket goes in as state
                // so the loop can notice when it has been replaced.
                new Thread(ReceiveLoop) { IsBackground = true, Name = "InterClient" }.Start(sock);
                // The ping count restarts at 0 for the new connection.
                mPingWatchDog = 0;
                pingTimer.Start();
                mDelayTimer.Start();
                return true;
            }
            // -1 marks that no address connected.
            ipIndex = -1;
            InterClientEvent.Call_NOTIFY_DISCONNECT("Connect");
            return false;
        }

        /// <summary>
        /// Runs until the socket is closed or replaced; the server closing it raises
        /// NOTIFY_DISCONNECT, Closed() does not.
        /// </summary>
        void ReceiveLoop(object state)
        {
            Socket sock = (Socket)state;
            try
            {
                // The loop ends once threadRecflag is cleared or once mSock points at another
                // socket or at none.
                while (threadRecflag && sock == mSock)
                {
                    // Polls with a 100000 µs (100 ms) timeout, so the loop conditions are
                    // rechecked ten times a second while the socket is idle.
                    if (!sock.Poll(100000, SelectMode.SelectRead))
                        continue;
                    // A socket that polls readable but has 0 bytes available has been closed by
                    // the other side.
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
            // Closed() closes the socket and clears mSock under sendMutex: taking it tells a socket that Closed()
            // (or Connect) ended from one the server closed.
            sendMutex.WaitOne();
            // A socket that is still mSock was not ended by Closed() or Connect, so its loss is
            // reported.
            bool lost = sock == mSock;
            sendMutex.ReleaseMutex();
            if (lost)
            {
                InterClientEvent.Call_NOTIFY_DISCONNECT("receive");
                // Pings stop so that no more are sent on the dead connection.
                pingTimer.Stop();
            }
        }

        void ReadFrame(Socket sock)
        {
            // A frame is read in two stages. The head gives the body length, then the body is
            // collected.
            if (!mMsgLengthReaded)
            {
                // Waits for the whole head to arrive before reading it. The thread sleeps 1 ms and
                // goes back to the poll loop.
                if (sock.Available < HEAD_Length)
                {
                    Thread.Sleep(1);
                    return;
                }
                // The head is a big-endian int: 00 00 00 0C announces a 12-byte body.
                mMsgLength = new ByteArray(readByteBySocket(sock, HEAD_Length)).readInt();
                mMsg = new ByteArray();
                mMsgLengthReaded = true;
            }
            // Only the missing part of the body is requested, so bytes of the next frame are left
            // on the socket.
            byte[] part = readByteBySocket(sock, mMsgLength - mMsg.length);
            mMsg.writeBytes(part, 0, part.Length);
            // A partial body stays in mMsg, and the next call appends to it.
            if (mMsg.length < mMsgLength)
                return;
            // The stage is reset before dispatching, so an exception in a handler still leaves the
            // next read at a frame head.
            mMsgLengthReaded = false;
            // Rewound because writeBytes left position at the end of the body.
            mMsg.position = 0;
            // The first int of the body is the command id. The handlers read the fields that
            // follow it.
            mLastCommand = mMsg.readInt();
            try
            {
                Dispatch(mLastCommand, mMsg);
            }
            catch (Exception e)
            {
                // A failing handler is logged together with its command id, and the receive loop
                // goes on to the next frame.
                Console.WriteLine("InterClient: command " + mLastCommand + ": " + e);
            }
        }

        void Dispatch(int cmd, ByteArray msg)
        {
            switch ((InterMsgId)cmd)
            {
                // The round trip is the time since processPingTimer stamped mPingTick. The answer
                // also clears the count of unanswered pings.
                case InterMsgId.ID_CMD_PING_ACK:
                    mPingTime = getcurtime() - mPingTick;
                    mPingWatchDog = 0;
                    break;
                // Hits and deaths are queued rather than applied, so they land after the delay the
                // server attaches.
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
                // A command that neither switch below matches is dropped, and its fields are never
                // read.
                default:
                    DispatchMap(cmd, msg);
                    DispatchUI(cmd, msg);
                    break;
            }
        }

        /// <summary>
        /// The first int is a placeholder for the length. SendMsg overwrites it once all fields are
        /// written.
        /// </summary>
        ByteArray BuildBA(int cmd)
        {
            ByteArray b = new ByteArray();
            b.writeInt(0);
            b.writeInt(cmd);
            return b;
        }

        /// <summary>
        /// For example, a ping from BuildBA is 8 bytes, the head followed by the command id. The
        /// head is rewritten as 8 minus HEAD_Length before sending.
        /// </summary>
        void SendMsg(ByteArray b)
        {
            b.position = 0;
            b.writeInt(b.length - HEAD_Length);
            byte[] data = b.ToArray();
            // The mutex serializes sending across the caller threads and the ping timer thread,
            // and it orders sends against ReceiveLoop's check of mSock.
            sendMutex.WaitOne();
            try
            {
                // With no socket, the frame is dropped and no event is raised.
                if (mSock != null)
                    mSock.BeginSend(data, 0, data.Length, SocketFlags.None, sendCallback, mSock);
            }
            catch (Exception)
            {
                // An exception while starting the send is reported as a disconnect, and pinging
                // stops.
                InterClientEvent.Call_NOTIFY_DISCONNECT("SendMsg");
                pingTimer.Stop();
            }
            finally
            {
                sendMutex.ReleaseMutex();
            }
        }

        /// <summary>
        /// The count is in bytes, not characters. "ab" is written as 00 00 00 02 61 62, and each
        /// CJK character adds 3 bytes.
        /// </summary>
        void writeString(ByteArray b, string s)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(s);
            b.writeInt(bytes.Length);
            b.writeBytes(bytes, 0, bytes.Length);
        }

        string readString(ByteArray b)
        {
            // The length prefix sizes the array, and readBytes throws EndOfStreamException if the
            // body holds fewer bytes than that.
            byte[] bytes = new byte[b.readInt()];
            b.readBytes(bytes, 0, bytes.Length);
            return Encoding.UTF8.GetString(bytes);
        }

        /// <summary>
        /// Milliseconds since the game started; stamps the delayed messages and the pings.
        /// </summary>
        public uint getcurtime()
        {
            // The cast to uint wraps to 0 after 2^32 ms, about 49.7 days.
            return (uint)mClock.ElapsedMilliseconds;
        }

        /// <summary>
        /// The main character is also its own entry in mMap.mGhosts, so an INJURY on it has already
        /// set its hp; this keeps hp and mp within their maxima.
        /// </summary>
        void freshHPMP()
        {
            // A max of 0 means the maximum is not known yet, and then the value is left as it is.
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
            // Each tick adds one unanswered ping, and a PING_ACK resets the count to 0.
            mPingWatchDog++;
            // Stamped before the send, so the measured round trip includes the send itself.
            mPingTick = getcurtime();
            SendMsg(BuildBA((int)InterMsgId.ID_CMD_PING));
        }

        #region requests
        public void IconTalk(string script, string param, string talkId)
        {
            // The fields are written in the order the server reads them: script, param, then
            // talkId, each as a length-prefixed UTF-8 string.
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
            // The cast keeps all 32 bits, so an id of 4000000000 goes out as the same four bytes.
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

        /// <summary>
        /// Fields in order: bag position, item type id, then quantity.
        /// </summary>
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
            // Both the id and the name are always sent. byName decides which of them the server
            // uses.
            ByteArray b = BuildBA((int)InterMsgId.ID_CMD_GET_ITEM_DESP);
            b.writeInt(typeId);
            writeString(b, itemName);
            b.writeInt(byName);
            SendMsg(b);
        }

        /// <summary>
        /// Fields in order: shop type, then page.
        /// </summary>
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
            // The values are boxed, so readers have to unbox them as the types stored here: int,
            // uint, int, int and int.
            entry["msgid"] = cmd;
            entry["srcid"] = (uint)msg.readInt();
            // DIE carries no change or new hp, so both stay 0 for it.
            entry["change"] = 0;
            entry["newhp"] = 0;
            if (cmd == (int)InterMsgId.ID_CMD_INJURY)
            {
                entry["change"] = msg.readInt();
                entry["newhp"] = msg.readInt();
            }
            // This is the due time. If the clock reads 10000 and the delay is 300, the entry is
            // due at 10300.
            entry["tttime"] = (int)(getcurtime() + (uint)msg.readInt());
            // timerMutex guards mDelayMsg between the receive thread and the 50 ms timer thread.
            timerMutex.WaitOne();
            mDelayMsg.Add(entry);
            timerMutex.ReleaseMutex();
        }

        void netNotifyItemDesp(ByteArray msg)
        {
            // Every field is read in the server's order, so a field added or moved on either side
            // shifts every read after it.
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
            // The lock is held only for the store. A later definition with the same type id
            // replaces the earlier one.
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
            // The fields are filled into the existing object, so references that other code holds
            // see the update.
            InterCharacter me = _mMainCharacter;
            me.mID = (uint)msg.readInt();
            me.mName = readString(msg);
            me.mJob = msg.readInt();
            // The job is copied to the ghost field that map code reads for every character.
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
            // The key is the id as a string, the same key that MAP_ENTER uses, so both notices
            // update this one object.
            lock (mMap.mGhosts)
            {
                mMap.mGhosts[me.mID.ToString()] = me;
            }
        }

        /// <summary>
        /// count, then (type id, level, exp) per skill; replaces the main character's skills.
        /// </summary>
        void netNotifySkillList(ByteArray msg)
        {
            // The count is read before the lock is taken, and the skills are then read inside it.
            int count = msg.readInt();
            lock (_mMainCharacter.mSkills)
            {
                // The list replaces the old skills, and skills missing from it are gone
                // afterwards.
                _mMainCharacter.mSkills.Clear();
                for (int i = 0; i < count; i++)
                {
                    InterSkill skill = new InterSkill();
                    skill.mTypeID = msg.readInt();
                    skill.mLevel = msg.readInt();
                    skill.mExp = msg.readInt();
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
            // Builds {name, iSize, paramlist}, where each tier is {suitNum, size, strAttribs,
            // iValue}. With iSize 2, two tiers are read one after the other.
            Dictionary<string, object> suit = new Dictionary<string, object>();
            List<Dictionary<string, object>> tiers = new List<Dictionary<string, object>>();
            int id = msg.readInt();
            suit["name"] = readString(msg);
            suit["iSize"] = msg.readInt();
            suit["paramlist"] = tiers;
            // The loop bound unboxes the count that was just stored in the table.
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
            // A later description of the same suit id replaces the earlier one.
            lock (mSuitSetDesp)
            {
                mSuitSetDesp[id] = suit;
            }
        }
        #endregion

        // The pieces of the item tooltips: NGUI colour-tagged text, lines joined by "<br>", each piece "" when there is nothing to show.
        static Dictionary<string, string> mSpanColor = new Dictionary<string, string>()
        {
            { "i_name", "e6c89b" }, { "i_value_base", "ffffff" }, { "i_value_add", "00b1ff" },
            { "i_duration", "c8c8c8" }, { "i_power", "ff8400" }, { "i_desp", "c8c8c8" },
            { "i_title_upgrade", "fffa00" }, { "i_title_plus_succ", "00ff00" }, { "i_title_plus_fail", "808080" },
            { "i_need_ok", "00ff00" }, { "i_need_fail", "ff0000" }, { "i_gray", "808080" },
            { "i_up", "00ff00" }, { "i_down", "ff0000" },
        };
        /// <summary>
        /// Indexed by quality minus 1. Quality 1 maps to 00b1ff and quality 5 maps to ff0000.
        /// </summary>
        static string[] mQualityColor = { "00b1ff", "f100ff", "fffa00", "ff8400", "ff0000" };

        string makespan(string cssClass, string text)
        {
            // Empty text stays empty, so join_lines can skip it. A class missing from mSpanColor
            // leaves the text uncoloured.
            if (text.Length == 0 || !mSpanColor.ContainsKey(cssClass))
                return text;
            return "[" + mSpanColor[cssClass] + "]" + text + "[-]";
        }

        /// <summary>
        /// Empty lines are skipped, so ("a", "", "b") gives "a&lt;br&gt;b" and all-empty input
        /// gives "".
        /// </summary>
        static string join_lines(params string[] lines)
        {
            string ret = "";
            foreach (string line in lines)
            {
                if (line.Length > 0)
                    ret += (ret.Length > 0 ? "<br>" : "") + line;
            }
            return ret;
        }

        // a signed difference against the compared item, green up or red down
        string tip_make_change(int change)
        {
            if (change == 0)
                return "";
            // A change of 5 gives "[00ff00] ↑5[-]", and -3 gives "[ff0000] ↓3[-]".
            return change > 0 ? makespan("i_up", " ↑" + change) : makespan("i_down", " ↓" + (-change));
        }

        private Dictionary<string, string> ItemTipDissipative(InterItem item, InterItemDef item_define, bool sell_price)
        {
            // The keys are Name, Dissipative, an optional SellPrice, then Desp. A piece with
            // nothing to show is present as "".
            Dictionary<string, string> tips = new Dictionary<string, string>();
            tips.Add("Name", join_lines(tip_make_name(item, item_define), tip_make_need(item_define)));
            tips.Add("Dissipative", tip_make_dissipative1(item_define));
            if (sell_price)
                tips.Add("SellPrice", tip_make_sell_price(item, item_define));
            string desp = tip_make_desp(item_define);
            // The description label is added only when there is a description, so an empty
            // description stays "".
            tips.Add("Desp", desp.Length > 0 ? PromptString.cTipItemDescription + desp : "");
            return tips;
        }

        string tip_make_name(InterItem item, InterItemDef item_define)
        {
            // Qualities outside 1 to 5 show the name with no colour.
            if (item_define.mQuality < 1 || item_define.mQuality > 5)
                return item_define.mName;
            return "[" + mQualityColor[item_define.mQuality - 1] + "]" + item_define.mName + "[-]";
        }

        string tip_make_duration(InterItem item)
        {
            if (item.mDuraMax <= 0)
                return "";
            // Both values are shown in thousands plus one: a duration of 4500 out of 10000 reads
            // 5/11.
            return makespan("i_duration", PromptString.cItemDura + (item.mDuration / 1000 + 1) + "/" + (item.mDuraMax / 1000 + 1));
        }

        string tip_make_need(InterItemDef item_define)
        {
            if (item_define.mNeedLevel <= 0)
                return "";
            // Green when the main character's level meets the requirement, red otherwise.
            return makespan(mMainCharacter.mLevel >= item_define.mNeedLevel ? "i_need_ok" : "i_need_fail", "需要等级：" + item_define.mNeedLevel);
        }

        string tip_make_dissipative1(InterItemDef item_define)
        {
            // Only consumable types get the restore lines, and each line appears only for a
            // positive amount.
            if (!InterItemDef.IsDissipative(item_define.mTypeID))
                return "";
            return join_lines(item_define.mHp > 0 ? makespan("i_value_base", "恢复生命：+" + item_define.mHp) : "",
                item_define.mMp > 0 ? makespan("i_value_base", "恢复魔法：+" + item_define.mMp) : "");
        }

        string tip_make_equip_ShenQi(InterItemDef item_define)
        {
            // Carries its own "<br>" so that it can be put in front of the next line.
            return InterItemDef.Isshenqi(item_define.mTypeID) ? makespan("i_title_upgrade", "[神器]") + "<br>" : "";
        }

        /// <summary>
        /// The four inlay slots; with no item (a definition alone) all are empty.
        /// </summary>
        string tip_make_gem_star(InterItem item, InterItemDef item_define)
        {
            // The last digit of the stone's type id gives the level, so type id 30205 reads Lv5. A
            // stone whose definition has not arrived yet is shown with the generic name.
            int[] stones = item == null ? new int[4] : new int[] { item.mStone1, item.mStone2, item.mStone3, item.mStone4 };
            string[] lines = new string[4];
            // mItemDesp2 is filled on the receive thread, so it is read under the same lock.
            lock (mItemDesp2)
            {
                for (int i = 0; i < 4; i++)
                {
                    if (stones[i] <= 0)
                        lines[i] = makespan("i_gray", "未镶嵌");
                    else
                        lines[i] = makespan("i_value_base", (mItemDesp2.ContainsKey(stones[i]) ? mItemDesp2[stones[i]].mName : "宝石") + " Lv" + stones[i] % 10);
                }
            }
            return join_lines(lines);
        }

        string tip_make_desp(InterItemDef item_define)
        {
            return makespan("i_desp", item_define.mDesp);
        }

        string tip_make_sell_price(InterItem item, InterItemDef item_define)
        {
            return item_define.mPrice > 0 ? makespan("i_value_base", "出售价格：" + item_define.mPrice) : "";
        }

        string tip_make_equip_ComatEffectiveness(InterItem item, InterItemDef item_define, InterItem item_Icontrast, InterItemDef item_contrast, bool ChangeColor)
        {
            // The item's own value is used when it is positive, and the definition's value
            // otherwise.
            int power = item.mComat_effectiveness > 0 ? item.mComat_effectiveness : item_define.mComatEffectiveness;
            if (power <= 0)
                return "";
            string ret = makespan("i_power", PromptString.cItemTipPower + ":" + power);
            // A comparison is shown only when ChangeColor is set and both the compared item and
            // its definition are given.
            if (ChangeColor && item_Icontrast != null && item_contrast != null)
                ret += tip_make_change(power - (item_Icontrast.mComat_effectiveness > 0 ? item_Icontrast.mComat_effectiveness : item_contrast.mComatEffectiveness));
            return ret;
        }

        /// <summary>
        /// The base stats of the definition with the item's own additions; with ChangeColor and a
        /// compared item, each line also shows the difference of its upper value.
        /// </summary>
        string tip_make_equip_base(InterItem item, InterItemDef item_define, InterItem item_Icontrast, InterItemDef item_contrast, bool ChangeColor, int targetID)
        {
            bool cmp = ChangeColor && item_Icontrast != null && item_contrast != null;
            // The five arrays are parallel: index i is the same stat across labels, min, max and
            // add.
            string[] labels = { PromptString.cItemTipAC, PromptString.cItemTipMAC, PromptString.cItemTipDC, PromptString.cItemTipMC, PromptString.cItemTipSC };
            int[] min = { item_define.mAC, item_define.mMAC, item_define.mDC, item_define.mMC, item_define.mSC };
            int[] max = { item_define.mACMax, item_define.mMACMax, item_define.mDCMax, item_define.mMCMax, item_define.mSCMax };
            int[] add = { item.mAddAC, item.mAddMAC, item.mAddDC, item.mAddMC, item.mAddSC };
            string[] lines = new string[9];
            for (int i = 0; i < 5; i++)
            {
                int change = 0;
                if (cmp)
                {
                    int[] cmpMax = { item_contrast.mACMax, item_contrast.mMACMax, item_contrast.mDCMax, item_contrast.mMCMax, item_contrast.mSCMax };
                    int[] cmpAdd = { item_Icontrast.mAddAC, item_Icontrast.mAddMAC, item_Icontrast.mAddDC, item_Icontrast.mAddMC, item_Icontrast.mAddSC };
                    // The comparison uses upper values plus additions: max 20 and add 3 against 18
                    // and 0 gives 5, shown as " ↑5".
                    change = max[i] + add[i] - cmpMax[i] - cmpAdd[i];
                }
                // minAdd is passed as 0, so an addition shows as "(+0-add)".
                lines[i] = tip_make_equip_base_base(labels[i], min[i], 0, max[i], add[i], change);
            }
            // Dodge has no item addition, and its comparison is against the compared definition's
            // dodge alone.
            lines[5] = tip_make_equip_base_adv(PromptString.cItemTipDodge, item_define.mDodge, 0, "", cmp ? item_contrast.mDodge : 0, 0);
            lines[6] = tip_make_equip_base_adv(PromptString.cItemCriteRate, item_define.mCritRate, item.mCritRate, "", cmp ? item_contrast.mCritRate : 0, cmp ? item_Icontrast.mCritRate : 0);
            lines[7] = tip_make_equip_base_adv(PromptString.cItemTipMaxHp, item_define.mMaxHp, item.mAddHp, "", cmp ? item_contrast.mMaxHp : 0, cmp ? item_Icontrast.mAddHp : 0);
            lines[8] = tip_make_equip_base_adv(PromptString.cItemTipMaxMp, item_define.mMaxMp, item.mAddMp, "", cmp ? item_contrast.mMaxMp : 0, cmp ? item_Icontrast.mAddMp : 0);
            // Luck comes from the item itself and is appended after the nine stat lines with its
            // own "<br>".
            return join_lines(lines) + (item.mLuck > 0 ? "<br>" + tip_make_equip_base_adv(PromptString.cItemTipLuck, item.mLuck, 0, "", 0, 0) : "");
        }

        /// <summary>
        /// "label: min-max", the additions after it as "(+minAdd-maxAdd)", then the change.
        /// </summary>
        string tip_make_equip_base_base(string label, int min, int minAdd, int max, int maxAdd, int change)
        {
            // A stat that is zero in every part is left out altogether.
            if (min == 0 && minAdd == 0 && max == 0 && maxAdd == 0)
                return "";
            string ret = makespan("i_name", label + "：") + makespan("i_value_base", min + "-" + max);
            if (minAdd != 0 || maxAdd != 0)
                ret += makespan("i_value_add", " (+" + minAdd + "-" + maxAdd + ")");
            return ret + tip_make_change(change);
        }

        /// <summary>
        /// "label: +value suffix", the addition after it; the change is against the compared
        /// item's value and addition when either is given.
        /// </summary>
        string tip_make_equip_base_adv(string label, int value, int add, string suffix, int cmpValue, int cmpAdd)
        {
            if (value == 0 && add == 0)
                return "";
            string ret = makespan("i_name", label + "：") + makespan("i_value_base", "+" + value + suffix);
            if (add != 0)
                ret += makespan("i_value_add", " (+" + add + suffix + ")");
            // A compared item whose value and addition are both 0 shows no change mark.
            if (cmpValue != 0 || cmpAdd != 0)
                ret += tip_make_change(value + add - cmpValue - cmpAdd);
            return ret;
        }

        string tip_make_equip_plus_attr2(string label, int min, int max, int count, string suffix)
        {
            if (min == 0 && max == 0)
                return "";
            // Green once the strengthen level is reached, grey before that.
            return makespan(count > 0 ? "i_title_plus_succ" : "i_title_plus_fail", label + "：" + min + "-" + max + suffix);
        }

        string tip_make_equip_plus_attr(string label, int value, int count, string suffix)
        {
            if (value == 0)
                return "";
            return makespan(count > 0 ? "i_title_plus_succ" : "i_title_plus_fail", label + "：+" + value + suffix);
        }

        /// <summary>
        /// One ordinary strengthen entry: a line per stat, lit once the item reaches its level.
        /// </summary>
        string tip_make_equip_plus_one(InterItem item, InterItemDef item_define, InterItemPlusDef ipd)
        {
            // count is 1 once the item's level reaches the entry's level and 0 before that, and it
            // picks the colour for every line.
            int count = item.mLevel >= ipd.mNeedParam1 ? 1 : 0;
            string title = makespan(count > 0 ? "i_title_plus_succ" : "i_title_plus_fail", "强化+" + ipd.mNeedParam1 + ":");
            string[] lines = {
                tip_make_equip_plus_attr2(PromptString.cItemTipAC, ipd.mAC, ipd.mACMax, count, ""),
                tip_make_equip_plus_attr2(PromptString.cItemTipMAC, ipd.mMAC, ipd.mMACMax, count, ""),
                tip_make_equip_plus_attr2(PromptString.cItemTipDC, ipd.mDC, ipd.mDCMax, count, ""),
                tip_make_equip_plus_attr2(PromptString.cItemTipMC, ipd.mMC, ipd.mMCMax, count, ""),
                tip_make_equip_plus_attr2(PromptString.cItemTipSC, ipd.mSC, ipd.mSCMax, count, ""),
                tip_make_equip_plus_attr(PromptString.cItemTipMaxHp, ipd.MaxHP, count, ""),
                tip_make_equip_plus_attr(PromptString.cItemTipMaxMp, ipd.MaxMP, count, ""),
            };
            string ret = "";
            foreach (string line in lines)
            {
                // Each stat line gets a "<br>" and the title in front, so a non-empty result
                // starts with "<br>".
                if (line.Length > 0)
                    ret += "<br>" + title + line;
            }
            return ret;
        }

        string tip_make_equip_upgrade_base(string label, int value)
        {
            return value == 0 ? "" : makespan("i_name", label + "：") + makespan("i_value_base", "+" + value);
        }

        /// <summary>
        /// A strengthen range: the item's strengthen value plus the whole-body bonus, per end.
        /// </summary>
        string tip_make_equipment_base_base(string label, int strongMin, int addMin, int strongMax, int addMax)
        {
            // The sum is shown as a plain range with no addition and no change mark.
            return tip_make_equip_base_base(label, strongMin + addMin, 0, strongMax + addMax, 0, 0);
        }

        string tip_make_equipment_base_adv(string label, int strong, int add, string suffix, int cmpValue, int cmpAdd)
        {
            // No separate addition is passed on, so the sum shows as a single value.
            return tip_make_equip_base_adv(label, strong + add, 0, suffix, cmpValue, cmpAdd);
        }

        // The map's notices. Each is read into a table by the field names below, in order ("$": a string, else an int), applied to mMap and raised on InterClientEvent for the game side (GameMsgReceive).
        void DispatchMap(int cmd, ByteArray msg)
        {
            switch ((InterMsgId)cmd)
            {
                case InterMsgId.ID_CMD_MAP_ENTER:
                    // Strings are the names with "$". The order must match the server's field
                    // order exactly.
                    netNotifyMapEnter(ReadFields(msg, "id", "type", "$name", "x", "y", "dir", "hp", "maxhp", "gender", "cloth", "weapon",
                        "wing", "mount", "wingitem", "$title", "$guild", "guildcolor", "insignia", "gemstone"));
                    break;
                case InterMsgId.ID_CMD_MAP_LEAVE:
                    // Leave notices carry only the id.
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
                // The "$" is stripped from the key, so "$name" is stored under "name". Other
                // fields are stored as boxed ints.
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
            // The int is reinterpreted as uint before conversion to a string, so -1 becomes
            // "4294967295". That matches the key form that uint ids produce.
            string key = ((uint)(int)d["id"]).ToString();
            lock (mMap.mGhosts)
            {
                // An existing entry is reused, so the main character's entry keeps its
                // InterCharacter object and fields that this notice does not carry.
                InterGhost ghost = mMap.mGhosts.ContainsKey(key) ? mMap.mGhosts[key] : new InterGhost();
                ghost.mID = (uint)(int)d["id"];
                ghost.mName = (string)d["name"];
                ghost.mHp = (int)d["hp"];
                ghost.mMaxHp = (int)d["maxhp"];
                // Entering the map marks the character alive again.
                ghost.mDead = 0;
                ghost.mGhostGender = (int)d["gender"];
                ghost.mInsignia = (int)d["insignia"];
                ghost.mGemStone = (int)d["gemstone"];
                // The old wing is removed first, so a wingitem of 0 leaves the character with no
                // wing.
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
                // The main character's entry is kept when it leaves. Other characters are removed.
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
                // An id missing from the table changes nothing, but the event below is still
                // raised.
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
            // A fresh object for each notice. The ghost entry and the main character's mMounts may
            // end up holding this same instance.
            InterMountDef mount = new InterMountDef();
            mount.mTypeId = (int)d["type"];
            mount.mIndexId = (int)d["index"];
            lock (mMap.mGhosts)
            {
                InterGhost ghost;
                if (mMap.mGhosts.TryGetValue(((uint)(int)d["id"]).ToString(), out ghost))
                    ghost.mInfoMounts = mount;
            }
            // The player's own mount is also kept on the main character, where the mount panels
            // read it.
            if ((uint)(int)d["id"] == _mMainCharacter.mID)
                _mMainCharacter.mMounts = mount;
            InterClientEvent.Call_MAP_MOUNT(d);
        }

        // The server notices that reach the UI (UIMsgReceive): each reads its fields in order, updates the client's tables where it carries their data, and raises its InterClientEvent.
        void DispatchUI(int cmd, ByteArray msg)
        {
            // A new table is made for each notice, so the handlers that receive it can keep it.
            Dictionary<object, object> d = new Dictionary<object, object>();
            switch ((InterMsgId)cmd)
            {
                case InterMsgId.ID_CMD_NPC_TALK_WINDOW:
                    d["windowid"] = msg.readInt();
                    d["talkid"] = msg.readInt();
                    // Ids are read as int and stored as uint, which is the form that ghost keys
                    // and mID use.
                    d["srcid"] = (uint)msg.readInt();
                    d["msg"] = readString(msg);
                    InterClientEvent.Call_NPC_TALK_WINDOW(d);
                    break;
                case InterMsgId.ID_CMD_NPC_TALK_MSG:
                    d["srcid"] = (uint)msg.readInt();
                    d["flags"] = msg.readInt();
                    d["param"] = msg.readInt();
                    d["title"] = readString(msg);
                    d["msg"] = readString(msg);
                    InterClientEvent.Call_NPC_TALK(d);
                    break;
                case InterMsgId.ID_CMD_PLAYER_TALK:
                    d["msg"] = readString(msg);
                    d["seed"] = msg.readInt();
                    InterClientEvent.Call_PLAYER_TALK(d);
                    break;
                case InterMsgId.ID_CMD_TASK:
                    InterTask task = new InterTask();
                    task.mTaskID = msg.readInt();
                    task.mState = msg.readInt();
                    task.mName = readString(msg);
                    task.mShortDesp = readString(msg);
                    task.mParam_1 = msg.readInt();
                    task.mParam_2 = msg.readInt();
                    task.mParam_3 = msg.readInt();
                    task.mParam_4 = msg.readInt();
                    InterClientEvent.Call_TASK(task);
                    break;
                case InterMsgId.ID_CMD_NAME_ADD:
                    InterClientEvent.Call_NAME_ADD((uint)msg.readInt());
                    break;
                case InterMsgId.ID_CMD_NEW_FUNCTION:
                    InterClientEvent.Call_NEW_FUNCTION(ReadFields(msg, "flag", "$Icon", "$msg", "$msgDetail"));
                    break;
                case InterMsgId.ID_CMD_SEVENDAY_WINDOW:
                    InterClientEvent.Call_SEVENDAY_WINDOW(msg.readInt());
                    break;
                case InterMsgId.ID_CMD_OPEN_GUI_PANEL:
                    InterClientEvent.Call_OPEN_GUI_PANEL(msg.readInt());
                    break;
                case InterMsgId.ID_CMD_ACTIVITY_LEVEL:
                    InterClientEvent.Call_ACTIVITY_LEVEL(ReadFields(msg, "allpoint", "$addtype", "addpoint", "addCnt"));
                    break;
                case InterMsgId.ID_CMD_MAIN_POWER:
                    // The old power is captured before the assignment on the next line overwrites
                    // it.
                    d["oldAllce"] = _mMainCharacter.mAllce;
                    d["newAllce"] = _mMainCharacter.mAllce = msg.readInt();
                    InterClientEvent.Call_MAIN_POWER(d);
                    break;
                case InterMsgId.ID_CMD_SUIT_SKILL:
                    d["skill_type"] = msg.readInt();
                    d["skill_isactive"] = msg.readInt();
                    InterClientEvent.Call_SUIT_SKILL(d);
                    break;
                case InterMsgId.ID_CMD_ADD_ROTARY:
                    // The six ints arrive in this order, and each is stored under its name.
                    Dictionary<string, int> r = new Dictionary<string, int>();
                    foreach (string key in new string[] { "Type_Id", "Item_Pos", "Button_Type", "IconID", "Button_Pos", "Cover" })
                        r[key] = msg.readInt();
                    InterClientEvent.Call_ADD_ROTARY(r);
                    break;
                case InterMsgId.ID_CMD_OTHER_PLAYER:
                    InterClientEvent.Call_OTHER_PLAYER((uint)msg.readInt());
                    break;
                case InterMsgId.ID_CMD_PLAYER_INFO:
                    // the inspected player, kept in mMiniGhosts: its worn items (the wing at -62) replace the earlier ones
                    uint playerId = (uint)msg.readInt();
                    // ghost is filled inside the lock and then read after it, when building the
                    // event.
                    InterGhost ghost;
                    lock (mMap.mMiniGhosts)
                    {
                        // The first inspection of a player creates its entry, and later ones reuse
                        // it.
                        if (!mMap.mMiniGhosts.TryGetValue(playerId, out ghost))
                            mMap.mMiniGhosts[playerId] = ghost = new InterGhost();
                        ghost.mID = playerId;
                        ghost.mName = readString(msg);
                        ghost.mGhostJob = msg.readInt();
                        ghost.mGhostGender = msg.readInt();
                        ghost.mLevel = msg.readInt();
                        ghost.mRebornLevel = msg.readInt();
                        // A new mount object each time, so mount data from an earlier inspection
                        // is not carried over.
                        ghost.mInfoMounts = new InterMountDef();
                        ghost.mInfoMounts.mTypeId = msg.readInt();
                        ghost.mInfoMounts.mIndexId = msg.readInt();
                        // Cleared before refilling, so items no longer worn disappear.
                        ghost.mInfoItems.Clear();
                        // The count comes first, then (position, type id) pairs. A count of 0 or
                        // less reads no items.
                        for (int count = msg.readInt(); count > 0; count--)
                        {
                            InterItem worn = new InterItem();
                            worn.mPosition = msg.readInt();
                            worn.mTypeID = msg.readInt();
                            ghost.mInfoItems[worn.mPosition] = worn;
                        }
                    }
                    d["player_id"] = ghost.mID;
                    d["name"] = ghost.mName;
                    InterClientEvent.Call_PLAYER_INFO(d);
                    break;
                case InterMsgId.ID_CMD_TRADE_INVITE:
                    InterClientEvent.Call_TRADE_INVITE(readString(msg));
                    break;
                case InterMsgId.ID_CMD_TRADE_TARGET:
                    // The target is stored before the event, which carries null, so handlers have
                    // to read it from the main character.
                    _mMainCharacter.mTradeTarget = readString(msg);
                    InterClientEvent.Call_TRADE_INFO(null);
                    break;
                case InterMsgId.ID_CMD_CHINA_LIMIT:
                    // The limit time is kept on the client and also passed along with the event.
                    InterClientEvent.Call_CHINA_LIMIT(mChinaLimitTime = msg.readInt());
                    break;
                case InterMsgId.ID_CMD_VIP_INFO:
                    // The VIP level is read first. The time limit that follows goes into the event
                    // table.
                    _mMainCharacter.mVip = msg.readInt();
                    InterClientEvent.Call_VIP_INFO(ReadFields(msg, "timelimit"));
                    break;
                case InterMsgId.ID_CMD_SLOT_ADD:
                    InterClientEvent.Call_SLOT_ADD(null);
                    break;
                case InterMsgId.ID_CMD_SKILL_ADD:
                    InterSkill skill = new InterSkill();
                    skill.mTypeID = msg.readInt();
                    skill.mLevel = msg.readInt();
                    // Any entry of the same type is replaced by a new InterSkill. This notice
                    // sends no mExp.
                    lock (_mMainCharacter.mSkills)
                        _mMainCharacter.mSkills[skill.mTypeID] = skill;
                    InterClientEvent.Call_SKILL_ADD(skill.mTypeID);
                    break;
                case InterMsgId.ID_CMD_GUIDE:
                    InterClientEvent.Call_GUIDE(msg.readInt());
                    break;
                case InterMsgId.ID_CMD_REBORN:
                    // The reborn level is stored on the main character and also passed on as the
                    // event's value.
                    InterClientEvent.Call_REBORN(_mMainCharacter.mRebornLevel = msg.readInt());
                    break;
            }
        }

        /// <summary>
        /// Reports a finished new-hand guide (its GuildTips.GuildType) to the server.
        /// </summary>
        public void RequestNewHandGuide(int guideType)
        {
            // Sent as a single int after the command id.
            ByteArray b = BuildBA((int)InterMsgId.ID_CMD_NEW_HAND_GUIDE);
            b.writeInt(guideType);
            SendMsg(b);
        }
    }
}
