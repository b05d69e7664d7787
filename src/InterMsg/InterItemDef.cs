using System.Collections.Generic;

namespace InterMsg
{
    /// <summary>
    /// An item type as the server describes it (InterClient.mItemDesp2). The kind of an item
    /// follows from its type id: 1-19999 consumables and materials, 20000-99999 equipment (60000-
    /// 69999 of it magic equipment, 70000-79999 YuanShen equipment), 110000-119999 wings,
    /// 120000-129999 shenqi, 130000-139999 gem stones (the last digit is the stone's level).
    /// </summary>
    public class InterItemDef
    {
        public int mTypeID;
        public string mName = "";
        public int mQuality;
        public int mDurationMax;
        public int mComatEffectiveness;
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
        public int mDodge;
        public int mCritRate;
        public int mMaxHp;
        public int mMaxMp;
        // a suit piece has SubType 100000 + the suit's id
        public int SubType;
        public int mIconID;
        public int mInnerID;
        public int mDoAction;
        public int mNeedLevel;
        public int mPrice;
        // what a consumable restores
        public int mHp;
        public int mMp;
        public string mDesp = "";
        public List<InterItemPlusDef> mPlusA = new List<InterItemPlusDef>();

        public static bool IsDissipative(int typeId)
        {
            return typeId > 0 && typeId < 20000;
        }

        public static bool IsEquipment(int typeId)
        {
            return typeId >= 20000 && typeId < 100000;
        }

        public static bool IsMagicEquipment(int typeId)
        {
            return typeId >= 60000 && typeId < 70000;
        }

        public static bool IsYuanShenEquip(int typeId)
        {
            return typeId >= 70000 && typeId < 80000;
        }

        public static bool IsWingEquip(int typeId)
        {
            return typeId >= 110000 && typeId < 120000;
        }

        public static bool Isshenqi(int typeId)
        {
            return typeId >= 120000 && typeId < 130000;
        }

        public static bool IsGemStone(int typeId)
        {
            return typeId >= 130000 && typeId < 140000;
        }
    }
}
