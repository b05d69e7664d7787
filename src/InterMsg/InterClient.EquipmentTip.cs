/*
 * Builds the markup text for equipment tooltips, using makespan to wrap text in named colour
 * classes and "<br>" to separate lines. ItemTipEquipment is the entry point: it fills a dictionary
 * keyed by section name, and each section comes from its own helper, such as the suit, strengthen
 * or gem helper. Most helpers return an empty string when there is nothing to show, and callers
 * check Length before adding it. The strengthen helpers compare an item level or a whole-body
 * upgrade count with thresholds to pick a reached colour or a grey one. Data comes from
 * mMainCharacter when the target id is -1 or the main character's own id, and otherwise from
 * mMap.mMiniGhosts keyed by that id.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;

namespace InterMsg
{
    public partial class InterClient
    {
        /// <summary>
        /// 强化等级达到 level 时显示颜色，未达到的为灰色
        /// </summary>
        private string tip_make_equip_plus_LevelTip(string label, int min, int max ,int Strengthenlevel, Dictionary<int, int> param)
        {
            string ret = "";
            string valueText = "";
            // valueText is used only as a gate and never appears in the output. When both min and
            // max are zero or below, the method returns an empty string before building any
            // labels.
            if ((0 < min) || (0 < max))
            {
                valueText += makespan("i_value_base", min + "-");
                valueText += makespan("i_value_base", max + "");
            }
            if (valueText.Length == 0)
                return valueText;

            // The prefix depends only on min: min 0 gives the maximum form and any other min gives
            // the minimum form. The two special labels are replaced outright instead of being
            // wrapped.
            switch (label)
            {
                case "生命上限":
                    if (min == 0)
                        label = "最大生命：";
                    else
                        label = "最小生命：";
                    break;
                case "魔法上限":
                    if (min == 0)
                        label = "最大魔法：";
                    else
                        label = "最小魔法：";
                    break;
                default:
                    if (min == 0)
                        label = "最大" + label + "：";
                    else
                        label = "最小" + label + "：";
                    break;
            };
            // Keys are visited in the dictionary's enumeration order, and each key is a required
            // strengthen level. For example, with Strengthenlevel 7, min 0, max 5 and param {6:2,
            // 8:3}, level 6 gives an i_name span followed by "0+2", and level 8 gives an
            // i_title_plus_fail span with "0+3" inside it.
            foreach (int level in param.Keys)
            {
                if (Strengthenlevel >= level)
                {
                    // max == -1 prints a single value followed by "&". Because of the guard above,
                    // this branch can only run when min is above zero.
                    if (max == -1)
                    {
                        ret += makespan("i_name", "[强化+" + level + "] " + label + ":") + param[level] + "&";
                    }
                    else if (min == 0)
                    {
                        // In the reached case the value text sits outside the span, so only the
                        // title takes the i_name colour.
                        ret += makespan("i_name", "[强化+" + level + "] " + label + ":")
                            + min + "+" + param[level];

                    }
                    else
                    {
                        // With a non-zero min the value is printed first and max after it, e.g.
                        // param 4 and max 9 give "4+9".
                        ret += makespan("i_name", "[强化+" + level + "] " + label + ":")
                            + param[level] + "+" + max;
                    }
                }
                else
                {

                    // In the unreached case the two range forms put the value inside the fail
                    // span, so the whole line is grey. The -1 form still leaves its value outside
                    // the span.
                    if (max == -1)
                    {
                        ret += makespan("i_title_plus_fail", "[强化+" + level + "] " + label + ":")
                             + param[level] + "&";
                    }
                    else if (min == 0)
                    {
                        ret += makespan("i_title_plus_fail", "[强化+" + level + "] " + label + ":"
                            + min + "+" + param[level]);

                    }
                    else
                    {
                        ret += makespan("i_title_plus_fail", "[强化+" + level + "] " + label + ":"
                            + param[level] + "+" + max);
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Sorts the definition's plus entries and sends each one to a builder: need type 200 goes
        /// to the activation builder and every other type goes to tip_make_equip_plus_one. The
        /// non-empty results are joined directly, and this method adds no separator.
        /// </summary>
        private string tip_make_equip_plus_all(InterItem item, InterItemDef item_define)
        {
            String result = "";
            // List.Sort reorders the definition's own list in place, so the new order remains for
            // every later call on the same definition.
            item_define.mPlusA.Sort(); //强化提示tip会乱，重新排序
            foreach (InterItemPlusDef ipd in item_define.mPlusA)
            {
                String tmp;
                if (200 == ipd.mNeedType)
                {
                    //激活特效条件
                    tmp = tip_make_upgrade_activate(item, item_define, ipd);

                }
                else
                {
                    tmp = tip_make_equip_plus_one(item, item_define, ipd);
                }

                if (tmp.Length > 0)
                {
                    result += tmp;
                }
            }
            return result;
        }
        /// <summary>
        /// Builds one line per non-zero stat of an activation entry. count is passed as 1 when the
        /// entry's required plus level is reached, and left at 0 otherwise. AddInfo and critSuffix
        /// carry the matching succ or fail colour.
        /// </summary>
        private string tip_make_upgrade_activate(InterItem item, InterItemDef item_define, InterItemPlusDef ipd)
        {
            String result = "";
            int count = 0;
            string Plus_Title = "";
            string AddInfo = "";
            bool flag = false;
            string critSuffix = "";

            critSuffix = "(暴击+" + ipd.mCriteRate + ")";
            Plus_Title = "强化+" + ipd.mNeedParam1 + ":";
            // Below level 6, any entry that needs 6 or more is grey with count 0. Entries that
            // need less than 6 leave flag false and give an empty result. A negative mLevel
            // matches no band, so it also gives an empty result.
            if ((0 <= item.mLevel) && (6 > item.mLevel)
                && (6 <= ipd.mNeedParam1))
            {
                AddInfo += makespan("i_title_plus_fail", Plus_Title);
                critSuffix = makespan("i_title_plus_fail", critSuffix);
                flag = true;
            }
            else if ((6 <= item.mLevel) && (8 > item.mLevel))
            {
                // At levels 6 to 7, a need of 6 counts as reached. Any need above the current
                // level is grey. A need such as 7 matches neither test and gives nothing.
                if (6 == ipd.mNeedParam1)
                {
                    AddInfo += makespan("i_title_plus_succ", Plus_Title);
                    critSuffix = makespan("i_title_plus_succ", critSuffix);
                    count = 1;
                    flag = true;
                }
                if (item.mLevel < ipd.mNeedParam1)
                {
                    AddInfo += makespan("i_title_plus_fail", Plus_Title);
                    critSuffix = makespan("i_title_plus_fail", critSuffix);
                    flag = true;
                }
            }
            else if ((8 <= item.mLevel) && (10 > item.mLevel))
            {
                // At levels 8 to 9, needs of 6 and 8 count as reached. For example, level 9 with
                // need 10 falls to the grey branch with count 0.
                if (6 == ipd.mNeedParam1)
                {
                    AddInfo += makespan("i_title_plus_succ", Plus_Title);
                    critSuffix = makespan("i_title_plus_succ", critSuffix);
                    count = 1;
                    flag = true;
                }
                if (8 == ipd.mNeedParam1)
                {
                    AddInfo += makespan("i_title_plus_succ", Plus_Title);
                    critSuffix = makespan("i_title_plus_succ", critSuffix);
                    count = 1;
                    flag = true;
                }
                if (item.mLevel < ipd.mNeedParam1)
                {
                    AddInfo += makespan("i_title_plus_fail", Plus_Title);
                    critSuffix = makespan("i_title_plus_fail", critSuffix);
                    flag = true;
                }
            }
            else if ((10 <= item.mLevel))
            {
                // At level 10 and above, only needs of 6, 8 and 10 are shown, and all as reached.
                // Other needs, such as 12, give nothing because this band has no grey branch.
                if (6 == ipd.mNeedParam1)
                {
                    AddInfo += makespan("i_title_plus_succ", Plus_Title);
                    critSuffix = makespan("i_title_plus_succ", critSuffix);
                    count = 1;
                    flag = true;
                }
                if (8 == ipd.mNeedParam1)
                {
                    AddInfo += makespan("i_title_plus_succ", Plus_Title);
                    critSuffix = makespan("i_title_plus_succ", critSuffix);
                    count = 1;
                    flag = true;
                }
                if (10 == ipd.mNeedParam1)
                {
                    AddInfo += makespan("i_title_plus_succ", Plus_Title);
                    critSuffix = makespan("i_title_plus_succ", critSuffix);
                    count = 1;
                    flag = true;
                }
            }

            // Each stat adds a line only when its helper returns text. Every line repeats the same
            // coloured title prefix and the same crit suffix, so one entry with three non-zero
            // stats shows the title three times.
            if (flag)
            {
                string tmp = tip_make_equip_plus_attr2(
                    PromptString.cItemTipActivateAC,
                    ipd.mAC,
                    ipd.mACMax, count, "");
                if (tmp.Length > 0)
                {
                    result += "<br>" + AddInfo + tmp + critSuffix;
                }

                tmp = tip_make_equip_plus_attr2(
                    PromptString.cItemTipActivateMAC,
                    ipd.mMAC,
                    ipd.mMACMax, count, "");
                if (tmp.Length > 0)
                {
                    result += "<br>" + AddInfo + tmp + critSuffix;
                }

                tmp = tip_make_equip_plus_attr2(
                    PromptString.cItemTipActivateDC,
                    ipd.mDC,
                    ipd.mDCMax, count, "");
                if (tmp.Length > 0)
                {
                    result += "<br>" + AddInfo + tmp + critSuffix;
                }

                tmp = tip_make_equip_plus_attr2(
                    PromptString.cItemTipActivateMC,
                    ipd.mMC,
                    ipd.mMCMax, count, "");

                if (tmp.Length > 0)
                {
                    result += "<br>" + AddInfo + tmp + critSuffix;
                }

                tmp = tip_make_equip_plus_attr2(
                    PromptString.cItemTipActivateSC,
                    ipd.mSC,
                    ipd.mSCMax, count, "");

                if (tmp.Length > 0)
                {
                    result += "<br>" + AddInfo + tmp + critSuffix;
                }

                tmp = tip_make_equip_plus_attr(
                    PromptString.cItemTipLuck, ipd.mLuck, count, "");

                if (tmp.Length > 0)
                {
                    result += "<br>" + AddInfo + tmp + critSuffix;
                }

                tmp = tip_make_equip_plus_attr(
                    PromptString.cItemTipUnluck, ipd.mCurse, count, "");

                if (tmp.Length > 0)
                {
                    result += "<br>" + AddInfo + tmp + critSuffix;
                }

                tmp = tip_make_equip_plus_attr(
                    PromptString.cItemTipAcc,
                    ipd.Accuracy, count, "");
                if (tmp.Length > 0)
                {
                    result += "<br>" + AddInfo + tmp + critSuffix;
                }

                tmp = tip_make_equip_plus_attr(
                    PromptString.cItemTipDodge,
                    ipd.Dodge, count, "");
                if (tmp.Length > 0)
                {
                    result += "<br>" + AddInfo + tmp + critSuffix;
                }

                // Anti-magic is shown as AntiMagic divided by mMaxMagicAnti and then multiplied by
                // 100, with a percent sign.
                tmp = tip_make_equip_plus_attr(
                    PromptString.cItemTipMDodge,
                    ipd.AntiMagic / mMaxMagicAnti * 100, count, "%");
                if (tmp.Length > 0)
                {
                    result += "<br>" + AddInfo + tmp + critSuffix;
                }

                // The poison value is multiplied by 10 for display, so 3 shows as 30%.
                tmp = tip_make_equip_plus_attr(
                    PromptString.cItemTipPosionDodge,
                    ipd.AntiPosion * 10, count, "%");
                if (tmp.Length > 0)
                {
                    result += "<br>" + AddInfo + tmp + critSuffix;
                }

                tmp = tip_make_equip_plus_attr(
                    PromptString.cItemTipMaxHp,
                    ipd.MaxHP, count, "");
                if (tmp.Length > 0)
                {
                    result += "<br>" + AddInfo + tmp + critSuffix;
                }

                tmp = tip_make_equip_plus_attr(
                    PromptString.cItemTipMaxMp,
                    ipd.MaxMP, count, "");
                if (tmp.Length > 0)
                {
                    result += "<br>" + AddInfo + tmp + critSuffix;
                }

                // The percentage HP and MP lines reuse the flat HP and MP labels. Only the "%"
                // suffix tells them apart from the flat lines above.
                tmp = tip_make_equip_plus_attr(
                    PromptString.cItemTipMaxHp,
                    ipd.MaxHPPres, count, "%");
                if (tmp.Length > 0)
                {
                    result += "<br>" + AddInfo + tmp + critSuffix;
                }

                tmp = tip_make_equip_plus_attr(
                    PromptString.cItemTipMaxMp,
                    ipd.MaxMPPres, count, "%");
                if (tmp.Length > 0)
                {
                    result += "<br>" + AddInfo + tmp + critSuffix;
                }

            }

            return result;
        }
        /// <summary>
        /// Joins the five upgrade stat lines from the item's mUpd fields. If any line is present,
        /// it puts a header in front that shows the remaining upgrade count.
        /// </summary>
        private string tip_make_equip_upgrade(InterItem item, InterItemDef item_define)
        {
            String result = "";
            String tmp;

            tmp = tip_make_equip_upgrade_base(
                PromptString.cItemTipMaxAC,
                item.mUpdAC);
            if (tmp.Length > 0)
            {
                // A break is added only between entries, so the joined text never starts with
                // "<br>".
                if (result.Length > 0)
                {
                    result += "<br>";
                }
                result += tmp;
            }

            tmp = tip_make_equip_upgrade_base(
                PromptString.cItemTipMaxMAC,
                item.mUpdMAC);
            if (tmp.Length > 0)
            {
                if (result.Length > 0)
                {
                    result += "<br>";
                }
                result += tmp;
            }

            tmp = tip_make_equip_upgrade_base(
                PromptString.cItemTipMaxDC,
                item.mUpdDC);
            if (tmp.Length > 0)
            {
                if (result.Length > 0)
                {
                    result += "<br>";
                }
                result += tmp;
            }

            tmp = tip_make_equip_upgrade_base(
                PromptString.cItemTipMaxMC,
                item.mUpdMC);
            if (tmp.Length > 0)
            {
                if (result.Length > 0)
                {
                    result += "<br>";
                }
                result += tmp;
            }

            tmp = tip_make_equip_upgrade_base(
                PromptString.cItemTipMaxSC,
                item.mUpdSC);
            if (tmp.Length > 0)
            {
                if (result.Length > 0)
                {
                    result += "<br>";
                }
                result += tmp;
            }

            if (result.Length > 0)
            {

                // The remaining count is 10 minus mUpgradeCount; an item upgraded 3 times shows 7.
                result = makespan("i_title_upgrade", PromptString.cItemTipUpdProp) +
                    makespan("i_desp", "(剩余强化次数" + (10 - item.mUpgradeCount) + ")")
                    + "<br>" + result;
            }

            return result;

        }
        /// <summary>
        /// Gives the crit line only when mCritRate is above zero, and an empty string otherwise.
        /// </summary>
        private string tip_make_crite(InterItem item)
        {
            return item.mCritRate > 0 ? makespan("i_title_upgrade", PromptString.cItemCriteRate + item.mCritRate) : "";
        }



        /// <summary>
        /// Returns the tooltip split into named sections. Name, Power, Attribute, ShenQi, Stone and
        /// Desp are always present, even when empty. UpgradeCount, FuMo, Strengthen and SellPrice
        /// appear only when their condition holds, so a consumer must check that those keys exist.
        /// </summary>
        private Dictionary<string, string> ItemTipEquipment(InterItem item,
            InterItemDef item_define,InterItem item_Icontrast, InterItemDef item_contrast, bool ChangeColor, bool sell_price, bool strong,
            int targetID = -1)
        {
            // Each key is added at most once per call. Dictionary.Add throws on a repeated key, so
            // any new section needs a new key.
            Dictionary<string, string> ItemResult = new Dictionary<string, string>();

            String result = "";
            String tmp;

            // The name section takes the name, then duration and requirements, each on its own
            // line when it is non-empty.
            result += tip_make_name(item, item_define);
            tmp = tip_make_duration(item);
            if (tmp.Length > 0)
            {
                result = result + "<br>" + tmp;
            }
           
            tmp = tip_make_need(item_define);
            if (tmp.Length > 0)
            {
                result = result + "<br>" + tmp;
            }
            ItemResult.Add("Name", result);

            result = "";
            // The contrast item, its definition and ChangeColor go only to this builder and the
            // base-attribute builder, which compare this item against the other one.
            tmp = tip_make_equip_ComatEffectiveness(item, item_define, item_Icontrast, item_contrast,ChangeColor);
            if (tmp.Length > 0)
            {
                result += tmp;
            }
            ItemResult.Add("Power", result);

            result = "";
            // result is reset after this section is stored, so the attribute section below always
            // starts empty.
            if (item.mUpgradeCount > 0)
            {
                result += makespan("i_desp", "强化:                                                    +" + item.mUpgradeCount);
                ItemResult.Add("UpgradeCount", result);
                result = "";
            }
           
            tmp = tip_make_equip_base(item, item_define, item_Icontrast, item_contrast, ChangeColor, targetID);
            if (tmp.Length > 0)
            {
                result = result + PromptString.cTipBaseAttribute + tmp;
            }
            ItemResult.Add("Attribute", result);

            result = "";
            // The enchant section is built only when IsItemNotFuMo returns false. It then always
            // prints all six slots, whatever their values.
            if (!IsItemNotFuMo(item))
            {
                result += PromptString.cTipFuMoAttribute;
                // ArriteName index: a flag below 100 maps to 0, otherwise flag / 100 - 1, so 250
                // maps to 1. The attach value drops its last three digits, for example 12345 shows
                // as 12.
                result = result + "[87ba55][" + AddSpace(GetStarNum(item.magicflag1))
                    + "星] " + ArriteName[item.magicflag1 < 100 ? 0 : item.magicflag1 / 100 - 1] + "      +" + item.magicAttach1 / 1000 + "<br>";
                result = result + "[" + AddSpace(GetStarNum(item.magicflag2)) + "星] "
                    + ArriteName[item.magicflag2 < 100 ? 0 : item.magicflag2 / 100 - 1] + "      +" +
                    item.magicAttach2 / 1000 + "<br>";
                result = result + "[" + AddSpace(GetStarNum(item.magicflag3)) + "星] " +
                    ArriteName[item.magicflag3 < 100 ? 0 : item.magicflag3 / 100 - 1] + "      +" +
                    item.magicAttach3 / 1000 + "<br>";
                result = result + "[" + AddSpace(GetStarNum(item.magicflag4)) + "星] " +
                    ArriteName[item.magicflag4 < 100 ? 0 : item.magicflag4 / 100 - 1] + "      +" +
                  item.magicAttach4 / 1000 + "<br>";
                result = result + "[" + AddSpace(GetStarNum(item.magicflag5)) + "星] " +
                   ArriteName[item.magicflag5 < 100 ? 0 : item.magicflag5 / 100 - 1] + "      +" +
                   item.magicAttach5 / 1000 + "<br>";
                // The last slot closes with "[-]" the colour tag that the first slot opened.
                result = result + "[" + AddSpace(GetStarNum(item.magicflag6)) + "星] " +
                 ArriteName[item.magicflag6 < 100 ? 0 : item.magicflag6 / 100 - 1] + "      +" +
                 item.magicAttach6 / 1000 + "[-]<br>";
                ItemResult.Add("FuMo", result);
                result = "";
            }
            

            // The suit text and the ShenQi text share one section and are joined with no
            // separator.
            tmp = tip_make_equip_suit(item_define, targetID);
            if (tmp.Length > 0)
            {
                result = result + tmp;
            }

            tmp = tip_make_equip_ShenQi(item_define);
            if (tmp.Length > 0)
            {
                result += tmp;
            }
            ItemResult.Add("ShenQi", result);

            result = "";
            // The Strengthen key exists only when strong is true, even if the built text is empty.
            if (strong)
            {
                tmp = make_equipment_tips(item, item_define, targetID);
                if (tmp.Length > 0)
                {
                    result = result + PromptString.cTipEquipMent + tmp;
                }
                ItemResult.Add("Strengthen", result);
                result = "";
            }

            // Gem inlay text is built only for equipment that is not magic equipment, a gem stone
            // or YuanShen equipment. The Stone key is added in every case.
            if (InterItemDef.IsEquipment(item.mTypeID)
                && (!InterItemDef.IsMagicEquipment(item.mTypeID))
                && (!InterItemDef.IsGemStone(item.mTypeID))
                && (!InterItemDef.IsYuanShenEquip(item.mTypeID)))
            {
                tmp = tip_make_gem_star(item, item_define);
                if (tmp.Length > 0)
                {
                    result = result + PromptString.cTipGemInaly + tmp;
                }
            }
            ItemResult.Add("Stone", result);


            result = "";
            // The SellPrice key exists only when sell_price is true.
            if (sell_price)
            {
                tmp = tip_make_sell_price(item, item_define);
                if (tmp.Length > 0)
                {
                    result += tmp;
                }
                ItemResult.Add("SellPrice", result);

                result = "";
            }

            tmp = tip_make_desp(item_define);
            if (tmp.Length > 0)
            {
                result = result + PromptString.cTipItemDescription + tmp;
            }
            ItemResult.Add("Desp", result);
            return ItemResult;
        }


        /// <summary>
        /// Counts how many pieces of this item's set the target is wearing. It then lists every
        /// bonus tier of the set, coloured as active when the worn count meets that tier's piece
        /// count and grey when it does not.
        /// </summary>
        private string tip_make_equip_suit(InterItemDef interItemDef,int targetId= -1)
        {
            string tips = "";
            Dictionary<string, object> suitSetDesp;
            Dictionary<string, object> param;
            List<int> ivalue;

            bool magic = false;
            bool ghost = false;
            bool jobMatches = false;
            int suitNum = 0;
            // Only these slot keys are counted, so a matching piece kept in any other slot adds
            // nothing to the worn count.
            int[] suitPlace = { -4, -6, -8, -10, -11,-12, -13, 
                              -14, -18, -20, -22, -30, -32,-33, 
                              -36, -38, -39, -40, -41,-42,-44,-46,-48};
            string[] sAttribs;
            string color = "";
            string label = "";
            // The set id is the definition's SubType minus 100000, so SubType 100023 looks up set
            // 23. Items whose id has no entry get an empty tip.
            int suitId = interItemDef.SubType - 100000;
            if (!mSuitSetDesp.ContainsKey(suitId))
                return tips;
            suitSetDesp = (Dictionary<string, object>)mSuitSetDesp[suitId];
            if (targetId == mMainCharacter.mID || targetId == -1)
            {
                for (int i = 0; i < suitPlace.Length; ++i)
                {
                    if (mMainCharacter.mItems.ContainsKey(suitPlace[i]))
                    {
                        // A slot counts when the definition of the item in it has the same SubType
                        // as this item, so pieces count by set rather than by exact item.
                        if (mItemDesp2[mMainCharacter.mItems[suitPlace[i]].mTypeID].SubType == interItemDef.SubType)
                            suitNum++;
                    }
                }
            }
            else
            {
                // For any other target, the result is empty when the target is not in mMiniGhosts,
                // and the set name header is not written either.
                if (!mMap.mMiniGhosts.ContainsKey((uint)targetId))
                    return tips;
                for (int i = 0; i < suitPlace.Length; ++i)
                {
                    if (mMap.mMiniGhosts[(uint)targetId].mInfoItems.ContainsKey(suitPlace[i]))
                    {

                        if (mItemDesp2[mMap.mMiniGhosts[(uint)targetId].mInfoItems[suitPlace[i]].mTypeID].SubType == interItemDef.SubType)
                            suitNum++;
                    }
                }
            }
            tips += suitSetDesp["name"] + "<br>";
            for (int i = 0; i < (int)suitSetDesp["iSize"]; ++i)
            {
                param = ((List<Dictionary<string, object>>)suitSetDesp["paramlist"])[i];
                ivalue = (List<int>)param["iValue"];
                string strAttribs = (string)param["strAttribs"];
                // The attribute codes are colon-separated and empty parts are dropped. Position j
                // in sAttribs must line up with position j in the iValue list.
                sAttribs = strAttribs.Split(new char[] { ':' }, System.StringSplitOptions.RemoveEmptyEntries);
                // Example: a tier that needs 3 pieces is i_gray when 2 are worn and i_need_ok when
                // 3 are worn.
                color = suitNum >= (int)param["suitNum"] ? "i_need_ok" : "i_gray";
                // This loop assumes both sAttribs and ivalue hold at least "size" entries. Fewer
                // entries raise an index exception.
                for (int j = 0; j < (int)param["size"]; ++j)
                {
                    
                    // An unknown code and the three skill codes do not set label. A line built
                    // after them uses whatever label an earlier code in this call left behind, or
                    // an empty label if there is none.
                    switch (sAttribs[j])
                    {
                        case "dc":
                            label = PromptString.cItemTipDC;
                            break;
                        case "mdc":
                            label = PromptString.cItemTipMaxDC;
                            break;
                        case "mc":
                            label = PromptString.cItemTipMC;
                            break;
                        case "mmc":
                            label = PromptString.cItemTipMaxMC;
                            break;
                        case "sc":
                            label = PromptString.cItemTipSC;
                            break;
                        case "msc":
                            label = PromptString.cItemTipMaxSC;
                            break;
                        case "hp":
                            label = PromptString.cItemTipMaxHp;
                            break;
                        case "mp":
                            label = PromptString.cItemTipMaxMp;
                            break;
                        case "ac":
                            label = PromptString.cItemTipAC;
                            break;
                        case "acm":
                            label = PromptString.cItemTipMaxAC;
                            break;
                        case "mac":
                            label = PromptString.cItemTipMAC;
                            break;
                        case "macm":
                            label = PromptString.cItemTipMaxMAC;
                            break;
                        case "luck":
                            label = PromptString.cItemTipLuck;
                            break;
                        case "cr":
                            label = PromptString.cItemCriteRate;
                            break;
                        case "acc":
                            label = PromptString.cItemTipAcc;
                            break;
                        case "dod":
                            label = PromptString.cItemTipDodge;
                            break;
                        // The job check reads mMainCharacter.mJob even when the pieces were
                        // counted for another target.
                        case "zs":
                            {
                                magic = true;
                                if (mMainCharacter.mJob == 100)
                                    jobMatches = true;
                            }
                            break;
                        case "fs":
                            {
                                magic = true;
                                if (mMainCharacter.mJob == 101)
                                    jobMatches = true;
                            }
                            break;
                        case "ds":
                            {
                                magic = true;
                                if (mMainCharacter.mJob == 102)
                                    jobMatches = true;
                            }
                            break;
                        default:
                            break;
                    }
                    
                    // The magic and jobMatches flags are reset before continue, so a skill entry never
                    // affects the next attribute in the loop.
                    if (magic)
                    {
                        if (jobMatches)
                        {
                            jobMatches = false;
                            tips += string.Format("{0}", ghost ? makespan(color, "(" + param["suitNum"] + "件)" + label + "：" + mSkillSuitName[ivalue[j]].ToString() + "%<br>")
                                : makespan(color, "(" + param["suitNum"] + "件)" + label + "：" + mSkillSuitName[ivalue[j]].ToString() + "<br>"));
                        }
                        magic = false;
                        continue;
                    }

                    // A stat line reads "(N件)label：+value" inside the tier's colour span. The
                    // percent form is used only when ghost is true.
                    tips += string.Format("{0}", ghost ? makespan(color, "(" + param["suitNum"] + "件)" + label + "：+" + ivalue[j] + "%<br>")
                        : makespan(color, "(" + param["suitNum"] + "件)" + label + "：+" + ivalue[j] + "<br>"));
                }
            }
            return tips;
        }

        /// <summary>
        /// Builds the strengthen section. Each stat shows the item's own strong value together with
        /// a bonus that comes from the wearer's whole-body upgrade count once that count reaches 6.
        /// </summary>
        private string make_equipment_tips(InterItem item, InterItemDef item_define, int targetID)
        {
            String result = "";
            String tmp;
            float rate = 0f;
            int count = 0;
            // For the main character, only an item with a negative position gets the count. Any
            // other item keeps count 0 and gets no bonus.
            if (targetID == mMainCharacter.mID || targetID == -1)
            {
                if (item.mPosition < 0)
                    count = mMainCharacter.mUpgradeCount;
            }
            else
            {
                // Reads of another target's entry are done under a lock on the mMiniGhosts
                // dictionary.
                lock (mMap.mMiniGhosts)
                {
                    if (mMap.mMiniGhosts.ContainsKey((uint)targetID))
                        count = mMap.mMiniGhosts[(uint)targetID].mUpgradeCount;
                }
            }
            // rate comes from the definition keyed 12000 + count. For example, count 7 and an
            // mDurationMax of 501 there give (501 - 1) / 10000 = 0.05. Below 6, rate stays 0 and
            // every bonus is 0.
            if (count >= 6)
                rate = (((float)mItemDesp2[12000 + count].mDurationMax - 1) / 10000f);
            // Each range stat passes the item's strong min and max together with bonuses computed
            // from the definition's base min and max.
            tmp = tip_make_equipment_base_base(PromptString.cItemTipAC,
                    item.mStrongAc,
                    make_equipment_add(item_define.mAC, rate),
                    item.mStrongAcMax,
                    make_equipment_add(item_define.mACMax, rate));
            if (tmp.Length > 0)
            {
                if (result.Length > 0)
                {
                    result += "<br>";
                }
                result += tmp;
            }

            tmp = tip_make_equipment_base_base(
                    PromptString.cItemTipMAC,
                    item.mStrongMac,
                    make_equipment_add(item_define.mMAC, rate),
                    item.mStrongMacMax,
                    make_equipment_add(item_define.mMACMax, rate));
            if (tmp.Length > 0)
            {
                if (result.Length > 0)
                {
                    result += "<br>";
                }
                result += tmp;
            }
            tmp = tip_make_equipment_base_base(
                    PromptString.cItemTipDC,
                    item.mStrongDc,
                    make_equipment_add(item_define.mDC, rate),
                    item.mStrongDcMax,
                    make_equipment_add(item_define.mDCMax, rate));
            if (tmp.Length > 0)
            {
                if (result.Length > 0)
                {
                    result += "<br>";
                }
                result += tmp;
            }

            tmp = tip_make_equipment_base_base(
                    PromptString.cItemTipMC,
                    item.mStrongMc,
                    make_equipment_add(item_define.mMC, rate),
                    item.mStrongMcMax,
                    make_equipment_add(item_define.mMCMax, rate));
            if (tmp.Length > 0)
            {
                if (result.Length > 0)
                {
                    result += "<br>";
                }
                result += tmp;
            }

            tmp = tip_make_equipment_base_base(
                    PromptString.cItemTipSC,
                    item.mStrongSc,
                    make_equipment_add(item_define.mSC, rate),
                    item.mStrongScMax,
                    make_equipment_add(item_define.mSCMax, rate));
            if (tmp.Length > 0)
            {
                if (result.Length > 0)
                {
                    result += "<br>";
                }
                result += tmp;
            }

            // HP and MP go through the advanced helper with an empty suffix and two zero
            // arguments.
            tmp = tip_make_equipment_base_adv(
                PromptString.cItemTipMaxHp,
                item.mStrongHp,
                make_equipment_add(item_define.mMaxHp, rate),
                "", 0, 0);
            if (tmp.Length > 0)
            {
                if (result.Length > 0)
                {
                    result += "<br>";
                }
                result += tmp;
            }

            tmp = tip_make_equipment_base_adv(
                PromptString.cItemTipMaxMp,
                item.mStrongMp,
                make_equipment_add(item_define.mMaxMp, rate),
                "", 0, 0);
            if (tmp.Length > 0)
            {
                if (result.Length > 0)
                {
                    result += "<br>";
                }
                result += tmp;
            }
            // The activation notice is added after the stat lines once count reaches 6, even when
            // no stat line was produced.
            if (count >= 6)
            {
                result = result + "<br>[f29e0e]全身强化" + count + "级已激活[-]";
            }
            return result;
        }
        /// <summary>
        /// Scales a base value by rate. Products strictly between 0 and 1 round up to 1, and every
        /// other product is truncated toward zero. For example, with rate 0.05, a base of 10 gives
        /// 0.5, which becomes 1, and a base of 50 gives 2.5, which becomes 2. A rate of 0 always
        /// gives 0.
        /// </summary>
        private int make_equipment_add(int define, float rate)
        {
            int result = 0;
            float temp = define * rate;
            if (temp < 1f && temp > 0f)
                result = (int)Math.Ceiling(temp);
            else
                result = (int)temp;
            return result;
        }
    }
}
