/*
 * Constant labels for item tooltips. Section titles carry a trailing <br>, which ItemTipPanel
 * turns into a newline after joining the sections, and it trims any newline left at the end.
 */
namespace InterMsg
{
    /// <summary>
    /// UI labels of the item tooltips. Section titles end in a line break; stat labels are bare
    /// (the builders add the colon or the sign).
    /// </summary>
    public static class PromptString
    {
        /// <summary>
        /// Unlike the bare stat labels below, this label already ends in a full-width colon.
        /// </summary>
        public const string cItemDura = "耐久：";
        public const string cItemTipPower = "战斗力";
        public const string cTipBaseAttribute = "[基础属性]<br>";
        public const string cTipGemInaly = "[宝石镶嵌]<br>";
        public const string cTipItemDescription = "[物品描述]<br>";
        public const string cTipFuMoAttribute = "[附魔属性]<br>";
        public const string cTipEquipMent = "[强化属性]<br>";
        /// <summary>
        /// Unlike the other section titles above, this one has no trailing &lt;br&gt;, so it does
        /// not end the line by itself.
        /// </summary>
        public const string cItemTipUpdProp = "[升级属性]";

        /// <summary>
        /// These are plain stat labels, each a separate constant. The Max variants are whole
        /// strings of their own, not a prefix added at runtime.
        /// </summary>
        public const string cItemTipAC = "物理防御";
        public const string cItemTipMAC = "魔法防御";
        public const string cItemTipDC = "物理攻击";
        public const string cItemTipMC = "魔法攻击";
        public const string cItemTipSC = "道术攻击";
        public const string cItemTipMaxAC = "最大物理防御";
        public const string cItemTipMaxMAC = "最大魔法防御";
        public const string cItemTipMaxDC = "最大物理攻击";
        public const string cItemTipMaxMC = "最大魔法攻击";
        public const string cItemTipMaxSC = "最大道术攻击";
        public const string cItemTipMaxHp = "生命上限";
        public const string cItemTipMaxMp = "魔法上限";
        public const string cItemTipDodge = "闪避";
        public const string cItemCriteRate = "暴击";
        public const string cItemTipLuck = "幸运";
        public const string cItemTipUnluck = "诅咒";
        public const string cItemTipAcc = "准确";
        public const string cItemTipMDodge = "魔法躲避";
        public const string cItemTipPosionDodge = "中毒躲避";

        /// <summary>
        /// The activation variants are also whole strings, kept apart from the plain stat labels
        /// they resemble.
        /// </summary>
        public const string cItemTipActivateAC = "激活物理防御";
        public const string cItemTipActivateMAC = "激活魔法防御";
        public const string cItemTipActivateDC = "激活物理攻击";
        public const string cItemTipActivateMC = "激活魔法攻击";
        public const string cItemTipActivateSC = "激活道术攻击";
    }
}
