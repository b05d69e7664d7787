/*
 * Holds the player's own state on top of InterGhost. InterClient's main-character, skill, mount,
 * trade-target and VIP notices fill it.
 */
using System.Collections.Generic;

namespace InterMsg
{
    /// <summary>
    /// The player's own character (InterClient.mMainCharacter).
    /// </summary>
    public class InterCharacter : InterGhost
    {
        /// <summary>
        /// netNotifyMainCharacter copies this value into mGhostJob.
        /// </summary>
        public int mJob;
        public int mVip;
        public int mGameMoney;
        public int mGameMoneyBind;
        public int mLoadtime;
        public string mTradeTarget = "";
        /// <summary>
        /// MAP_MOUNT notices for the player's own id replace this object.
        /// </summary>
        public InterMountDef mMounts = new InterMountDef();
        public Dictionary<int, InterItem> mItems = new Dictionary<int, InterItem>();
        /// <summary>
        /// Keyed by skill type id with InterSkill values. InterClient locks this table while
        /// clearing or filling it.
        /// </summary>
        public Dictionary<object, object> mSkills = new Dictionary<object, object>();
        public Dictionary<int, InterItem> mConsignBuyItems = new Dictionary<int, InterItem>();
        public Dictionary<int, InterItem> mConsignSellItems = new Dictionary<int, InterItem>();
        public Dictionary<object, object> mThisTradeItems = new Dictionary<object, object>();
        public Dictionary<object, object> mDesTradeItems = new Dictionary<object, object>();
        public List<object> mGuildGoods = new List<object>();
    }
}
