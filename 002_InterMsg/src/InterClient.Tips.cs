using System.Collections.Generic;

namespace InterMsg
{
    /// <summary>
    /// The pieces of the item tooltips: NGUI colour-tagged text, lines joined by "&lt;br&gt;", each
    /// piece "" when there is nothing to show.
    /// </summary>
    public partial class InterClient
    {
        static Dictionary<string, string> mSpanColor = new Dictionary<string, string>()
        {
            { "i_name", "e6c89b" }, { "i_value_base", "ffffff" }, { "i_value_add", "00b1ff" },
            { "i_duration", "c8c8c8" }, { "i_power", "ff8400" }, { "i_desp", "c8c8c8" },
            { "i_title_upgrade", "fffa00" }, { "i_title_plus_succ", "00ff00" }, { "i_title_plus_fail", "808080" },
            { "i_need_ok", "00ff00" }, { "i_need_fail", "ff0000" }, { "i_gray", "808080" },
            { "i_up", "00ff00" }, { "i_down", "ff0000" },
        };
        static string[] mQualityColor = { "00b1ff", "f100ff", "fffa00", "ff8400", "ff0000" };

        string makespan(string cssClass, string text)
        {
            if (text.Length == 0 || !mSpanColor.ContainsKey(cssClass))
                return text;
            return "[" + mSpanColor[cssClass] + "]" + text + "[-]";
        }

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
            return change > 0 ? makespan("i_up", " ↑" + change) : makespan("i_down", " ↓" + (-change));
        }

        private Dictionary<string, string> ItemTipDissipative(InterItem item, InterItemDef item_define, bool sell_price)
        {
            Dictionary<string, string> tips = new Dictionary<string, string>();
            tips.Add("Name", join_lines(tip_make_name(item, item_define), tip_make_need(item_define)));
            tips.Add("Dissipative", tip_make_dissipative1(item_define));
            if (sell_price)
                tips.Add("SellPrice", tip_make_sell_price(item, item_define));
            string desp = tip_make_desp(item_define);
            tips.Add("Desp", desp.Length > 0 ? PromptString.cTipItemDescription + desp : "");
            return tips;
        }

        string tip_make_name(InterItem item, InterItemDef item_define)
        {
            if (item_define.mQuality < 1 || item_define.mQuality > 5)
                return item_define.mName;
            return "[" + mQualityColor[item_define.mQuality - 1] + "]" + item_define.mName + "[-]";
        }

        string tip_make_duration(InterItem item)
        {
            if (item.mDuraMax <= 0)
                return "";
            return makespan("i_duration", PromptString.cItemDura + (item.mDuration / 1000 + 1) + "/" + (item.mDuraMax / 1000 + 1));
        }

        string tip_make_need(InterItemDef item_define)
        {
            if (item_define.mNeedLevel <= 0)
                return "";
            return makespan(mMainCharacter.mLevel >= item_define.mNeedLevel ? "i_need_ok" : "i_need_fail", "需要等级：" + item_define.mNeedLevel);
        }

        string tip_make_dissipative1(InterItemDef item_define)
        {
            if (!InterItemDef.IsDissipative(item_define.mTypeID))
                return "";
            return join_lines(item_define.mHp > 0 ? makespan("i_value_base", "恢复生命：+" + item_define.mHp) : "",
                item_define.mMp > 0 ? makespan("i_value_base", "恢复魔法：+" + item_define.mMp) : "");
        }

        string tip_make_equip_ShenQi(InterItemDef item_define)
        {
            return InterItemDef.Isshenqi(item_define.mTypeID) ? makespan("i_title_upgrade", "[神器]") + "<br>" : "";
        }

        /// <summary>
        /// The four inlay slots; with no item (a definition alone) all are empty.
        /// </summary>
        string tip_make_gem_star(InterItem item, InterItemDef item_define)
        {
            int[] stones = item == null ? new int[4] : new int[] { item.mStone1, item.mStone2, item.mStone3, item.mStone4 };
            string[] lines = new string[4];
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
            int power = item.mComat_effectiveness > 0 ? item.mComat_effectiveness : item_define.mComatEffectiveness;
            if (power <= 0)
                return "";
            string ret = makespan("i_power", PromptString.cItemTipPower + ":" + power);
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
                    change = max[i] + add[i] - cmpMax[i] - cmpAdd[i];
                }
                lines[i] = tip_make_equip_base_base(labels[i], min[i], 0, max[i], add[i], change);
            }
            lines[5] = tip_make_equip_base_adv(PromptString.cItemTipDodge, item_define.mDodge, 0, "", cmp ? item_contrast.mDodge : 0, 0);
            lines[6] = tip_make_equip_base_adv(PromptString.cItemCriteRate, item_define.mCritRate, item.mCritRate, "", cmp ? item_contrast.mCritRate : 0, cmp ? item_Icontrast.mCritRate : 0);
            lines[7] = tip_make_equip_base_adv(PromptString.cItemTipMaxHp, item_define.mMaxHp, item.mAddHp, "", cmp ? item_contrast.mMaxHp : 0, cmp ? item_Icontrast.mAddHp : 0);
            lines[8] = tip_make_equip_base_adv(PromptString.cItemTipMaxMp, item_define.mMaxMp, item.mAddMp, "", cmp ? item_contrast.mMaxMp : 0, cmp ? item_Icontrast.mAddMp : 0);
            return join_lines(lines) + (item.mLuck > 0 ? "<br>" + tip_make_equip_base_adv(PromptString.cItemTipLuck, item.mLuck, 0, "", 0, 0) : "");
        }

        /// <summary>
        /// "label: min-max", the additions after it as "(+minAdd-maxAdd)", then the change.
        /// </summary>
        string tip_make_equip_base_base(string label, int min, int minAdd, int max, int maxAdd, int change)
        {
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
            if (cmpValue != 0 || cmpAdd != 0)
                ret += tip_make_change(value + add - cmpValue - cmpAdd);
            return ret;
        }

        string tip_make_equip_plus_attr2(string label, int min, int max, int count, string suffix)
        {
            if (min == 0 && max == 0)
                return "";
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
            return tip_make_equip_base_base(label, strongMin + addMin, 0, strongMax + addMax, 0, 0);
        }

        string tip_make_equipment_base_adv(string label, int strong, int add, string suffix, int cmpValue, int cmpAdd)
        {
            return tip_make_equip_base_adv(label, strong + add, 0, suffix, cmpValue, cmpAdd);
        }
    }
}
