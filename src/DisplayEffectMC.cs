//*************************************
//此文件定义一个物理特效
//*************************************
using System;
using UnityEngine;
using System.Timers;

//*************************
//一个最基础的物理特效
//*************************
public class DisplayEffectMC : DisplayEffect
{
    public InterSource.DisplayAnim mAnim;
    public int mResID;
    public int mLoop;
    public int mCurrentDir;
    public int mCurrentFrame;
    /// <summary>
    /// When mLoopLock is true, mLoop is not decremented, so the animation repeats until the lock is
    /// cleared.
    /// </summary>
    public bool mLoopLock;
    public tk2dSprite EffectObj;
    private Vector2 offset = Vector2.zero;
    /// <summary>
    /// At 1.0 the scaling in Draw leaves frame offsets unchanged.
    /// </summary>
    private float mEffectSize = 1.0F;
    public DisplayEffectMC()
    {
    }
    public void Display_EffectMC(Eff param,int resID)
    {
        mResID = resID;
        mLoop = 1;
        this.Display_Effect(param);
    }
    public virtual void TheInit()
    {
        bool singleDir = false;
        // Resources 10000 and 602 are loaded as single-direction animations.
        if (this.mParam.resID == 10000 || this.mParam.resID == 602)
        {
            singleDir = true;
        }
        if (DisplayMap.mAnimLoader != null)
        {
            // The path is built from the effect's resource and this object's mResID; resID 409
            // with mResID 2 gives "e/409/2". With no loader, mAnim stays null and TheUpdate and
            // Draw do nothing.
            mAnim = DisplayMap.mAnimLoader.LoadAnim("e/" + this.mParam.resID + "/" + mResID, singleDir);
        }
    }
    public override void DestroyTheEnd()
    {
        base.DestroyTheEnd();
    }
    public virtual void TheUpdate()
    {
        if (!mPlayFlag)
        {
            return;
        }
        if (mAnim != null)
        {
            // Trace with mLoop 1 and 10 frames: frames 1 to 9 advance; at 10, mLoop becomes 0 and
            // completion is dispatched. mCurrentFrame then stays at 10.
            mCurrentFrame++;
            if (mCurrentFrame >= mAnim.mFrameCount)
            {
                if (!mLoopLock)
                {
                    mLoop--;
                }
                if (mLoop <= 0)
                {
                    this.dispatchComplete(EffectObj);
                }
                else
                {
                    mCurrentFrame = 0;
                }
            }
        }
    }
    public virtual void Draw(DisplayPixesObject owner, int x, int y)
    {
        if (!mPlayFlag)
        {
            return;
        }


        int id = 0;
        if (mAnim != null)
        {
            // If no sprite has been assigned, the owner's mEffect sprite is used.
            if (EffectObj == null && owner.mEffect != null) 
            {
                EffectObj = owner.mEffect;
            }
            int dir = mCurrentDir;
            id = mAnim.GetIndex(dir, mCurrentFrame);
            if (id >= 0 && mAnim.GetGameObjectLocal() != null)
            {

                int px = mAnim.mVDD.getPX(id);
                int py = mAnim.mVDD.getPy(id);

                // The frame offset is scaled about the point (24, 16). With mEffectSize 1,
                // px_final equals px.
                int px_final = 24 - (int)((24 - px) * mEffectSize);
                int py_final =16 - (int)((16 - py) * mEffectSize);
                // The sprite is mirrored for directions above 4, always for resource 10000, and
                // never for 602. Adding (24-px)*2 reflects the offset about 24; for example, px 10
                // becomes 38.
                if ((dir > 4 || this.mParam.resID == 10000) && this.mParam.resID != 602)
                {
                    EffectObj.transform.localPosition = new Vector3(x + px_final, y - py_final, -0.003f);
                    this.EffectObj.transform.localEulerAngles = new Vector3(0, 180, 0);
                    px_final += (int)((24 - px) * (mEffectSize * 2));
                }
                else
                {
                    EffectObj.transform.localEulerAngles = Vector3.zero;
                }
                // For the shield sprite, the loop lock follows the player's mMofadun flag. While
                // the player is on a mount, the sprite is raised 20 units.
                if (EffectObj.gameObject.name == "MoFaDun" && owner != null)
                {
                    DisplayObjectPlayer player = (DisplayObjectPlayer)owner;
                    mLoopLock = player.mMofadun ? true : false;
                    if (player.mPlayer.Action == DisplayGameObject.actionid_mount_stand || player.mPlayer.Action == DisplayGameObject.actionid_mount_run)
                    {
                        offset=new Vector2(0,20);
                    }
                    else
                    {
                        offset = Vector2.zero;
                    }
                }
                // This final position includes the shield offset. EffectLayer then replaces only
                // its z.
                EffectObj.transform.localPosition =new Vector3 (x + px_final + offset.x, y - py_final + offset.y,0);
                EffectLayer();
                ChangeIm(mAnim.GetGameObjectLocal(), id, EffectObj);
            }
        }
    }
    public void ChangeIm(tk2dSpriteCollectionData atlasData, int id,tk2dSprite Effect)
    {
        if (atlasData == null||Effect==null)
            return;
        // The scale is set to 100 only when the sprite is switching to a different collection.
        if (Effect.Collection != atlasData)
            Effect.transform.localScale = new Vector3(100, 100, 1);
        if (atlasData.IsValidSpriteId(id))
            Effect.SetSprite(atlasData, id.ToString());
        // A sprite is activated if hidden, except for resource 412.
        if (!Effect.gameObject.activeSelf&&mParam.resID!=412)
            Effect.gameObject.SetActive(true);
    }
   public void EffectLayer()
    {
       float z = 0f;
        // Depth per resource: 409 and 412 use -0.15, 508 and 509 use -0.2, and all others use -50.
        switch (this.mParam.resID)
        {
            case 409:
                z = -0.15f;
                break;
            case 412:
                z = -0.15f;
               break;
            case 508:
                z=-0.2f;
                break;
            case 509:
                z=-0.2f;
                break;
            default:
                z=-50;
                break;
        }
        EffectObj.transform.localPosition=new Vector3(EffectObj.transform.localPosition.x, EffectObj.transform.localPosition.y,z);
    }
 }
