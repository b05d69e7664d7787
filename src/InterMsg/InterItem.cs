/*
 * Holds one item instance as plain public int fields with no checks of their own. ItemTipPanel
 * passes it to InterClient.ItemTip along with the item's definition, which is looked up by
 * mTypeID. The two lower-case properties give the wash-pray fields a second name over the same
 * storage, so either spelling reads and writes one value.
 */
namespace InterMsg
{
    /// <summary>
    /// One item instance in a slot. mPosition: bag &gt;= 0, equipped &lt; 0 (-4 weapon, -6 cloth,
    /// -8 hat, -16 medal, -62 wing), consignment sale 100-105, consignment purchase &gt;= 3000.
    /// </summary>
    public class InterItem
    {
        public int mPosition;
        public int mTypeID;
        public int mSubType;
        public int mDuraMax;
        public int mDuration;
        public int mValidation;
        public int mRemainTime;
        public int mItemFlags;
        public int show_flags;
        public int mLevel;
        public int mUpgradeCount;
        public int mLuck;
        public int mProtect;
        public int mAddAC;
        public int mAddMAC;
        public int mAddDC;
        public int mAddMC;
        public int mAddSC;
        public int mAddHp;
        public int mAddMp;
        public int mWashPrayAdd;
        public int mWashPrayflags;
        public int mCritRate;
        public int mZipNum;
        public int mStone1;
        public int mStone2;
        public int mStone3;
        public int mStone4;
        public int mComat_effectiveness;
        public int mStrongHp;
        public int mStrongMp;
        public int mStrongAc;
        public int mStrongAcMax;
        public int mStrongMac;
        public int mStrongMacMax;
        public int mStrongDc;
        public int mStrongDcMax;
        public int mStrongMc;
        public int mStrongMcMax;
        public int mStrongSc;
        public int mStrongScMax;
        public int mUpdAC;
        public int mUpdMAC;
        public int mUpdDC;
        public int mUpdMC;
        public int mUpdSC;
        // magicflagN = attribute code * 100 + stars, magicAttachN = value * 1000
        public int magicflag1;
        public int magicflag2;
        public int magicflag3;
        public int magicflag4;
        public int magicflag5;
        public int magicflag6;
        public int magicAttach1;
        public int magicAttach2;
        public int magicAttach3;
        public int magicAttach4;
        public int magicAttach5;
        public int magicAttach6;

        // the trade notice writes these names
        public int washprayadd
        {
            // Both accessors go straight to mWashPrayAdd, so a write through this name also
            // changes the field.
            get { return mWashPrayAdd; }
            set { mWashPrayAdd = value; }
        }

        public int washprayflags
        {
            // This aliases mWashPrayflags in the same way.
            get { return mWashPrayflags; }
            set { mWashPrayflags = value; }
        }
    }
}
