/*
 * Builds item tooltips, sends numbered client requests to the server, and holds much of the
 * client's game state. ItemTip picks a tooltip builder from the item's type, and ItemTipGem and
 * make_gem_base_tip build the tooltip from the item definition alone, as a dictionary of named
 * sections of tagged text. Each request method builds a message with BuildBA from a fixed id,
 * writes its arguments in a set order, and hands it to SendMsg. The netNotify handlers read fields
 * from an incoming ByteArray in the server's order and pass them on through InterClientEvent.
 * Closed and sendCallback share the socket and ping timer with the connection code.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Threading;
using System.Timers;


namespace InterMsg
{
    public partial class InterClient
    {
        #region public

        /// <summary>
        /// Builds the tooltip from a definition only (no item instance), as sections under the keys
        /// Name, Dissipative, Power, Attribute, ShenQi, Stone and Desp. Power is added only when
        /// mComatEffectiveness is above zero, so readers must check for that key before indexing
        /// it. Every other key is always present, possibly with an empty string. Each section is
        /// built in str, which is reset to "" before the next one so text never leaks between keys.
        /// </summary>
        private Dictionary<string, string> ItemTipGem( InterItemDef item_define, bool sell_price)
        {
            Dictionary<string, string> tips = new Dictionary<string, string>();
            
            string str = "";
            string str1 = "";
            str += item_define.mName;
            // Qualities 1 to 5 wrap the name in a colour tag closed by "[-]"; any other quality
            // leaves the name untagged.
            switch (item_define.mQuality)
            {
                case 1:
                    str = "[00b1ff]" + str + "[-]";
                    break;
                case 2:
                    str = "[f100ff]" + str + "[-]";
                    break;
                case 3:
                    str = "[fffa00]" + str + "[-]";
                    break;
                case 4:
                    str = "[ff8400]" + str + "[-]";
                    break;
                case 5:
                    str = "[ff0000]" + str + "[-]";
                    break;
            }
            if (!InterItemDef.IsGemStone(item_define.mTypeID))
            {
                // Current and maximum durability are both shown from mDurationMax, scaled by 1000
                // and plus one: mDurationMax 5000 shows as "6/6", and 0 shows as "1/1".
                str1 = makespan("i_duration", PromptString.cItemDura + (item_define.mDurationMax / 1000 + 1) + "/" + (item_define.mDurationMax / 1000 + 1));
                if (str1.Length > 0)
                {
                    str = str + "<br>" + str1;
                }
            }

            str1 = tip_make_need(item_define);
            if (str1.Length > 0)
            {
                str = str + "<br>" + str1;
            }
            tips.Add("Name",str);

            str = "";
            str1 = tip_make_dissipative1(item_define);
            if (str1.Length > 0)
            {
                str = str + str1;
            }
            tips.Add("Dissipative", str);

            str = "";
            // The Power key is added only inside this branch, and str is reset here so the
            // Attribute section starts empty.
            if(item_define.mComatEffectiveness > 0)
            {
                str1 = makespan("i_power", PromptString.cItemTipPower + ":" + item_define.mComatEffectiveness);
                if (str1.Length > 0)
                {
                    str = str + str1;
                }
                tips.Add("Power", str);
                str = "";
            }

            str1 = make_gem_base_tip(item_define);
            if (str1.Length > 0)
            {
                // The base-attribute header is added only when at least one stat line came back,
                // so an item with no stats gets an empty Attribute entry.
                str =  str + PromptString.cTipBaseAttribute + str1;
            }
            tips.Add("Attribute",str);

            str = "";
            // Suit text is built with -1 as the second argument, and shenqi text is appended
            // straight after it with no separator.
            str1 = tip_make_equip_suit(item_define, -1);
            if (str1.Length > 0)
            {
                str = str +  str1;
            }
            str1 = tip_make_equip_ShenQi(item_define);
            if (str1.Length > 0)
            {
                str = str + str1;
            }
            tips.Add("ShenQi",str);

            str = "";

            // Gem sockets are listed only for plain equipment: magic equipment, gemstones and
            // yuanshen equipment are excluded. No item instance is available here, so null is
            // passed.
            if (InterItemDef.IsEquipment(item_define.mTypeID) && !InterItemDef.IsMagicEquipment(item_define.mTypeID) && !InterItemDef.IsGemStone(item_define.mTypeID) && !InterItemDef.IsYuanShenEquip(item_define.mTypeID))
            {
                str1 = tip_make_gem_star(null, item_define);
                if (str1.Length > 0)
                {
                    str = str + PromptString.cTipGemInaly + str1;
                }
            }
            tips.Add("Stone",str);

            str = "";
            str1 = tip_make_desp(item_define);
            if (str1.Length > 0)
            {
                str = str + PromptString.cTipItemDescription + str1+"  ";
            }
            // Desp always ends with "<br>", even when the description is empty.
            str = str + "<br>";
            tips.Add("Desp", str);
            return tips;
        }

        /// <summary>
        /// An item counts as unenchanted only when all six magicAttach slots are zero or negative;
        /// one positive slot makes it false.
        /// </summary>
        public bool IsItemNotFuMo(InterItem it)
        {
            if (it.magicAttach1 <= 0 && it.magicAttach2 <= 0 && it.magicAttach3 <= 0 && it.magicAttach4 <= 0 && it.magicAttach5 <= 0 && it.magicAttach6 <= 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Keeps the last two digits when the number has more than two characters and the last
        /// digit otherwise. For example, 1205 gives 1205 % 100 = 5 and 35 gives 35 % 10 = 5. The
        /// minus sign counts toward the length, so -5 is reduced modulo 10.
        /// </summary>
        int GetStarNum(int FlagNum)
        {
            return FlagNum % (FlagNum.ToString().Length > 2 ? 100 : 10);
        }

        /// <summary>
        /// Numbers above 9 come back as plain digits, such as "12". Smaller ones get a space on
        /// each side, such as " 5 ".
        /// </summary>
        string  AddSpace(int index)
        {
            return index > 9 ? index.ToString() : " " + index + " ";
        }
        /// <summary>
        /// Returns the definition's base-stat lines joined by "&lt;br&gt;", or "" unless the type
        /// is equipment or shenqi and not magic equipment. str holds the line just built and str1
        /// collects the result; a separator goes in only when str1 already has text, so there is
        /// never a leading or doubled "&lt;br&gt;". Empty lines from the helpers are skipped.
        /// </summary>
        string make_gem_base_tip(InterItemDef item_define)
        {

            string str = "";
            string str1 = "";
            if (
            InterItemDef.IsEquipment(item_define.mTypeID) ||
            InterItemDef.Isshenqi(item_define.mTypeID))
            {
                if (!InterItemDef.IsMagicEquipment(item_define.mTypeID))
                {
                    // The five ranged stats (AC, MAC, DC, MC, SC) go through
                    // tip_make_equip_base_base with their minimum and maximum values, in this
                    // fixed display order.
                    str = tip_make_equip_base_base(PromptString.cItemTipAC, item_define.mAC, 0, item_define.mACMax, 0, 0);
                    if (str.Length > 0)
                    {
                        if (str1.Length > 0)
                        {
                            str1 = str1 + "<br>";
                        }
                        str1 = str1 + str;
                    }
                    str = tip_make_equip_base_base(PromptString.cItemTipMAC, item_define.mMAC, 0, item_define.mMACMax, 0, 0);
                    if (str.Length > 0)
                    {
                        if (str1.Length > 0)
                        {
                            str1 = str1 + "<br>";
                        }
                        str1 = str1 + str;
                    }
                    str = tip_make_equip_base_base(PromptString.cItemTipDC, item_define.mDC, 0, item_define.mDCMax, 0, 0);
                    if (str.Length > 0)
                    {
                        if (str1.Length > 0)
                        {
                            str1 = str1 + "<br>";
                        }
                        str1 = str1 + str;
                    }
                    str = tip_make_equip_base_base(PromptString.cItemTipMC, item_define.mMC, 0, item_define.mMCMax, 0, 0);
                    if (str.Length > 0)
                    {
                        if (str1.Length > 0)
                        {
                            str1 = str1 + "<br>";
                        }
                        str1 = str1 + str;
                    }
                    str = tip_make_equip_base_base(PromptString.cItemTipSC, item_define.mSC, 0, item_define.mSCMax, 0, 0);
                    if (str.Length > 0)
                    {
                        if (str1.Length > 0)
                        {
                            str1 = str1 + "<br>";
                        }
                        str1 = str1 + str;
                    }
                    // Dodge, crit rate, max HP and max MP are single values and go through
                    // tip_make_equip_base_adv with an empty suffix.
                    str = tip_make_equip_base_adv(PromptString.cItemTipDodge, item_define.mDodge, 0, "", 0, 0);
                    if (str.Length > 0)
                    {
                        if (str1.Length > 0)
                        {
                            str1 = str1 + "<br>";
                        }
                        str1 = str1 + str;
                    }
                    str = tip_make_equip_base_adv(PromptString.cItemCriteRate, item_define.mCritRate, 0, "", 0, 0);
                    if (str.Length > 0)
                    {
                        if (str1.Length > 0)
                        {
                            str1 = str1 + "<br>";
                        }
                        str1 = str1 + str;
                    }
                    str = tip_make_equip_base_adv(PromptString.cItemTipMaxHp, item_define.mMaxHp, 0, "", 0, 0);
                    if (str.Length > 0)
                    {
                        if (str1.Length > 0)
                        {
                            str1 = str1 + "<br>";
                        }
                        str1 = str1 + str;
                    }
                    str = tip_make_equip_base_adv(PromptString.cItemTipMaxMp, item_define.mMaxMp, 0, "", 0, 0);
                    if (str.Length > 0)
                    {
                        if (str1.Length > 0)
                        {
                            str1 = str1 + "<br>";
                        }
                        str1 = str1 + str;
                    }

                }
            }
            return str1;
        }



        /// <summary>
        /// Picks the tooltip builder from the item. A null item means only a definition is known,
        /// so ItemTipGem is used. Otherwise the dissipative check runs first, then gemstone,
        /// equipment or wing goes to ItemTipEquipment with the contrast item and flags. Any other
        /// type returns null, so callers must handle a missing tooltip.
        /// </summary>
        public Dictionary<string,string> ItemTip(InterItem item,InterItemDef item_define,
            InterItem item_Icontrast, InterItemDef item_contrast,bool ChangeColor,bool sell_price,bool strong,int targetID =-1)
        {

            if (item == null)
            {
                return ItemTipGem(item_define, sell_price);
            }
            else if (InterItemDef.IsDissipative(item.mTypeID))
            {
                return ItemTipDissipative(item, item_define, sell_price);
            }
            else if (InterItemDef.IsGemStone(item.mTypeID) || InterItemDef.IsEquipment(item.mTypeID) || InterItemDef.IsWingEquip(item.mTypeID))
            {
                return ItemTipEquipment(item, item_define, item_Icontrast, item_contrast, ChangeColor,sell_price,strong,targetID);
            }

            return null;


        }


        public void ActGuildMasterAuth(int type_id)
        {
            // Every request below follows the same pattern: BuildBA starts a message with a fixed
            // id, the writes that follow set the payload layout, and SendMsg sends it. Reordering
            // the writes changes what the server reads.
            ByteArray b = BuildBA(14194);
            b.writeInt(type_id);
            SendMsg(b);

        }

        public void Donate(int type_id)
        {
            ByteArray b = BuildBA(16259);
            b.writeInt(type_id);
            SendMsg(b);
        }
        public void GetVipinfo(int level)
        {
            ByteArray b = BuildBA(16262);
            b.writeInt(level);
            SendMsg(b);
        }
        public void GetVipGift()
        {
            ByteArray b = BuildBA(16264);
            SendMsg(b);
        }

        /// <summary>
        /// Request with no payload, only the message id.
        /// </summary>
        public void ReqUseItemGetBind()
        {
            ByteArray b = BuildBA(14871);
            SendMsg(b);
        }


        public void ReqOpenPanel(int id)
        {
            ByteArray b = BuildBA(16234);
            b.writeInt(id);
            SendMsg(b);


        }

        public void GetDailySignGift()
        {
            ByteArray b = BuildBA(16292);
            SendMsg(b);
        }

        /// <summary>
        /// Writes four ints in order: listing type, position, price type and price amount.
        /// </summary>
        public void ChangeConsignSellStatus(int type,int pos,int priceType,int priceNum)
        {
            ByteArray b = BuildBA(16293);
            b.writeInt(type);
            b.writeInt(pos);
            b.writeInt(priceType);
            b.writeInt(priceNum);
            SendMsg(b);
        }

        public void ReqConsignBuyItem(int itemid1,int itemid2)
        {
            ByteArray b = BuildBA(16297);
            b.writeInt(itemid1);
            b.writeInt(itemid2);
            SendMsg(b);
        }

        public void ReqGetConsignMoney()
        {
            ByteArray b = BuildBA(16299);
            SendMsg(b);
        }

        /// <summary>
        /// The two strings go through writeString between the int fields, so their place in the
        /// payload is fixed by this order.
        /// </summary>
        public void ReqGetConsignBuyInfo(int search_type,int page,string itemName,string consignerName,int moneyType,int sortType)
        {
            ByteArray b = BuildBA(16295);
            b.writeInt(search_type);
            b.writeInt(page);
            writeString(b,itemName);
            writeString(b,consignerName);
            b.writeInt(moneyType);
            b.writeInt(sortType);
            SendMsg(b);

        }

        /// <summary>
        /// Writes the source id, then x, y and direction.
        /// </summary>
        public void OneWorldDirectFly(int srcid,int x,int y,int dir)
        {
            ByteArray b = BuildBA(16260);
            b.writeInt(srcid);
            b.writeInt(x);
            b.writeInt(y);
            b.writeInt(dir);
            SendMsg(b);
        }

        /// <summary>
        /// The local guild goods list is emptied under a lock on that list before the page request
        /// is sent, so entries from the previous page are gone before the new request goes out.
        /// </summary>
        public void ReqGuildShop(int page)
        {
            lock (mMainCharacter.mGuildGoods)
            {
                mMainCharacter.mGuildGoods.Clear();
            }
            ByteArray b = BuildBA(16337);
            b.writeInt(page);
            SendMsg(b);
        }

        /// <summary>
        /// Writes eight ints in parameter order. The server reads them by position, so the
        /// parameter names do not reach it.
        /// </summary>
        public void ReqFast(int postion, int autoUseProtectionProb, int autoBuyProtectionProb, int UpgradeTime, int limitUseGold, int limitUseVcoin, int limitUseUpgradeItem, int limitUseProtectionItem)
        {
            ByteArray b = BuildBA(16342);
            b.writeInt(postion);
            b.writeInt(autoUseProtectionProb);
            b.writeInt(autoBuyProtectionProb);
            b.writeInt(UpgradeTime);
            b.writeInt(limitUseGold);
            b.writeInt(limitUseVcoin);
            b.writeInt(limitUseUpgradeItem);
            b.writeInt(limitUseProtectionItem);
            SendMsg(b);
        }

        public void GuildBuy(int page,int index,int num)
        {
            ByteArray b = BuildBA(16341);
            b.writeInt(page);
            b.writeInt(index);
            b.writeInt(num);
            SendMsg(b);
        }

        /// <summary>
        /// Sends the main player's position and facing as three ints.
        /// </summary>
        public void MainPlayerLocalPosition(int pos_x, int pos_y, int dir)
        {
            ByteArray b = BuildBA(16358);
            b.writeInt(pos_x);
            b.writeInt(pos_y);
            b.writeInt(dir);
            SendMsg(b);
        }
        #region 请求划分物品
        /// <summary>
        /// Writes the bag position, then how many to split off.
        /// </summary>
        public void DivideItem(int Pos,int divide_num){
	        ByteArray b = BuildBA(16360);
	        b.writeInt(Pos);
	        b.writeInt(divide_num);
	        SendMsg(b);
        }
        #endregion


        #region 请求打开邮箱
	    /// <summary>
	    /// Request with no payload; the other mail requests below carry a single int index.
	    /// </summary>
	    public void OpenMail(){
		    ByteArray b = BuildBA(16363);
		    SendMsg(b);
	    }
        #endregion
        #region 请求获取邮箱标题
	    public void GetMailTitle(int index){
		    ByteArray b = BuildBA(16365);
		    b.writeInt(index);
		    SendMsg(b);
	    }
        #endregion
        #region 请求获取邮箱内容
	    public void GetMailData(int index){
		    ByteArray b = BuildBA(16367);
		    b.writeInt(index);
		    SendMsg(b);
	    }
        #endregion

        #region 请求获取邮件附件物品
	    public void GetMailItem(int index){
		    ByteArray b = BuildBA(16369);
		    b.writeInt(index);
		    SendMsg(b);
	    }
        #endregion

        #region 请求使用／卸载坐骑（坐骑）
	    /// <summary>
	    /// Writes the operation code, then the index id and the type id.
	    /// </summary>
	    public void OperatorMount(int Operator,int IndexId,int TypeId){
		    ByteArray b = BuildBA(16375);
		    b.writeInt(Operator);
		    b.writeInt(IndexId);
		    b.writeInt(TypeId);
		    SendMsg(b);
	    }
        #endregion
        #region 请求领悟附魔
	    public void OperatorEnchantment(int posid,int type){
		    ByteArray b = BuildBA(16389);
		    b.writeInt(posid);
		    b.writeInt(type);
		    SendMsg(b);
	    }

	    /// <summary>
	    /// Writes the source position, the target position and the type, in that order.
	    /// </summary>
	    public void OperatorEnchantmentMove(int srcposid,int toposid,int type){
		    ByteArray b = BuildBA(16390);
		    b.writeInt(srcposid);
		    b.writeInt(toposid);
		    b.writeInt(type);
		    SendMsg(b);
	    }
        #endregion
        #region 请求坐骑描述
        public void GetMountDesp(int TypeId){
	        ByteArray b = BuildBA(16378);
	        b.writeInt(TypeId);
	        SendMsg(b);
        }
        #endregion
        #region 一键组队
        /// <summary>
        /// Payload is only the target name, written with writeString.
        /// </summary>
        public void FastTeam(string target_name){
	        ByteArray b = BuildBA(16371);
	        writeString(b,target_name);
	        SendMsg(b);
        }
        #endregion

        /// <summary>
        /// Reads one string and splits it twice: ';' separates records and ',' separates the fields
        /// in a record. For example, "1,2;3,4" becomes a list of two string arrays, {"1","2"} and
        /// {"3","4"}. An empty string still yields one record holding one empty field, and a
        /// trailing ';' adds an empty last record. The list is passed to the event under the key
        /// "info".
        /// </summary>
        public void netNotifyItemStrongInfo(ByteArray msg)
        {

            string result = readString(msg);
            string[] level = result.Split(';');
            List<Object> new_item_list = new List<Object>();

            for (int i = 0; i < level.Length; i++)
            {
                new_item_list.Add(level[i].Split(','));
            }
            Dictionary<Object, Object> tmp = new Dictionary<Object, Object>();
            tmp.Add("info", new_item_list);
            InterClientEvent.Call_NOTIFY_ITEM_STRONG_INFO(tmp);

        }
        /// <summary>
        /// Same parsing as the strengthen info handler, raised through the gem fusion event
        /// instead.
        /// </summary>
        public void netNotifyGemFusionInfo(ByteArray msg)
        {
            string result = readString(msg);
            string[] level = result.Split(';');
            List<Object> new_item_list = new List<Object>();
            for (int i = 0; i < level.Length; i++)
            {
                new_item_list.Add(level[i].Split(','));
            }
            Dictionary<Object, Object> tmp = new Dictionary<Object, Object>();
            tmp.Add("info", new_item_list);
            InterClientEvent.Call_NOTIFY_GEM_FUSION_INFO(tmp);

        }
        /// <summary>
        /// Reads an int, a string and an int, in the order the server wrote them.
        /// </summary>
        public void netNotifyShowGiftList(ByteArray msg)
        {
            Dictionary<Object, Object> tmp = new Dictionary<object, object>();
            int type = msg.readInt();
            string item_name = readString(msg);
            int stat = msg.readInt();


            // GetItemDesp is called once for each comma-separated name, but the event still
            // receives the whole unsplit string under "itemname".
            string[] s = item_name.Split(',');
            for (int i = 0; i < s.Length; i++)
            {
                GetItemDesp(0, s[i], 1);
            }
            tmp.Add("type", type);
            tmp.Add("itemname", item_name);
            tmp.Add("stat", stat);

            InterClientEvent.Call_NOTIFY_SHOW_GIFT_LIST(tmp);
        }


        #endregion
        #region private

        /// <summary>
        /// Counters, ticks and ids held on the client; most start at zero.
        /// </summary>
        public int mCharListChinaLimit = 0;
        public uint mCharListChinaLimitTick = 0;
        public uint mVcoinShopNpcID = 0;

        public int mMoveStep = 0;
        public int mMoveStepRes = 0;

	 //----------------强化系统----------------//
        public int mSteelEquipCostBase = 1000;
        /// <summary>
        /// Numeric tuning values with defaults that apply until something assigns them.
        /// </summary>
        public int mSteelEquipCostMul = 2;
        public int mMaxMagicAnti = 10;
	    public int mWalkSpeedWarriorClientParam = 3;
	    public int mStandRelivePrice = 100;
	    public int mChartOpenLimitLevel = 20;
	    public int mAddDepotPrice = 100;

	    //----------------装备打造----------------//
	    public int mExchangeUpdProbBase = 50;
	    /// <summary>
	    /// Defaults for another group of tuning values and costs.
	    /// </summary>
	    public int mExchangeUpdProbGap = 5;
	    public int mExchangeUpdDropMax = 3;
	    public int mExchangeUpdCostGM = 1000;
	    public int mExchangeUpdCostBV = 100;
	    public int mDirectFlyPrice = 10;
	    public int mFreeDirectFly = 0;
	    public int mWarState = 0;

	    public int mFreeReliveLevel = 0;
	    public int mChinaLimitLv = 0;
	    public int mChinaLimitTime = 0;
	    public uint mChinaLimitTimeTick = 0;

	    public int mOfflineTime = 0;
	    public int mOfflineTimeValide = 0;
	    public int mOfflineTimeValideMax = 0;
	    public int mOfflineExp = 0;
	    public int mOfflinePrice1 = 0;
	    public int mOfflinePrice2 = 0;
	    public int mOfflinePrice4 = 0;

	    public int mChartType = 0;
	    public int mChartPage = 0;
	    public int mChartMyRank = 0;
	    public int mConsignBuyType = 0;
	    public int mConsignBuyPage = 0;

	    /// <summary>
	    /// Hunt paging starts at page 1, while the type and counters start at 0.
	    /// </summary>
	    public int mHuntType = 0;
	    public int mHuntPage = 1;
	    public int mCurHuntPage = 1;
	    public int mFreeHuntTimes = 0;
	    public int mHuntLifeTimes;
	    public int mHuntBuyTimes = 0;
	    public int mLightHuntTimes = 0;

	    public int mProsperity = 0;
	    public int mProsperityNext = 0;
	    public int mInfoItemExchangeResult = 0;
	    public int mInfoItemExchangePos = 0;
	    public int mInfoItemExchangeTypeID = 0;
	    /// <summary>
	    /// Private string state, starting empty.
	    /// </summary>
	    string _mInfoItemExchangeMsg = "";
	    string _mBlackBoardTitle = "";
	    string _mBlackBoardMsg = "";
	    public int mBlackBoardFlags = 0;


	    /// <summary>
	    /// Per-status stat bonuses, grouped by status with a minimum and a maximum for each stat;
	    /// all start at zero.
	    /// </summary>
	    public int mStatusQiseshendanAC = 0;
	    public int mStatusQiseshendanACMax = 0;
	    public int mStatusQiseshendanMAC = 0;
	    public int mStatusQiseshendanMACMax = 0;
	    public int mStatusQiseshendanDC = 0;
	    public int mStatusQiseshendanDCMax = 0;
	    public int mStatusQiseshendanMC = 0;
	    public int mStatusQiseshendanMCMax = 0;
	    public int mStatusQiseshendanSC = 0;
	    public int mStatusQiseshendanSCMax = 0;
	    public int mStatusQiseshendanHpmaxBase = 0;
	    public int mStatusQiseshendanHpmaxGap = 0;
	    public int mStatusQiseshendanMpmaxBase = 0;
	    public int mStatusQiseshendanMpmaxGap = 0;

	    public int mStatusYuanshenhutiAC = 0;
	    public int mStatusYuanshenhutiACMax = 0;
	    public int mStatusYuanshenhutiMAC = 0;
	    public int mStatusYuanshenhutiMACMax = 0;
	    public int mStatusYuanshenhutiDC = 0;
	    public int mStatusYuanshenhutiDCMax = 0;
	    public int mStatusYuanshenhutiMC = 0;
	    public int mStatusYuanshenhutiMCMax = 0;
	    public int mStatusYuanshenhutiSC = 0;
	    public int mStatusYuanshenhutiSCMax = 0;

	    public int mStatusVipAC = 0;
	    public int mStatusVipACMax = 0;
	    public int mStatusVipMAC = 0;
	    public int mStatusVipMACMax = 0;
	    public int mStatusVipDC = 0;
	    public int mStatusVipDCMax = 0;
	    public int mStatusVipMC = 0;
	    public int mStatusVipMCMax = 0;
	    public int mStatusVipSC = 0;
	    public int mStatusVipSCMax = 0;
	    public int mStatusVipHp = 0;

	    public int mStatusBaqihutiAC = 0;
	    public int mStatusBaqihutiACMax = 0;
	    public int mStatusBaqihutiMAC = 0;
	    public int mStatusBaqihutiMACMax = 0;
	    public int mStatusBaqihutiDC = 0;
	    public int mStatusBaqihutiDCMax = 0;
	    public int mStatusBaqihutiMC = 0;
	    public int mStatusBaqihutiMCMax = 0;
	    public int mStatusBaqihutiSC = 0;
	    public int mStatusBaqihutiSCMax = 0;

	    public int mDeleteExchangeUpdFromEquip = 0;
	    public int mDieDropBagProb = 0;
	    public int mDieDropLoadProb = 0;


	    /// <summary>
	    /// Ping bookkeeping as unsigned tick values, next to protect-item pricing and probability
	    /// defaults.
	    /// </summary>
	    public uint mPingTick = 0;
	    public uint mPingTime = 0;
	    public uint mPingWatchDog = 0;
	    public int mProtectItemPrice = 100;
	    public int mProtectItemProbMax = 100;
	    public int mProtectItemProb = 30;
	    public int mProtectItemAdd = 3;

	    public int mSkillSendTag = 100;
	    public int mUseItemSendTag = 100;
	    public int mPlayerNameHeight = 80;
	    public int mNpcNameHeight = 80;

	    //---------------宝石装备------------------------//
	    public int mUpstoneSuitSetMinLevel = 0;
	    /// <summary>
	    /// Gem, upgrade-stone and feather limits, all zero until assigned.
	    /// </summary>
	    public int mUpStoneFusionNum = 0;
	    public int mGemStoneFusionNum = 0;
	    public int mFeatherFusionNum = 0;
	    public int mUpStoneMaxLevel = 0;
	    public int mGemStoneMaxLevel = 0;
	    public int mGemStoneDebrislType = 0;
	    public int mGemStoneTypeMax = 0; //能够强化的最大宝石
	    public int mFeatherMaxLevel = 0;
	    public int mFusionPriorityBindFlag = 0;

	    string _mGuildCondition = "";

	    /// <summary>
	    /// Twelve fixed display labels in a public, mutable list, so other code can change them at
	    /// run time.
	    /// </summary>
	    public List<String> ArriteName = new List<String>(){
		    	"最小物攻","最大物攻","最小魔攻","最大魔攻","最小道攻","最大道攻","血　　量","最小物防","最大物防","最小魔防","最大魔防","暴　　击"
	    };
	    string _mRegURL = "";
	    string _mLoginURL = "";
	    string _mPayURL = "";
	    string _mWebhomeURL = "";
	    string _mBBSURL = "";
	    string _mDownloadURL = "";
	    string _mKefuURL = "";
	    string _mFangchmURL = "";
        public int StrengthenNum = 0;
        /// <summary>
        /// Three nested maps keyed by int, each mapping an int key to an int value; all start
        /// empty.
        /// </summary>
        public Dictionary<int, Dictionary<int, int>> SoldiersStrengthen = new Dictionary<int, Dictionary<int, int>>();
        public Dictionary<int, Dictionary<int, int>> MasterStrengthen = new Dictionary<int, Dictionary<int, int>>();
        public Dictionary<int, Dictionary<int, int>> PriestsStrengthen = new Dictionary<int, Dictionary<int, int>>();

	    /// <summary>
	    /// Per-client collections are created when the object is made, so they start empty and are
	    /// never null at first.
	    /// </summary>
	    List<InterChar> _mCharList = new List<InterChar>();
	    InterCharacter _mMainCharacter = new InterCharacter();
	    Dictionary<object, InterMountDef> _mMountDesp = new Dictionary<object, InterMountDef>();
	    public Dictionary<int, InterItemDef> mItemDesp2 = new Dictionary<int, InterItemDef>();
      
        Dictionary<object, object> _mGemList = new Dictionary<object, object>();



	    Dictionary<object, object> _mEquipWindow = new Dictionary<object, object>();
	    Dictionary<int, Dictionary<int, InterEquipWindow>> _mTargetEquipWindow = new Dictionary<int, Dictionary<int, InterEquipWindow>>();
	    Dictionary<object, object> _mSkillDesp = new Dictionary<object, object>();
	    Dictionary<int, object> _mSkillSuitName = new Dictionary<int, object>();
	    Dictionary<int, object> _mSuitSetDesp = new Dictionary<int, object>();

	    Dictionary<object, object> _mVcoinShopItemList = new Dictionary<object, object>();
	    Dictionary<string, object> _mEnable_Window = new Dictionary<string, object>();
	    Dictionary<object, object> _mCountDownTime = new Dictionary<object, object>();
	    List<object> _mTreasureList = new List<object>();
	    List<object> _mTreasureRecentList = new List<object>();
	    List<object> _mTreasureFindResult = new List<object>();
	    List<object> _mTreasureFindNews = new List<object>();

	    Dictionary<string, InterGuild> _mGuildList = new Dictionary<string, InterGuild>();
	    InterGhost _mVcoinShopNpc = new InterGhost();

	    Dictionary<string, List<string>> _mMiniMapConn = new Dictionary<string, List<string>>();

	    List<object> _mChatHistroy = new List<object>();
	    List<object> _mDelayMsg = new List<object>();

	    List<Dictionary<object, object>> _mChartData = new List<Dictionary<object, object>>();
	    List<object> _mConsignBuyData = new List<object>();

	    Dictionary<object, object> _mHuntLifeDesp = new Dictionary<object, object>();
	    List<object> _mHuntData = new List<object>();

	    string _mResPath = "";

	    /// <summary>
	    /// Each table has 256 zeroed entries, so indexes 0 to 255 are in range.
	    /// </summary>
	    int[] mDict = new int[256];
	    int[] mDict2 = new int[256];

	    /// <summary>
	    /// State for reading incoming messages: no length read yet, length zero, an empty buffer,
	    /// and last command zero.
	    /// </summary>
	    bool mMsgLengthReaded = false;
	    int mMsgLength = 0;
	    ByteArray mMsg = new ByteArray();
	    int mLastCommand = 0;

	    Dictionary<int, uint> mSkillTimeRecord = new Dictionary<int, uint>();

	    public InterMap mMap =new InterMap();
	   
	    public int mRunTag=0;
        int ipIndex = -1;
        bool isDomainName = false;


        #region 精炼连击
        uint Time_YeManChongZhuang = 0;
        #endregion
        /// <summary>
        /// sendMutex is held by Closed while the socket is closed and cleared. A Mutex must be
        /// released on the thread that acquired it.
        /// </summary>
        bool threadRecflag = true;
        Mutex sendMutex = new Mutex();
        Mutex timerMutex = new Mutex();

    


        /// <summary>
        /// These fields are static, so every InterClient instance shares them. HEAD_Length is fixed
        /// at 4.
        /// </summary>
        static int mBeautyFlag = 0;
        static int mOldCloth = 0;
        static int mWeapon = 0;
        static int mTexiao = 0;
        static int mEquipef = 0;
        static int HEAD_Length = 4;
    

        /// <summary>
        /// Completes an asynchronous send, using the Socket passed as the async state. Any
        /// exception, including a failed cast when the state is not a Socket, is treated as a lost
        /// connection: the disconnect event is raised with "sendCallback" and the ping timer is
        /// stopped.
        /// </summary>
        void sendCallback(IAsyncResult asyncSend)
        {
            try
            {
                Socket sock1 = (Socket)asyncSend.AsyncState;
                sock1.EndSend(asyncSend);
            }
            catch (Exception)
            {

                InterClientEvent.Call_NOTIFY_DISCONNECT("sendCallback");
                this.pingTimer.Stop();
            }
            
            
        }

        /// <summary>
        /// Closes the socket and sets mSock to null while holding sendMutex. Because the catch
        /// takes every exception, ReleaseMutex after the block still runs when Close throws. In
        /// that case the null assignment inside the try is skipped.
        /// </summary>
        public void Closed()
        {
            sendMutex.WaitOne();
            try
            {
                if (mSock != null)
                {
                    mSock.Close();
                }
                mSock = null;
            }
            catch
            {

            }
            sendMutex.ReleaseMutex();
        }

        /// <summary>
        /// Returns at most byteCount bytes, sized by what the socket already has buffered. With 4
        /// requested and 2 available, the result is a 2-byte array, so callers must check the
        /// length they got.
        /// </summary>
        private byte[] readByteBySocket(Socket socket, int byteCount)
        {
            byte[] read_byte;
            if( socket!=null && socket.Available >= byteCount)
            {
                read_byte = new byte[byteCount];
            }
            else
            {
                read_byte = new byte[socket.Available];
            }
            socket.Receive(read_byte); 


            return read_byte;


        }





        /// <summary>
        /// Reads three ints in server order into the keys ilevel, ireborn_level and ipercentage,
        /// then raises the world-level event.
        /// </summary>
        void netNotifyWorldLevelEffect(ByteArray msg)
        {
            var ret = new Dictionary<string, int>();

            ret.Add("ilevel", msg.readInt());
            ret.Add("ireborn_level", msg.readInt());
            ret.Add("ipercentage", msg.readInt());

            InterClientEvent.Call_NOTIFY_WORLDLEVEL_EFFECT(ret);

        }
        #endregion
    }
}
