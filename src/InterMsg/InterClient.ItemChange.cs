/*
 * Applies server notices about a single item slot to the main character's client-side tables, then
 * raises a UI event. Each handler reads a fixed run of ints from the ByteArray and picks a target
 * dictionary: bag items, consignment sell or buy slots, or one side of a trade. It then either
 * overwrites the entry at that position or builds a new InterItem for it. A type id of zero or
 * less empties a slot: an existing entry is removed, and a new one is not stored. Subtypes are
 * copied from the shared mItemDesp2 table under its lock, and every handler raises its change
 * event only after its table work is done.
 */
using System.Collections.Generic;

namespace InterMsg
{
    public partial class InterClient
    {
        /// <summary>
        /// Handles the generic item-change packet and routes it by slot index. Indexes of 3000 and
        /// above go to the consignment buy list, and 100 through 105 go to the consignment sell
        /// list. Every other value, including negatives and 106 to 2999, goes to the main item
        /// table. For example, index 3002 lands in mConsignBuyItems, 104 in mConsignSellItems, and
        /// 106 or 2999 in mItems. The whole packet is read before routing, so msg always advances
        /// past all 51 ints, whichever branch runs.
        /// </summary>
        private void netNotifyItemChange(ByteArray msg)
        {
            int index = -1;
            InterItem item;
            // The reads below are the wire layout, index first. ByteArray.readInt consumes values
            // in sequence, so inserting, dropping or swapping one read shifts every later value
            // into the wrong field.
            index = msg.readInt();
            // Type id doubles as the presence marker: each branch below treats a value of zero or
            // less as an empty slot.
            int msgTypeID = msg.readInt();
            int msgDuraMax = msg.readInt();
            int msgDuration = msg.readInt();
            int msgValidation = msg.readInt();
            int msgRemainTime = msg.readInt();
            // Validation and remaining time come straight after duration, and the flags come
            // before the upgrade count. This order differs from the order in which the fields are
            // assigned below.
            int msgFlags = msg.readInt();
            int msgUpgradeCount = msg.readInt();
            int msgAddAC = msg.readInt();
            int msgAddMAC = msg.readInt();
            int msgAddDC = msg.readInt();
            int msgAddMC = msg.readInt();
            int msgAddSC = msg.readInt();
            int msgLuck = msg.readInt();
            // Show flags sit between luck and protect in the packet. The consignment and trade
            // packets below read them at the same position.
            int msgShowFlags = msg.readInt();
            int msgProtect = msg.readInt();
            int msgAddHp = msg.readInt();
            int msgAddMp = msg.readInt();
            int msgWashPrayAdd = msg.readInt();
            int msgWashPrayflags = msg.readInt();
            int msgCritRate = msg.readInt();
            // zipNum is followed directly by the four stone values, in this packet and in the two
            // packets handled below.
            int msgZipNum = msg.readInt();
            int msgStone1 = msg.readInt();
            int msgStone2 = msg.readInt();
            int msgStone3 = msg.readInt();
            int msgStone4 = msg.readInt();
            // Combat effectiveness follows the four stones and precedes the strong stat block,
            // which runs as HP, MP, then a value and a max for AC, MAC, DC, MC and SC.
            int msgComatEffectiveness = msg.readInt();
            int msgStrongHp = msg.readInt();
            int msgStrongMp = msg.readInt();
            int msgStrongAc = msg.readInt();
            int msgStrongAcMax = msg.readInt();
            int msgStrongMac = msg.readInt();
            int msgStrongMacMax = msg.readInt();
            int msgStrongDc = msg.readInt();
            int msgStrongDcMax = msg.readInt();
            int msgStrongMc = msg.readInt();
            int msgStrongMcMax = msg.readInt();
            int msgStrongSc = msg.readInt();
            int msgStrongScMax = msg.readInt();
            // Six pairs close the packet, each read as flag then attach.
            // netNotifyConsignItemChange stops before this block, so its packet is 12 ints
            // shorter.
            int msgMagicFlag1 = msg.readInt();
            int msgMagicAttach1 = msg.readInt();
            int msgMagicFlag2 = msg.readInt();
            int msgMagicAttach2 = msg.readInt();
            int msgMagicFlag3 = msg.readInt();
            int msgMagicAttach3 = msg.readInt();
            int msgMagicFlag4 = msg.readInt();
            int msgMagicAttach4 = msg.readInt();
            int msgMagicFlag5 = msg.readInt();
            int msgMagicAttach5 = msg.readInt();
            int msgMagicFlag6 = msg.readInt();
            int msgMagicAttach6 = msg.readInt();

            // Only the sell and main-item branches fill this, with the keys position and
            // show_flags. The buy branch raises its event with null.
            Dictionary<string, int> evtArgs = new Dictionary<string, int>();

            // The buy test runs first. The 100 to 105 range lies below 3000, so the two ranges
            // never overlap, and swapping these tests would not change routing.
            if (index >= 3000)
            {
                // For a known buy slot, the fields are copied onto the entry held in the
                // dictionary. mPosition is not rewritten, because entries added by this handler
                // are keyed by their own mPosition.
                if (mMainCharacter.mConsignBuyItems.ContainsKey(index))
                {
                    item = mMainCharacter.mConsignBuyItems[index];
                    item.mTypeID = msgTypeID;
                    item.mDuraMax = msgDuraMax;
                    item.mDuration = msgDuration;
                    item.mItemFlags = msgFlags;
                    item.mUpgradeCount = msgUpgradeCount;
                    item.mAddAC = msgAddAC;
                    item.mAddMAC = msgAddMAC;
                    item.mAddDC = msgAddDC;
                    item.mAddMC = msgAddMC;
                    item.mAddSC = msgAddSC;
                    item.mAddHp = msgAddHp;
                    item.mAddMp = msgAddMp;
                    item.mLuck = msgLuck;
                    item.mProtect = msgProtect;
                    item.mValidation = msgValidation;
                    item.mRemainTime = msgRemainTime;
                    item.mWashPrayAdd = msgWashPrayAdd;
                    item.mWashPrayflags = msgWashPrayflags;
                    item.mCritRate = msgCritRate;
                    item.mZipNum = msgZipNum;
                    item.mStone1 = msgStone1;
                    item.mStone2 = msgStone2;
                    item.mStone3 = msgStone3;
                    item.mStone4 = msgStone4;
                    item.mStrongHp = msgStrongHp;
                    item.mStrongMp = msgStrongMp;
                    item.mStrongAc = msgStrongAc;
                    item.mStrongAcMax = msgStrongAcMax;
                    item.mStrongMac = msgStrongMac;
                    item.mStrongMacMax = msgStrongMacMax;
                    item.mStrongDc = msgStrongDc;
                    item.mStrongDcMax = msgStrongDcMax;
                    item.mStrongMc = msgStrongMc;
                    item.mStrongMcMax = msgStrongMcMax;
                    item.mStrongSc = msgStrongSc;
                    item.mStrongScMax = msgStrongScMax;
                    item.show_flags = msgShowFlags;
                    item.mComat_effectiveness = msgComatEffectiveness;
                    item.magicflag1 = msgMagicFlag1;
                    item.magicAttach1 = msgMagicAttach1;
                    item.magicflag2 = msgMagicFlag2;
                    item.magicAttach2 = msgMagicAttach2;
                    item.magicflag3 = msgMagicFlag3;
                    item.magicAttach3 = msgMagicAttach3;
                    item.magicflag4 = msgMagicFlag4;
                    item.magicAttach4 = msgMagicAttach4;
                    item.magicflag5 = msgMagicFlag5;
                    item.magicAttach5 = msgMagicAttach5;
                    item.magicflag6 = msgMagicFlag6;
                    item.magicAttach6 = msgMagicAttach6;
                    // A type id of zero or less marks the slot as emptied, as for the sale slots.
                    if (item.mTypeID <= 0)
                    {
                        mMainCharacter.mConsignBuyItems.Remove(index);
                    }
                }
                else
                {
                    // An unknown buy slot gets a fresh InterItem whose position is the packet
                    // index. It is stored only when its type id is positive, so a clear notice for
                    // a slot not held locally changes nothing but still raises the event.
                    item = new InterItem();
                    item.mPosition = index;
                    item.mTypeID = msgTypeID;
                    item.mDuraMax = msgDuraMax;
                    item.mDuration = msgDuration;
                    item.mItemFlags = msgFlags;
                    item.mUpgradeCount = msgUpgradeCount;
                    item.mAddAC = msgAddAC;
                    item.mAddMAC = msgAddMAC;
                    item.mAddDC = msgAddDC;
                    item.mAddMC = msgAddMC;
                    item.mAddSC = msgAddSC;
                    item.mAddHp = msgAddHp;
                    item.mAddMp = msgAddMp;
                    item.mLuck = msgLuck;
                    item.mProtect = msgProtect;
                    item.mValidation = msgValidation;
                    item.mRemainTime = msgRemainTime;
                    item.mWashPrayAdd = msgWashPrayAdd;
                    item.mWashPrayflags = msgWashPrayflags;
                    item.mCritRate = msgCritRate;
                    item.mZipNum = msgZipNum;
                    item.mStone1 = msgStone1;
                    item.mStone2 = msgStone2;
                    item.mStone3 = msgStone3;
                    item.mStone4 = msgStone4;
                    item.mStrongHp = msgStrongHp;
                    item.mStrongMp = msgStrongMp;
                    item.mStrongAc = msgStrongAc;
                    item.mStrongAcMax = msgStrongAcMax;
                    item.mStrongMac = msgStrongMac;
                    item.mStrongMacMax = msgStrongMacMax;
                    item.mStrongDc = msgStrongDc;
                    item.mStrongDcMax = msgStrongDcMax;
                    item.mStrongMc = msgStrongMc;
                    item.mStrongMcMax = msgStrongMcMax;
                    item.mStrongSc = msgStrongSc;
                    item.mStrongScMax = msgStrongScMax;
                    item.magicflag1 = msgMagicFlag1;
                    item.magicAttach1 = msgMagicAttach1;
                    item.magicflag2 = msgMagicFlag2;
                    item.magicAttach2 = msgMagicAttach2;
                    item.magicflag3 = msgMagicFlag3;
                    item.magicAttach3 = msgMagicAttach3;
                    item.magicflag4 = msgMagicFlag4;
                    item.magicAttach4 = msgMagicAttach4;
                    item.magicflag5 = msgMagicFlag5;
                    item.magicAttach5 = msgMagicAttach5;
                    item.magicflag6 = msgMagicFlag6;
                    item.magicAttach6 = msgMagicAttach6;
                    item.show_flags = msgShowFlags;
                    item.mComat_effectiveness = msgComatEffectiveness;
                    if (item.mTypeID > 0)
                    {
                        // mItemDesp2 maps a type id to its description and is shared, so it is
                        // read under its own lock. A type id missing from the table leaves
                        // mSubType untouched by this handler.
                        lock (mItemDesp2)
                        {
                            if (mItemDesp2.ContainsKey(item.mTypeID))
                                item.mSubType = mItemDesp2[item.mTypeID].SubType;
                        }
                        // Stored under mPosition, which equals index here, so the next notice for
                        // the same slot takes the update branch above.
                        mMainCharacter.mConsignBuyItems[item.mPosition] = item;
                    }
                }
                // Raised for every buy-slot notice, including removals and ignored empty slots,
                // and it carries no arguments. Listeners have to re-read mConsignBuyItems to see
                // what changed.
                InterClientEvent.Call_CONSIGN_BUY_ITEM_CHANGE(null);
            }
            else if (index >= 100 && index <= 105)
            {
                // The six sell positions, 100 to 105, are handled like the buy slots. The
                // difference is that a known entry with a positive type id also refreshes
                // mSubType, so a slot whose item type was replaced picks up the new subtype.
                if (mMainCharacter.mConsignSellItems.ContainsKey(index))
                {
                    item = mMainCharacter.mConsignSellItems[index];
                    item.mTypeID = msgTypeID;
                    item.mDuraMax = msgDuraMax;
                    item.mDuration = msgDuration;
                    item.mItemFlags = msgFlags;
                    item.mUpgradeCount = msgUpgradeCount;
                    item.mAddAC = msgAddAC;
                    item.mAddMAC = msgAddMAC;
                    item.mAddDC = msgAddDC;
                    item.mAddMC = msgAddMC;
                    item.mAddSC = msgAddSC;
                    item.mAddHp = msgAddHp;
                    item.mAddMp = msgAddMp;
                    item.mLuck = msgLuck;
                    item.mProtect = msgProtect;
                    item.mValidation = msgValidation;
                    item.mRemainTime = msgRemainTime;
                    item.mWashPrayAdd = msgWashPrayAdd;
                    item.mWashPrayflags = msgWashPrayflags;
                    item.mCritRate = msgCritRate;
                    item.mZipNum = msgZipNum;
                    item.mStone1 = msgStone1;
                    item.mStone2 = msgStone2;
                    item.mStone3 = msgStone3;
                    item.mStone4 = msgStone4;
                    item.mStrongHp = msgStrongHp;
                    item.mStrongMp = msgStrongMp;
                    item.mStrongAc = msgStrongAc;
                    item.mStrongAcMax = msgStrongAcMax;
                    item.mStrongMac = msgStrongMac;
                    item.mStrongMacMax = msgStrongMacMax;
                    item.mStrongDc = msgStrongDc;
                    item.mStrongDcMax = msgStrongDcMax;
                    item.mStrongMc = msgStrongMc;
                    item.mStrongMcMax = msgStrongMcMax;
                    item.mStrongSc = msgStrongSc;
                    item.mStrongScMax = msgStrongScMax;
                    item.magicflag1 = msgMagicFlag1;
                    item.magicAttach1 = msgMagicAttach1;
                    item.magicflag2 = msgMagicFlag2;
                    item.magicAttach2 = msgMagicAttach2;
                    item.magicflag3 = msgMagicFlag3;
                    item.magicAttach3 = msgMagicAttach3;
                    item.magicflag4 = msgMagicFlag4;
                    item.magicAttach4 = msgMagicAttach4;
                    item.magicflag5 = msgMagicFlag5;
                    item.magicAttach5 = msgMagicAttach5;
                    item.magicflag6 = msgMagicFlag6;
                    item.magicAttach6 = msgMagicAttach6;
                    item.show_flags = msgShowFlags;
                    item.mComat_effectiveness = msgComatEffectiveness;
                    // A type id of zero or less removes the sell slot. Otherwise the subtype is
                    // looked up again, because the type id may have just changed.
                    if (item.mTypeID <= 0)
                    {
                        mMainCharacter.mConsignSellItems.Remove(index);
                    }
                    else
                    {
                        lock (mItemDesp2)
                        {
                            if (mItemDesp2.ContainsKey(item.mTypeID))
                                item.mSubType = mItemDesp2[item.mTypeID].SubType;
                        }
                    }
                }
                else
                {
                    // A new sell entry is built from the same values as the update branch and kept
                    // only when its type id is positive.
                    item = new InterItem();
                    item.mPosition = index;
                    item.mTypeID = msgTypeID;
                    item.mDuraMax = msgDuraMax;
                    item.mDuration = msgDuration;
                    item.mItemFlags = msgFlags;
                    item.mUpgradeCount = msgUpgradeCount;
                    item.mAddAC = msgAddAC;
                    item.mAddMAC = msgAddMAC;
                    item.mAddDC = msgAddDC;
                    item.mAddMC = msgAddMC;
                    item.mAddSC = msgAddSC;
                    item.mAddHp = msgAddHp;
                    item.mAddMp = msgAddMp;
                    item.mLuck = msgLuck;
                    item.mProtect = msgProtect;
                    item.mValidation = msgValidation;
                    item.mRemainTime = msgRemainTime;
                    item.mWashPrayAdd = msgWashPrayAdd;
                    item.mWashPrayflags = msgWashPrayflags;
                    item.mCritRate = msgCritRate;
                    item.mZipNum = msgZipNum;
                    item.mStone1 = msgStone1;
                    item.mStone2 = msgStone2;
                    item.mStone3 = msgStone3;
                    item.mStone4 = msgStone4;
                    item.mStrongHp = msgStrongHp;
                    item.mStrongMp = msgStrongMp;
                    item.mStrongAc = msgStrongAc;
                    item.mStrongAcMax = msgStrongAcMax;
                    item.mStrongMac = msgStrongMac;
                    item.mStrongMacMax = msgStrongMacMax;
                    item.mStrongDc = msgStrongDc;
                    item.mStrongDcMax = msgStrongDcMax;
                    item.mStrongMc = msgStrongMc;
                    item.mStrongMcMax = msgStrongMcMax;
                    item.mStrongSc = msgStrongSc;
                    item.mStrongScMax = msgStrongScMax;
                    item.magicflag1 = msgMagicFlag1;
                    item.magicAttach1 = msgMagicAttach1;
                    item.magicflag2 = msgMagicFlag2;
                    item.magicAttach2 = msgMagicAttach2;
                    item.magicflag3 = msgMagicFlag3;
                    item.magicAttach3 = msgMagicAttach3;
                    item.magicflag4 = msgMagicFlag4;
                    item.magicAttach4 = msgMagicAttach4;
                    item.magicflag5 = msgMagicFlag5;
                    item.magicAttach5 = msgMagicAttach5;
                    item.magicflag6 = msgMagicFlag6;
                    item.magicAttach6 = msgMagicAttach6;
                    item.show_flags = msgShowFlags;
                    item.mComat_effectiveness = msgComatEffectiveness;
                    // Empty notices are not stored, so this path never adds an entry with a type
                    // id of zero or less.
                    if (item.mTypeID > 0)
                    {
                        lock (mItemDesp2)
                        {
                            if (mItemDesp2.ContainsKey(item.mTypeID))
                                item.mSubType = mItemDesp2[item.mTypeID].SubType;
                        }
                        mMainCharacter.mConsignSellItems[item.mPosition] = item;
                    }
                }
                // The event carries the slot index and the raw show flags, so listeners can redraw
                // one consignment slot without scanning the table. These values are sent even when
                // the slot was just removed.
                evtArgs["position"] = index;
                evtArgs["show_flags"] = msgShowFlags;
                // To reach the item itself, a listener must look up position in mConsignSellItems,
                // where it may no longer exist after a removal.
                InterClientEvent.Call_CONSIGN_ITEM_CHANGE(evtArgs);

            }
            else
            {

                // Every read and write of mItems in this branch happens inside this lock. A reader
                // that also locks mItems will not see an entry partway through the field copy, or
                // a lookup racing a removal.
                lock (mMainCharacter.mItems)
                {
                    // Update path for a known bag slot. The fields are copied onto the held entry,
                    // and the slot is then removed if the new type id is zero or less, or its
                    // subtype refreshed if positive. For example, a type id of 0 arriving for
                    // index 5 deletes mItems[5].
                    if (mMainCharacter.mItems.ContainsKey(index))
                    {
                        item = mMainCharacter.mItems[index];
                        item.mTypeID = msgTypeID;
                        item.mDuraMax = msgDuraMax;
                        item.mDuration = msgDuration;
                        item.mItemFlags = msgFlags;
                        item.mUpgradeCount = msgUpgradeCount;
                        item.mAddAC = msgAddAC;
                        item.mAddMAC = msgAddMAC;
                        item.mAddDC = msgAddDC;
                        item.mAddMC = msgAddMC;
                        item.mAddSC = msgAddSC;
                        item.mAddHp = msgAddHp;
                        item.mAddMp = msgAddMp;
                        item.mLuck = msgLuck;
                        item.mProtect = msgProtect;
                        item.mValidation = msgValidation;
                        item.mRemainTime = msgRemainTime;
                        item.mWashPrayAdd = msgWashPrayAdd;
                        item.mWashPrayflags = msgWashPrayflags;
                        item.mCritRate = msgCritRate;
                        item.mZipNum = msgZipNum;
                        item.mStone1 = msgStone1;
                        item.mStone2 = msgStone2;
                        item.mStone3 = msgStone3;
                        item.mStone4 = msgStone4;
                        item.mStrongHp = msgStrongHp;
                        item.mStrongMp = msgStrongMp;
                        item.mStrongAc = msgStrongAc;
                        item.mStrongAcMax = msgStrongAcMax;
                        item.mStrongMac = msgStrongMac;
                        item.mStrongMacMax = msgStrongMacMax;
                        item.mStrongDc = msgStrongDc;
                        item.mStrongDcMax = msgStrongDcMax;
                        item.mStrongMc = msgStrongMc;
                        item.mStrongMcMax = msgStrongMcMax;
                        item.mStrongSc = msgStrongSc;
                        item.mStrongScMax = msgStrongScMax;
                        item.magicflag1 = msgMagicFlag1;
                        item.magicAttach1 = msgMagicAttach1;
                        item.magicflag2 = msgMagicFlag2;
                        item.magicAttach2 = msgMagicAttach2;
                        item.magicflag3 = msgMagicFlag3;
                        item.magicAttach3 = msgMagicAttach3;
                        item.magicflag4 = msgMagicFlag4;
                        item.magicAttach4 = msgMagicAttach4;
                        item.magicflag5 = msgMagicFlag5;
                        item.magicAttach5 = msgMagicAttach5;
                        item.magicflag6 = msgMagicFlag6;
                        item.magicAttach6 = msgMagicAttach6;
                        item.show_flags = msgShowFlags;
                        item.mComat_effectiveness = msgComatEffectiveness;
                        if (item.mTypeID <= 0)
                        {
                            mMainCharacter.mItems.Remove(index);
                        }
                        else
                        {
                            // mItemDesp2 is locked while mItems is already held. Other code that
                            // nests these two locks should take them in the same order, mItems
                            // first, so that the two threads cannot deadlock.
                            lock (mItemDesp2)
                            {
                                if (mItemDesp2.ContainsKey(item.mTypeID))
                                    item.mSubType = mItemDesp2[item.mTypeID].SubType;
                            }
                        }
                    }
                    else
                    {
                        // First notice for this bag slot. The item is built and, if its type id is
                        // positive, given a subtype and stored under index, all inside the mItems
                        // lock.
                        item = new InterItem();
                        item.mPosition = index;
                        item.mTypeID = msgTypeID;
                        item.mDuraMax = msgDuraMax;
                        item.mDuration = msgDuration;
                        item.mItemFlags = msgFlags;
                        item.mUpgradeCount = msgUpgradeCount;
                        item.mAddAC = msgAddAC;
                        item.mAddMAC = msgAddMAC;
                        item.mAddDC = msgAddDC;
                        item.mAddMC = msgAddMC;
                        item.mAddSC = msgAddSC;
                        item.mAddHp = msgAddHp;
                        item.mAddMp = msgAddMp;
                        item.mLuck = msgLuck;
                        item.mProtect = msgProtect;
                        item.mValidation = msgValidation;
                        item.mRemainTime = msgRemainTime;
                        item.mWashPrayAdd = msgWashPrayAdd;
                        item.mWashPrayflags = msgWashPrayflags;
                        item.mCritRate = msgCritRate;
                        item.mZipNum = msgZipNum;
                        item.mStone1 = msgStone1;
                        item.mStone2 = msgStone2;
                        item.mStone3 = msgStone3;
                        item.mStone4 = msgStone4;
                        item.mStrongHp = msgStrongHp;
                        item.mStrongMp = msgStrongMp;
                        item.mStrongAc = msgStrongAc;
                        item.mStrongAcMax = msgStrongAcMax;
                        item.mStrongMac = msgStrongMac;
                        item.mStrongMacMax = msgStrongMacMax;
                        item.mStrongDc = msgStrongDc;
                        item.mStrongDcMax = msgStrongDcMax;
                        item.mStrongMc = msgStrongMc;
                        item.mStrongMcMax = msgStrongMcMax;
                        item.mStrongSc = msgStrongSc;
                        item.mStrongScMax = msgStrongScMax;
                        item.magicflag1 = msgMagicFlag1;
                        item.magicAttach1 = msgMagicAttach1;
                        item.magicflag2 = msgMagicFlag2;
                        item.magicAttach2 = msgMagicAttach2;
                        item.magicflag3 = msgMagicFlag3;
                        item.magicAttach3 = msgMagicAttach3;
                        item.magicflag4 = msgMagicFlag4;
                        item.magicAttach4 = msgMagicAttach4;
                        item.magicflag5 = msgMagicFlag5;
                        item.magicAttach5 = msgMagicAttach5;
                        item.magicflag6 = msgMagicFlag6;
                        item.magicAttach6 = msgMagicAttach6;
                        item.show_flags = msgShowFlags;
                        item.mComat_effectiveness = msgComatEffectiveness;
                        // A non-positive type id leaves the new item unreferenced, so the table
                        // stays as it was.
                        if (item.mTypeID > 0)
                        {
                            lock (mItemDesp2)
                            {
                                if (mItemDesp2.ContainsKey(item.mTypeID))
                                    item.mSubType = mItemDesp2[item.mTypeID].SubType;
                            }
                            // Keyed by mPosition, set to index above, so it matches the
                            // ContainsKey test at the top of this branch the next time.
                            mMainCharacter.mItems[item.mPosition] = item;
                        }
                    }
                }
                // These arguments are filled, and the event raised, after the lock is left.
                // Handlers that take mItems themselves therefore do not run while this thread
                // holds it.
                evtArgs["position"] = index;
                evtArgs["show_flags"] = msgShowFlags;
                // Trigger change events.
                InterClientEvent.Call_ITEM_CHANGE(evtArgs);
            }
        }

        /// <summary>
        /// Handles the consignment-specific packet, which carries only the first 39 fields of the
        /// item layout, position through strong SC max, and no magic pairs. It writes only to
        /// mConsignSellItems and applies no 100 to 105 range check to position. Entries are
        /// updated, removed or created by the same type-id rule as netNotifyItemChange, without a
        /// subtype lookup or a lock.
        /// </summary>
        private void netNotifyConsignItemChange(ByteArray msg)
        {
            // Field order matches netNotifyItemChange up to strongScMax, so both readers must
            // change together if that part of the layout changes.
            int position = msg.readInt();
            int typeId = msg.readInt();
            int duraMax = msg.readInt();
            int duration = msg.readInt();
            int validation = msg.readInt();
            int remainTime = msg.readInt();
            int flags = msg.readInt();
            int upgradeCount = msg.readInt();
            int addAC = msg.readInt();
            int addMAC = msg.readInt();
            int addDC = msg.readInt();
            int addMC = msg.readInt();
            int addSC = msg.readInt();
            int luck = msg.readInt();
            int showFlags = msg.readInt();
            int protect = msg.readInt();
            int addHp = msg.readInt();
            int addMp = msg.readInt();
            int washadd = msg.readInt();
            int washflags = msg.readInt();
            int critRate = msg.readInt();
            int zipNum = msg.readInt();
            int stone1 = msg.readInt();
            int stone2 = msg.readInt();
            int stone3 = msg.readInt();
            int stone4 = msg.readInt();
            // Read after the four stones, at the same spot as msgComatEffectiveness in the generic
            // packet.
            int comat = msg.readInt();
            int strongHp = msg.readInt();
            int strongMp = msg.readInt();
            int strongAc = msg.readInt();
            int strongAcMax = msg.readInt();
            int strongMac = msg.readInt();
            int strongMacMax = msg.readInt();
            int strongDc = msg.readInt();
            int strongDcMax = msg.readInt();
            int strongMc = msg.readInt();
            int strongMcMax = msg.readInt();
            int strongSc = msg.readInt();
            // No magic values are read here. A known entry keeps its earlier magic fields, and a
            // new entry keeps InterItem's initial ones.
            int strongScMax = msg.readInt();

            InterItem item;

            // A known entry is overwritten field by field and dropped when the new type id is zero
            // or less. Its mPosition stays as stored.
            if (mMainCharacter.mConsignSellItems.ContainsKey(position))
            {
                item = mMainCharacter.mConsignSellItems[position];
                item.mTypeID = typeId;
                item.mDuraMax = duraMax;
                item.mDuration = duration;
                item.mItemFlags = flags;
                item.mUpgradeCount = upgradeCount;
                item.mAddAC = addAC;
                item.mAddMAC = addMAC;
                item.mAddDC = addDC;
                item.mAddMC = addMC;
                item.mAddSC = addSC;
                item.mAddHp = addHp;
                item.mAddMp = addMp;
                item.mLuck = luck;
                item.show_flags = showFlags;
                item.mProtect = protect;
                item.mValidation = validation;
                item.mRemainTime = remainTime;
                item.mWashPrayAdd = washadd;
                item.mWashPrayflags = washflags;
                item.mCritRate = critRate;
                item.mZipNum = zipNum;
                item.mStone1 = stone1;
                item.mStone2 = stone2;
                item.mStone3 = stone3;
                item.mStone4 = stone4;
                item.mComat_effectiveness = comat;
                item.mStrongHp = strongHp;
                item.mStrongMp = strongMp;
                item.mStrongAc = strongAc;
                item.mStrongAcMax = strongAcMax;
                item.mStrongMac = strongMac;
                item.mStrongMacMax = strongMacMax;
                item.mStrongDc = strongDc;
                item.mStrongDcMax = strongDcMax;
                item.mStrongMc = strongMc;
                item.mStrongMcMax = strongMcMax;
                item.mStrongSc = strongSc;
                item.mStrongScMax = strongScMax;
                if (item.mTypeID <= 0)
                {
                    mMainCharacter.mConsignSellItems.Remove(position);
                }
            }
            else
            {
                // For an unknown position, a new entry is created and stored under position only
                // when its type id is positive.
                item = new InterItem();
                item.mPosition = position;
                item.mTypeID = typeId;
                item.mDuraMax = duraMax;
                item.mDuration = duration;
                item.mItemFlags = flags;
                item.mUpgradeCount = upgradeCount;
                item.mAddAC = addAC;
                item.mAddMAC = addMAC;
                item.mAddDC = addDC;
                item.mAddMC = addMC;
                item.mAddSC = addSC;
                item.mAddHp = addHp;
                item.mAddMp = addMp;
                item.mLuck = luck;
                item.mProtect = protect;
                item.mValidation = validation;
                item.mRemainTime = remainTime;
                item.mWashPrayAdd = washadd;
                item.mWashPrayflags = washflags;
                item.mCritRate = critRate;
                item.mZipNum = zipNum;
                item.mStone1 = stone1;
                item.mStone2 = stone2;
                item.mStone3 = stone3;
                item.mStone4 = stone4;
                item.mComat_effectiveness = comat;
                item.mStrongHp = strongHp;
                item.mStrongMp = strongMp;
                item.mStrongAc = strongAc;
                item.mStrongAcMax = strongAcMax;
                item.mStrongMac = strongMac;
                item.mStrongMacMax = strongMacMax;
                item.mStrongDc = strongDc;
                item.mStrongDcMax = strongDcMax;
                item.mStrongMc = strongMc;
                item.mStrongMcMax = strongMcMax;
                item.mStrongSc = strongSc;
                item.mStrongScMax = strongScMax;
                item.show_flags = showFlags;
                if (item.mTypeID > 0)
                {
                    mMainCharacter.mConsignSellItems[item.mPosition] = item;
                }
            }
            // Only the position is passed here. netNotifyItemChange passes a dictionary with
            // position and show_flags to a method of the same name.
            InterClientEvent.Call_CONSIGN_ITEM_CHANGE(position);
        }

        /// <summary>
        /// Handles a trade-window item notice. A leading side code picks the list: 100 selects
        /// mThisTradeItems and 101 selects mDesTradeItems. Any other value leaves tradeItemList
        /// null, so the packet is read and dropped, but TRADE_INFO is still raised. The rest
        /// follows the generic item layout, position first, magic pairs included.
        /// </summary>
        private void netNotifyTradeItemChange(ByteArray msg)
        {
            // Every value is declared up front and assigned in wire order below. The side code is
            // not stored on the item.
            InterItem item;
            int position;
            int typeId;
            int duraMax;
            int duration;
            int validation;
            int upgradeCount;
            int addAC;
            int addMAC;
            int addDC;
            int addMC;
            int addSC;
            int flags;
            int luck;
            int showFlags;
            int protect;
            int addHp;
            int addMp;
            int remainTime;
            int washadd;
            int washflags;
            int critRate;
            int zipNum;
            int stone1;
            int stone2;
            int stone3;
            int stone4;
            int comat;
            int strongHp;
            int strongMp;
            int strongAc;
            int strongAcMax;
            int strongMac;
            int strongMacMax;
            int strongDc;
            int strongDcMax;
            int strongMc;
            int strongMcMax;
            int strongSc;
            int strongScMax;
            int magicFlag1;
            int magicAttach1;
            int magicFlag2;
            int magicAttach2;
            int magicFlag3;
            int magicAttach3;
            int magicFlag4;
            int magicAttach4;
            int magicFlag5;
            int magicAttach5;
            int magicFlag6;
            int magicAttach6;

            // Trade lists are keyed and valued as object, so position is boxed for each lookup and
            // values are cast back to InterItem. Boxed ints compare by value, so
            // ContainsKey(position) finds an entry stored under the same number.
            Dictionary<object, object> tradeItemList = null;

            // The side code comes before the position, making this packet one int longer than the
            // generic item notice: 52 ints in all.
            int tradeSide = msg.readInt();
            position = msg.readInt();
            typeId = msg.readInt();
            duraMax = msg.readInt();
            duration = msg.readInt();
            validation = msg.readInt();
            remainTime = msg.readInt();
            flags = msg.readInt();
            upgradeCount = msg.readInt();
            addAC = msg.readInt();
            addMAC = msg.readInt();
            addDC = msg.readInt();
            addMC = msg.readInt();
            addSC = msg.readInt();
            luck = msg.readInt();
            showFlags = msg.readInt();
            protect = msg.readInt();
            addHp = msg.readInt();
            addMp = msg.readInt();
            washadd = msg.readInt();
            washflags = msg.readInt();
            critRate = msg.readInt();
            zipNum = msg.readInt();
            stone1 = msg.readInt();
            stone2 = msg.readInt();
            stone3 = msg.readInt();
            stone4 = msg.readInt();
            comat = msg.readInt();
            strongHp = msg.readInt();
            strongMp = msg.readInt();
            strongAc = msg.readInt();
            strongAcMax = msg.readInt();
            strongMac = msg.readInt();
            strongMacMax = msg.readInt();
            strongDc = msg.readInt();
            strongDcMax = msg.readInt();
            strongMc = msg.readInt();
            strongMcMax = msg.readInt();
            strongSc = msg.readInt();
            strongScMax = msg.readInt();
            magicFlag1 = msg.readInt();
            magicAttach1 = msg.readInt();
            magicFlag2 = msg.readInt();
            magicAttach2 = msg.readInt();
            magicFlag3 = msg.readInt();
            magicAttach3 = msg.readInt();
            magicFlag4 = msg.readInt();
            magicAttach4 = msg.readInt();
            magicFlag5 = msg.readInt();
            magicAttach5 = msg.readInt();
            magicFlag6 = msg.readInt();
            magicAttach6 = msg.readInt();
            // Side codes must match exactly. For example, 0 or 102 selects no list.
            if (tradeSide == 100)
            {
                tradeItemList = mMainCharacter.mThisTradeItems;
            }
            else if (tradeSide == 101)
            {
                tradeItemList = mMainCharacter.mDesTradeItems;
            }
            
            // When the side is unknown, nothing is stored and control goes straight to the event.
            if (tradeItemList != null)
            {
                if (tradeItemList.ContainsKey(position))
                {
                    // The lock is taken on mDesTradeItems whichever side was selected, so writes
                    // to either trade list in this handler share that one guard.
                    lock (mMainCharacter.mDesTradeItems)
                    {
                        // The cast expects every value in the trade lists to be an InterItem. Any
                        // other value throws InvalidCastException here.
                        item = (InterItem)tradeItemList[position];
                        item.mTypeID = typeId;
                        item.mDuraMax = duraMax;
                        item.mDuration = duration;
                        item.mValidation = validation;
                        item.mRemainTime = remainTime;
                        item.mItemFlags = flags;
                        item.mUpgradeCount = upgradeCount;
                        item.mAddAC = addAC;
                        item.mAddMAC = addMAC;
                        item.mAddDC = addDC;
                        item.mAddMC = addMC;
                        item.mAddSC = addSC;
                        item.mAddHp = addHp;
                        item.mAddMp = addMp;
                        item.mLuck = luck;
                        item.show_flags = showFlags;
                        item.mProtect = protect;
                        item.mCritRate = critRate;
                        // On trade items, the wash-pray values go into washprayflags and
                        // washprayadd, not into the mWashPrayflags and mWashPrayAdd fields set by
                        // the other two handlers.
                        item.washprayflags = washflags;
                        item.washprayadd = washadd;
                        item.mZipNum = zipNum;
                        item.mStone1 = stone1;
                        item.mStone2 = stone2;
                        item.mStone3 = stone3;
                        item.mStone4 = stone4;
                        item.mComat_effectiveness = comat;
                        item.mStrongHp = strongHp;
                        item.mStrongMp = strongMp;
                        item.mStrongAc = strongAc;
                        item.mStrongAcMax = strongAcMax;
                        item.mStrongMac = strongMac;
                        item.mStrongMacMax = strongMacMax;
                        item.mStrongDc = strongDc;
                        item.mStrongDcMax = strongDcMax;
                        item.mStrongMc = strongMc;
                        item.mStrongMcMax = strongMcMax;
                        item.mStrongSc = strongSc;
                        item.mStrongScMax = strongScMax;
                        item.magicflag1 = magicFlag1;
                        item.magicAttach1 = magicAttach1;
                        item.magicflag2 = magicFlag2;
                        item.magicAttach2 = magicAttach2;
                        item.magicflag3 = magicFlag3;
                        item.magicAttach3 = magicAttach3;
                        item.magicflag4 = magicFlag4;
                        item.magicAttach4 = magicAttach4;
                        item.magicflag5 = magicFlag5;
                        item.magicAttach5 = magicAttach5;
                        item.magicflag6 = magicFlag6;
                        item.magicAttach6 = magicAttach6;
                        // Same empty-slot rule as the other tables: zero or less removes the
                        // entry, and a positive id refreshes the subtype while the trade lock is
                        // still held.
                        if (item.mTypeID <= 0)
                        {
                            tradeItemList.Remove(position);
                        }
                        else
                        {
                            lock (mItemDesp2)
                            {
                                if (mItemDesp2.ContainsKey(item.mTypeID))
                                    item.mSubType = mItemDesp2[item.mTypeID].SubType;
                            }
                        }
                    }
                }
                else
                {
                    // New trade entry. Its subtype lookup finishes before the trade lock is taken,
                    // so on this path mItemDesp2 and mDesTradeItems are not held together.
                    item = new InterItem();
                    item.mPosition = position;
                    item.mTypeID = typeId;
                    item.mDuraMax = duraMax;
                    item.mDuration = duration;
                    item.mValidation = validation;
                    item.mRemainTime = remainTime;
                    item.mItemFlags = flags;
                    item.mUpgradeCount = upgradeCount;
                    item.mAddAC = addAC;
                    item.mAddMAC = addMAC;
                    item.mAddDC = addDC;
                    item.mAddMC = addMC;
                    item.mAddSC = addSC;
                    item.mAddHp = addHp;
                    item.mAddMp = addMp;
                    item.mLuck = luck;
                    item.show_flags = showFlags;
                    item.mProtect = protect;
                    item.mCritRate = critRate;
                    item.washprayflags = washflags;
                    item.washprayadd = washadd;
                    item.mZipNum = zipNum;
                    item.mStone1 = stone1;
                    item.mStone2 = stone2;
                    item.mStone3 = stone3;
                    item.mStone4 = stone4;
                    item.mComat_effectiveness = comat;
                    item.mStrongHp = strongHp;
                    item.mStrongMp = strongMp;
                    item.mStrongAc = strongAc;
                    item.mStrongAcMax = strongAcMax;
                    item.mStrongMac = strongMac;
                    item.mStrongMacMax = strongMacMax;
                    item.mStrongDc = strongDc;
                    item.mStrongDcMax = strongDcMax;
                    item.mStrongMc = strongMc;
                    item.mStrongMcMax = strongMcMax;
                    item.mStrongSc = strongSc;
                    item.mStrongScMax = strongScMax;
                    item.magicflag1 = magicFlag1;
                    item.magicAttach1 = magicAttach1;
                    item.magicflag2 = magicFlag2;
                    item.magicAttach2 = magicAttach2;
                    item.magicflag3 = magicFlag3;
                    item.magicAttach3 = magicAttach3;
                    item.magicflag4 = magicFlag4;
                    item.magicAttach4 = magicAttach4;
                    item.magicflag5 = magicFlag5;
                    item.magicAttach5 = magicAttach5;
                    item.magicflag6 = magicFlag6;
                    item.magicAttach6 = magicAttach6;
                    if (item.mTypeID > 0)
                    {
                        lock (mItemDesp2)
                        {
                            if (mItemDesp2.ContainsKey(item.mTypeID))
                                item.mSubType = mItemDesp2[item.mTypeID].SubType;
                        }
                        // Insertion uses the same mDesTradeItems lock as the update branch,
                        // whichever side list is being written.
                        lock (mMainCharacter.mDesTradeItems)
                        {
                            tradeItemList[item.mPosition] = item;
                        }
                    }
                }
            }
            // Raised with no arguments after every trade notice, even when the side code matched
            // no list or the slot was emptied.
            InterClientEvent.Call_TRADE_INFO(null);
        }
    }

}
