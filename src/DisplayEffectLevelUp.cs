/*
 * Plays the level-up animation on the caster. TheInit loads it and registers it with the owning
 * player, TheUpdate steps it at a fixed real-time rate, and DestroyTheEnd unregisters it if the
 * player is still on the map.
 */
using UnityEngine;
using System.Timers;
/// <summary>
/// 此文件定义函数，与人物位置相关的物理特效
/// 添加时间：2013/10/23
/// </summary>
public class DisplayEffectLevelUp : DisplayEffectMC
{

    private float Sp_time = 0;
    private float mTick;
    private float mGap = 0.04f;
    public bool isAddEffect = true;
    public DisplayEffectLevelUp()
    {

    }
    public void Display_EffectLevelUp(Eff param, int resID)
    {
        this.Display_EffectMC(param, resID);
    }
    public override void TheInit()
    {
        base.TheInit();
        // With isAddEffect false, the animation is loaded but attached to no player.
        if (!isAddEffect)
        {
            return;
        }
        DisplayObjectPlayer player = DisplayMap.mLayerMid.find_object(mParam.ownerID) as DisplayObjectPlayer;
        if (player != null)
        {
            // The owner's facing is copied once, so the effect keeps that direction if the player
            // later turns.
            this.mCurrentDir = player.mPlayer.mCurrentDir;
            player.add_effect(this);
        }
    }
    public override void TheUpdate()
    {
       // Real time is used here as well; each 0.04 s of elapsed time advances one frame, so a 0.1
       // s hitch advances three.
       Sp_time += UnityEngine.Time.unscaledDeltaTime;

       while ((mTick < Sp_time))
       {
           base.TheUpdate();
           
           mTick += mGap;
       }
    }
    public override void DestroyTheEnd()
    {
        // The owner is looked up again rather than kept, so an owner that has left the map is
        // skipped.
        DisplayObjectPlayer player = DisplayMap.mLayerMid.find_object(mParam.ownerID) as DisplayObjectPlayer;
        if (player != null)
        {
            player.remove_effect(this);
        }
        base.DestroyTheEnd();
    }
}
