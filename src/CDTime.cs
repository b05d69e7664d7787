using System.Collections.Generic;
using UnityEngine;
using System.Timers;
/// <summary>
/// 此文件定义函数，技能或物品的CD时间
/// 添加时间：2013/10/11
/// </summary>
public class CDTime
{
    int cd;              //特效施放后 多久时间不能点击
    public int skillType; //技能类型 或者DJ
    public bool IsEnterCD = false;
    private Timer CDTimer; //计时器
    private DisplayObjectPlayer obj;
    private int msgType = 3332;

    public CDTime(int skillType)
    {
        this.skillType = skillType;  //技能类型
    }
    public void SetCDTime(bool isNeedTalk)
    {
        InterSource.Msgparam sendMsgParam = new InterSource.Msgparam();
        sendMsgParam.msgType = msgType;
        sendMsgParam.param = skillType;
        // Rows of SkillParam.data are matched on column 0, the skill type; column 2 holds the
        // cooldown in seconds.
        for (int i = 0;i<SkillParam.data.GetLength(0);i++)
        {
            if (SkillParam.data[i,0] == skillType)
            {
                cd = SkillParam.data[i, 2];
                // With a cooldown of zero or less the method returns early and sends no UI
                // message, even when isNeedTalk is set.
                if (cd <= 0)
                {
                    return;
                }
                // Dictionary.Add throws on a duplicate key, so the caller must clear any existing
                // entry for this skill first.
                CDTimeManager.CDList.Add(skillType, this);
                TimerBegin(cd);
                break;
            }
        }
        // A skill missing from the table still sends a message, with cd left at 0.
        if (isNeedTalk)
        {
            sendMsgParam.msgDirection = cd;
            Global.mUIReceive.SendMessage("uiToui", sendMsgParam);
        }
    }

    public void SetOBJ(uint ownid)
    {
        obj = (DisplayObjectPlayer)DisplayMap.mLayerMid.find_object(ownid);
    }
    public void ResetCD()
    {
        if (IsEnterCD)
            TimerOver();
    }
    #region   CD技能逻辑
    //计时器 
    public void CDOverEvent(object sender, System.Timers.ElapsedEventArgs e)
    {
        // Runs on a timer thread: CDList and the flags are changed under the lock the main thread
        // takes in CDTimeManager.
        lock (CDTimeManager.CDList)
        {
            TimerOver();
        }
    }
    //计时器开始


    private void TimerBegin(int cd)
    {
        // The cooldown is in seconds and the timer takes milliseconds: cd 5 gives 5000 ms.
        CDTimer = new System.Timers.Timer(cd * 1000);  //实例化palyTimer
        CDTimer.AutoReset = false;
        CDTimer.Elapsed += CDOverEvent;   //timer到达规定时间的时候触发的方法
        CDTimer.Start();           //计时器开始工作
        IsEnterCD = true;
    }
    //计时器销毁
    public void TimerOver()
    {
        if (CDTimer != null)
        {
            CDTimer.Stop();
            CDTimer.Elapsed -= CDOverEvent;
        }
        CDTimer = null;
        IsEnterCD = false;
        // Clears the owner's shield-start flags when the cooldown ends.
        if(obj!=null)
        {
        obj.mMofadunbegin = false;
        obj.mTaozhuangdunbegin = false;
        }
        obj = null;
        // Removes the entry only while it is this one, so a late elapse cannot remove an entry for
        // the same skill registered after this one.
        CDTime current;
        if (CDTimeManager.CDList.TryGetValue(skillType, out current) && current == this)
            CDTimeManager.Remove(skillType);
    }
    #endregion
}
