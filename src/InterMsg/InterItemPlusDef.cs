using System;

namespace InterMsg
{
    /// <summary>
    /// One strengthen-level entry of an item definition; mNeedType 200 marks an activation entry,
    /// mNeedParam1 the plus level it needs. Sorted by that level.
    /// </summary>
    public class InterItemPlusDef : IComparable<InterItemPlusDef>
    {
        public int mNeedType;
        public int mNeedParam1;
        public int mCriteRate;
        public int mAC;
        public int mACMax;
        public int mMAC;
        public int mMACMax;
        public int mDC;
        public int mDCMax;
        public int mMC;
        public int mMCMax;
        public int mSC;
        public int mSCMax;
        public int mLuck;
        public int mCurse;
        public int Accuracy;
        public int Dodge;
        public int AntiMagic;
        public int AntiPosion;
        public int MaxHP;
        public int MaxMP;
        public int MaxHPPres;
        public int MaxMPPres;

        public int CompareTo(InterItemPlusDef other)
        {
            return mNeedParam1.CompareTo(other.mNeedParam1);
        }
    }
}
