//*************************************
//此文件定义一个物理特效，用于火墙效果ID上技能效果中
//*************************************
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Timers;

/// <summary>
/// A wall of five fire animations on map cells around (paramX, paramY), shown after an owner
/// animation. The owner animation plays first, and its completion starts all five flames. When the
/// first flame completes, the whole effect finishes and every flame's pooled object goes back to
/// the pool.
/// </summary>
public class DisplayEffectFireWall : DisplayEffect
{
    public DisplayEffectMCOwner mOwner;
    /// <summary>
    /// X_DIFF and Y_DIFF are read as pairs by index: (0,-1), (-1,0), (0,0), (1,0), (0,1). That
    /// gives the centre cell and its four neighbours.
    /// </summary>
    private static int[] X_DIFF = new int[] { 0, -1, 0, 1, 0 };
    private static int[] Y_DIFF = new int[] { -1, 0, 0, 0, 1 };
    public List<DisplayEffectMCPosition> mPositions = new List<DisplayEffectMCPosition>();
    private int FireWallCount;
    private int FireWallOver;
    public void Display_EffectFireWall(Eff param)
    {
        Display_Effect(param);
        mOwner = new DisplayEffectMCOwner();
        mOwner.Display_EffectMCOwner(param, 1);

        // Each flame gets a loop count of 26 and keeps its index i into the offset tables in
        // mForHuoqiang.
        for (int i = 0; i < 5; i++)
        {
            DisplayEffectMCPosition mcPos = new DisplayEffectMCPosition();
            mcPos.Display_EffectMCPosition(param, 2);
            mcPos.mLoop = 26;
            mcPos.mForHuoqiang = i;
            mPositions.Add(mcPos);
        }
        FireWallCount = mPositions.Count;
    }
    public override void TheInit()
    {
        base.TheInit();
        // Only flame 0 reports completion. All flames are started together in processComplete1
        // with equal loop counts, so its end stands for the whole wall.
        if (mPositions.Count > 0)
        {
            mPositions[0].complete = this.processComplete3;
        }
        mOwner.complete = this.processComplete1;
        mOwner.TheInit();

        Transform AddAnim = Global.mGameReceive.transform;

        DisplayObjectPlayer player = DisplayMap.mLayerMid.find_object(mParam.ownerID) as DisplayObjectPlayer;
		mOwner.EffectObj = player.mEffect;
        GameObject ObjAct = null ;
        foreach (DisplayEffectMCPosition mc in mPositions)
        {
            mc.isAddEffect = false;
            ObjAct = GameMsgReceive.AttackEffectGetPoor();
            ObjAct.transform.parent = AddAnim;
            // Cells are 48 by 32 units and y is negated. For example, paramX 10, paramY 5 and i =
            // 1 give (9*48, -5*32, -200), which is (432, -160, -200).
            ObjAct.transform.localPosition = new Vector3((mParam.paramX + X_DIFF[mc.mForHuoqiang]) * 48, -(mParam.paramY + Y_DIFF[mc.mForHuoqiang]) * 32, -200);
            DisplayEffectMapFly map = ObjAct.GetComponent<DisplayEffectMapFly>();
            map._MCPosition = mc;
            map.startPos = ObjAct.transform.localPosition;
			mc.EffectObj = ObjAct.GetComponent<tk2dSprite>();
			mc.TheInit();
        }
        // ObjAct holds the last flame's object after the loop, so only one looping sound plays for
        // the whole wall.
        if (ObjAct != null)
        {
            ObjAct.AddComponent<AudioSource>();
            ObjAct.GetComponent<AudioSource>().clip = Global.mGameReceive.GetComponent<GameMsgReceive>()._SkillSound._10217;
            ObjAct.GetComponent<AudioSource>().loop = true;
            ObjAct.GetComponent<AudioSource>().Play();
        }
    }
    public override void DestroyTheEnd()
    {
        mOwner.DestroyTheEnd();
        mOwner = null;

        foreach (DisplayEffectMCPosition mc in mPositions)
        {
            UnityEngine.Object.Destroy(mc.EffectObj.GetComponent<AudioSource>());
            mc.EffectObj.gameObject.SetActive(false);
            GameMsgReceive.AttackEffetAddPoor(mc.EffectObj.gameObject);
            mc.DestroyTheEnd();
        }
        mPositions.Clear();

        base.DestroyTheEnd();
    }
    public override void TheUpdate()
    {
        mOwner.TheUpdate();
        // Iterating over a copy is needed because flame 0's completion runs processComplete3
        // inside mc.TheUpdate, which clears mPositions during this loop.
        foreach (DisplayEffectMCPosition mc in mPositions.ToArray())
        {
            mc.TheUpdate();
        }
        base.TheUpdate();
    }
    public override void start()
    {
        mOwner.start();
        base.start();
    }

    /// <summary>
    /// The owner animation has finished. The flames start now, or the effect completes at once if
    /// there are none.
    /// </summary>
    private void processComplete1()
    {      
       if (mPositions.Count > 0)
        {
            foreach (DisplayEffectMCPosition mc in mPositions)
            {
                mc.start();
            }
        }
        else
        {
            this.dispatchComplete(mOwner.EffectObj);
        }
    }
    /// <summary>
    /// The effect reports completion first and then returns the flames to the pool. After this
    /// mPositions is empty, so DestroyTheEnd's flame loop has nothing left to release.
    /// </summary>
    void processComplete3()
    {
        
        this.dispatchComplete(mOwner.EffectObj);
        foreach (DisplayEffectMCPosition mc in mPositions)
        {
            UnityEngine.Object.Destroy(mc.EffectObj.GetComponent<AudioSource>());
            mc.EffectObj.gameObject.SetActive(false);
            GameMsgReceive.AttackEffetAddPoor(mc.EffectObj.gameObject);
            mc.DestroyTheEnd();
        }
        mPositions.Clear();
    }
}
