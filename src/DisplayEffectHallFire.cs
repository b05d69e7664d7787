/*
 * Builds a six-part effect: one animation anchored to the caster and five fire animations, which
 * TheInit places one to five steps ahead of the caster in the way it faces. TheUpdate drives all
 * six parts every frame. The whole effect completes when the first fire completes, and it passes
 * on the owner's sprite. Display_EffectHallFire must run before TheInit.
 */
using UnityEngine;
using System.Timers;

/// <summary>
/// 万能卷轴7.23
/// </summary>
public class DisplayEffectHallFire:DisplayEffect
{
    public DisplayEffectMCOwner mOwner=new DisplayEffectMCOwner();
   public  DisplayEffectMCAirPosition mFire1=new DisplayEffectMCAirPosition();
   public  DisplayEffectMCAirPosition mFire2=new DisplayEffectMCAirPosition();
   public  DisplayEffectMCAirPosition mFire3=new DisplayEffectMCAirPosition();
   public  DisplayEffectMCAirPosition mFire4=new DisplayEffectMCAirPosition();
   public  DisplayEffectMCAirPosition mFire5=new DisplayEffectMCAirPosition();

   /// <summary>
   /// Scratch value reused for each fire in turn; after TheInit it holds only the fifth fire's
   /// position.
   /// </summary>
   Vector2 newVec;

    public void Display_EffectHallFire(Eff param)
    {
        Display_Effect(param);
        // The owner uses sub-resource 1 and every fire uses sub-resource 2, so the five fires
        // share one animation.
        mOwner.Display_EffectMCOwner(param,1);
        mFire1.Display_EffectMCAirPosition(param,2);
        mFire2.Display_EffectMCAirPosition(param,2);
        mFire3.Display_EffectMCAirPosition(param,2);
        mFire4.Display_EffectMCAirPosition(param, 2);
        mFire5.Display_EffectMCAirPosition(param, 2);
    }
    public override void TheInit()
    {
        base.TheInit();
        
        DisplayObjectPlayer owner=DisplayMap.mLayerMid.find_object(mParam.ownerID) as DisplayObjectPlayer;
         newVec=new Vector2();
        mOwner.TheInit();
        mFire1.TheInit();
        // Only the first fire reports completion, so the whole effect ends with it and hands on
        // the owner's sprite rather than a fire's.
        mFire1.complete = () => this.dispatchComplete(mOwner.EffectObj);
        // Each fire is placed 1 to 5 steps ahead in the owner's facing direction, worked out on
        // the client; without an owner the fires keep the positions TheInit gave them.
        if (owner != null)
        {
            //由服务端坐标改为从客户端得到
            newVec= owner.NextPosition(owner.mPlayer.mCurrentDir, 1, false);
            // NextPosition gives floats, and the casts truncate them to whole map coordinates.
            mFire1.mObj.set_position((int)newVec.x, (int)newVec.y);
        }
        mFire2.TheInit();
        if (owner != null)
        {
            //由服务端坐标改为从客户端得到
            newVec = owner.NextPosition(owner.mPlayer.mCurrentDir, 2, false);
            mFire2.mObj.set_position((int)newVec.x, (int)newVec.y);
        }
        mFire3.TheInit();
        if (owner != null)
        {
            //由服务端坐标改为从客户端得到
            newVec = owner.NextPosition(owner.mPlayer.mCurrentDir, 3, false);
            mFire3.mObj.set_position((int)newVec.x, (int)newVec.y);
        }
        mFire4.TheInit();
        if (owner != null)
        {
            //由服务端坐标改为从客户端得到
            newVec = owner.NextPosition(owner.mPlayer.mCurrentDir, 4, false);
            mFire4.mObj.set_position((int)newVec.x, (int)newVec.y);
        }
        mFire5.TheInit();
        if (owner != null)
        {
            //由服务端坐标改为从客户端得到
            newVec = owner.NextPosition(owner.mPlayer.mCurrentDir, 5, false);
            mFire5.mObj.set_position((int)newVec.x, (int)newVec.y);
        }
    }
    public override void DestroyTheEnd()
    {
        mOwner.DestroyTheEnd();
        mOwner = null;
        // Every part is released and its field set to null, so TheUpdate, start or a second
        // DestroyTheEnd must not follow.
        mFire1.DestroyTheEnd();
        mFire1 = null;
        mFire2.DestroyTheEnd();
        mFire2 = null;
        mFire3.DestroyTheEnd();
        mFire3 = null;
        mFire4.DestroyTheEnd();
        mFire4 = null;
        mFire5.DestroyTheEnd();
        mFire5 = null;
    
        base.DestroyTheEnd();
    }
    public override void TheUpdate()
    {
        mOwner.TheUpdate();
        mFire1.TheUpdate();
        mFire2.TheUpdate();
        mFire3.TheUpdate();
        mFire4.TheUpdate();
        mFire5.TheUpdate();
        base.TheUpdate();
    }
    public override void start()
    {
        // Only the owner part and the base effect are started here; the fires are not started in
        // this class.
        mOwner.start();
        base.start();
    }
}
