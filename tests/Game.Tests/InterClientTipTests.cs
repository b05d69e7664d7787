using System.Collections.Generic;
using System.Linq;
using InterMsg;
using Xunit;

public class InterClientTipTests
{
    InterClient mClient = new InterClient();

    /// <summary>
    /// Registers the definition in the client's table, so ItemTip can find related types by id: the
    /// second suit piece, the gem and the strengthen entry.
    /// </summary>
    InterItemDef Def(int typeId, string name, int quality)
    {
        InterItemDef def = new InterItemDef { mTypeID = typeId, mName = name, mQuality = quality, mDesp = "说明" };
        mClient.mItemDesp2[typeId] = def;
        return def;
    }

    [Fact]
    public void ADefinitionAloneAndAConsumableGetTheirSections()
    {
        // With no item, the tip is built from the definition alone and still holds every section
        // key, in this order.
        Dictionary<string, string> gem = mClient.ItemTip(null, Def(130005, "红宝石", 3), null, null, false, false, false);
        Assert.Equal(new[] { "Name", "Dissipative", "Attribute", "ShenQi", "Stone", "Desp" }, gem.Keys);
        Assert.Equal("[fffa00]红宝石[-]", gem["Name"]);
        Assert.Equal("[物品描述]<br>[c8c8c8]说明[-]  <br>", gem["Desp"]);

        InterItemDef potion = Def(1001, "红药", 1);
        potion.mHp = 50;
        potion.mNeedLevel = 10;
        Dictionary<string, string> tip = mClient.ItemTip(new InterItem { mTypeID = 1001 }, potion, null, null, false, false, false);
        Assert.Equal("[00b1ff]红药[-]<br>[ff0000]需要等级：10[-]", tip["Name"]);
        Assert.Equal("[ffffff]恢复生命：+50[-]", tip["Dissipative"]);
    }

    [Fact]
    public void AnEquipmentItemGetsStatsEnchantSuitStrengthenAndGems()
    {
        InterItemDef def = Def(20001, "屠龙", 5);
        def.mDurationMax = 5000;
        def.mDC = 10;
        def.mDCMax = 20;
        def.SubType = 100012;
        Def(20005, "龙甲", 4).SubType = 100012;
        Def(130005, "红宝石", 3);
        Def(12006, "全身强化", 0).mDurationMax = 1501;
        // mDuration 3000 of mDuraMax 5000 is expected to read 耐久：4/6. mAddDC 2 adds to the upper
        // attack only (+0-2). magicAttach1 12000 reads +12.
        InterItem item = new InterItem { mPosition = -4, mTypeID = 20001, mDuration = 3000, mDuraMax = 5000, mAddDC = 2,
            mUpgradeCount = 2, magicflag1 = 205, magicAttach1 = 12000, mStrongDc = 3, mStrongDcMax = 5, mStone1 = 130005 };
        InterCharacter me = mClient.mMainCharacter;
        me.mUpgradeCount = 6;
        me.mItems[-4] = item;
        me.mItems[-6] = new InterItem { mPosition = -6, mTypeID = 20005 };
        // Both worn pieces share SubType 100012 and the set entry needs two pieces, so its bonus
        // line takes the met colour.
        mClient.mSuitSetDesp[12] = new Dictionary<string, object> { { "name", "龙套" }, { "iSize", 1 }, { "paramlist",
            new List<Dictionary<string, object>> { new Dictionary<string, object> { { "suitNum", 2 }, { "size", 1 }, { "strAttribs", "dc" }, { "iValue", new List<int> { 5 } } } } } };

        Dictionary<string, string> tip = mClient.ItemTip(item, def, null, null, false, false, true);
        Assert.Equal(new[] { "Name", "Power", "UpgradeCount", "Attribute", "FuMo", "ShenQi", "Strengthen", "Stone", "Desp" }, tip.Keys);
        Assert.Equal("[ff0000]屠龙[-]<br>[c8c8c8]耐久：4/6[-]", tip["Name"]);
        Assert.Equal("[基础属性]<br>[e6c89b]物理攻击：[-][ffffff]10-20[-][00b1ff] (+0-2)[-]", tip["Attribute"]);
        Assert.Contains("[ 5 星] 最大物攻      +12<br>", tip["FuMo"]);
        Assert.Equal("龙套<br>[00ff00](2件)物理攻击：+5<br>[-]", tip["ShenQi"]);
        Assert.Equal("[强化属性]<br>[e6c89b]物理攻击：[-][ffffff]4-8[-]<br>[f29e0e]全身强化6级已激活[-]", tip["Strengthen"]);
        Assert.StartsWith("[宝石镶嵌]<br>[ffffff]红宝石 Lv5[-]<br>[808080]未镶嵌[-]", tip["Stone"]);
    }

    [Fact]
    public void AnItemEnchantedOnlyInTheLastSlotShowsItsEnchantRows()
    {
        // Only the sixth slot is set, so the enchant check has to look past the first five.
        InterItem item = new InterItem { mTypeID = 20001, magicflag6 = 1203, magicAttach6 = 7000 };
        Assert.False(mClient.IsItemNotFuMo(item));
        Assert.EndsWith("[ 3 星] 暴　　击      +7[-]<br>", mClient.ItemTip(item, Def(20001, "屠龙", 5), null, null, false, false, false)["FuMo"]);
    }

    [Fact]
    public void AnUnknownKindOfItemGetsNoTip()
    {
        // This kind yields a null tip, and callers must handle that.
        Assert.Null(mClient.ItemTip(new InterItem { mTypeID = 120001 }, Def(120001, "神器", 5), null, null, false, false, false));
    }
}
