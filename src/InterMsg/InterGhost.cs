using System.Collections.Generic;

namespace InterMsg
{
    /// <summary>
    /// A character on the map (InterMap.mGhosts, keyed by the id as text) or one being inspected
    /// (InterMap.mMiniGhosts).
    /// </summary>
    public class InterGhost
    {
        public uint mID;
        public string mName = "";
        public int mHp;
        public int mMaxHp;
        public int mMp;
        public int mMaxMp;
        public int mDead;
        public int mLevel;
        public int mRebornLevel;
        public int yuanshenlevel;
        public int mAllce;
        public int mGhostJob;
        public int mGhostGender;
        public int mGemStone;
        public int mInsignia;
        public int mUpgradeCount;
        public InterMountDef mInfoMounts;
        public Dictionary<int, InterItem> mInfoItems = new Dictionary<int, InterItem>();
    }
}
