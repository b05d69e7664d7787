/*
 * A mount-launch animation attached to its owner player. TheInit takes the player's facing and
 * adds the effect to the player. TheUpdate advances frames at a fixed 0.03 s step of real time,
 * and DestroyTheEnd removes the effect from the player if the player is still on the map.
 */
using UnityEngine;
using System.Timers;
/// <summary>
/// 此文件定义函数，与人物位置相关的物理特效
/// 添加时间：2013/10/23
/// </summary>
public class DisplayEffectLaunchedMount : DisplayEffectMC
{

    private float Sp_time = 0;
    private float mTick;
    private float mGap = 0.03f;
    public bool isAddEffect = true;
    public DisplayEffectLaunchedMount()
    {

    }
    public void Display_EffectLaunchedMount(Eff param, int resID)
    {
        this.Display_EffectMC(param, resID);
    }
    public override void TheInit()
    {
        base.TheInit();
        // With isAddEffect false, only the frames are loaded and nothing is attached to the
        // player.
        if (!isAddEffect)
        {
            return;
        }
        DisplayObjectPlayer player = DisplayMap.mLayerMid.find_object(mParam.ownerID) as DisplayObjectPlayer;
        if (player != null)
        {
            this.mCurrentDir = player.mPlayer.mCurrentDir;
            player.add_effect(this);
        }
    }
    public override void TheUpdate()
    {
        // Unscaled frame time is real time, so the animation speed ignores slow motion, fast
        // forward or a pause.
        Sp_time += UnityEngine.Time.unscaledDeltaTime;

        // The loop catches up in 0.03 s steps. For example, with mTick 0 and a first frame of 0.1
        // s, it runs base.TheUpdate four times (at 0, 0.03, 0.06 and 0.09) and leaves mTick at
        // 0.12.
        while ((mTick < Sp_time))
        {
            base.TheUpdate();

            mTick += mGap;
        }     
    }
    public override void DestroyTheEnd()
    {
        DisplayObjectPlayer player = DisplayMap.mLayerMid.find_object(mParam.ownerID) as DisplayObjectPlayer;
        if (player != null)
        {
            player.remove_effect(this);
        }
        base.DestroyTheEnd();
    }
}
