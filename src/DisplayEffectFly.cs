//*************************************
//此文件定义一个物理特效，用于飞行效果
//*************************************
using UnityEngine;
using System.Timers;

/// <summary>
/// 信使技能闪电编
/// </summary>
public class DisplayEffectFly : DisplayEffect
{
    public DisplayEffectMCFlyTarget mFly = new DisplayEffectMCFlyTarget();
    private GameObject Effect;
    private Vector3 TargetTransform;

    private DisplayEffectMapFly mMapFly = new DisplayEffectMapFly();

    public void Display_EffectFly(Eff param) 
    {
        Display_Effect(param);

        mFly.Display_EffectMCFlyTarget(param , 2);
    }
    public override void TheInit()
    {
        DisplayObjectPlayer player = DisplayMap.mLayerMid.find_object(mParam.ownerID) as DisplayObjectPlayer;
        // The flight starts at the caster's position; a caster that has left the map has none, and start ends
        // the flight at once.
        if (player == null)
        {
            return;
        }

        // A pooled sprite object is taken, parented to the game receiver, and placed on the
        // caster, which is where the flight begins.
        Effect = GameMsgReceive.AttackEffectGetPoor();
        Effect.transform.parent = Global.mGameReceive.transform;
        Effect.transform.localPosition = player.gameObject.transform.localPosition;

        TargetTransform = player.gameObject.transform.localPosition;

        tk2dSprite Pos = Effect.GetComponent<tk2dSprite>();
        mMapFly = Effect.GetComponent<DisplayEffectMapFly>();
        // The pooled object's DisplayEffectMapFly component is given a back-reference to this
        // effect.
        mMapFly._OnlyFly = this;
        mFly.complete = this.processComplete2;
		mFly.EffectObj = Pos;
        mFly.TheInit();
    }
    public override void DestroyTheEnd()
    {
        // Ended before it arrived (the map changed): its pooled object goes back too.
        if (Effect != null)
        {
            Effect.SetActive(false);
            GameMsgReceive.AttackEffetAddPoor(Effect);
            Effect = null;
        }
        mFly.DestroyTheEnd();
        mFly = null;

        base.DestroyTheEnd();
    }
    public override void TheUpdate()
    {
        // The flight is drawn before it advances each frame.
        mFly.OnlyFlyDraw();
        mFly.TheUpdate();
        base.TheUpdate();
    }
    void SpecialDraw()
    {
    }
    public override void start()
    {
        if (Effect == null)
        {
            dispatchComplete(null);
            return;
        }
        mFly.start();
        base.start();
    }

    /// <summary>
    /// The pooled object is returned and Effect is set to null before DestroyTheEnd runs, so
    /// DestroyTheEnd does not return it to the pool a second time. The sprite passed to
    /// dispatchComplete is on that now inactive object.
    /// </summary>
    private void processComplete2()
    {
        Effect.SetActive(false);
        GameMsgReceive.AttackEffetAddPoor(Effect);
        Effect = null;
        this.dispatchComplete(mFly.EffectObj);
        DestroyTheEnd();
    }

}
