using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 此文件定义函数，技能CD的管理
/// 添加时间：2013/10/11
/// </summary>
public class CDTimeManager
{
    public static Dictionary<int, CDTime> CDList = new Dictionary<int, CDTime>();
	public static void Add(int type,bool isNeedTalk = true)
    {
        CDTime cdTime = new CDTime(type);  //添加类型CD

        // The constructor never returns null, so this check always passes. The lock keeps a cooldown
        // that ends on its timer thread from changing CDList meanwhile.
        lock (CDList)
        if (cdTime != null)
        {
            if (CDList.ContainsKey(type))
            {//存在 就消去 在从新开始倒数计时
                // TimerOver takes the old entry out of CDList, which must happen before SetCDTime
                // adds the new one.
                CDList[type].TimerOver();
            }
            cdTime.SetCDTime(isNeedTalk);
        }
    }
	public static void SetMoFaDunBegain(int type,uint ownid)
	{
		// Does nothing if the skill has no cooldown entry, for example when its cooldown is zero.
		lock (CDList)
		if (CDList.ContainsKey(type))
		{
			CDList [type].SetOBJ(ownid);
		}
	}
	/// <summary>
	/// 移除CD
	/// </summary>
	/// <param name="type">事件类型  跟服务器定义一致</param>
	public static void Remove(int type)
	{
		if (CDList.ContainsKey(type))
		{
			CDList.Remove(type);
		}
	}
    /// <summary>
    /// 重置CD
    /// </summary>
    /// <param name="skillid"></param>
    public static void ResetCDs(int skillid)
    {
        if (CDList != null)
            lock (CDList)
            if (CDList.ContainsKey(skillid) && CDList[skillid].IsEnterCD)
            {
                CDList[skillid].ResetCD();
            }
    }
}
