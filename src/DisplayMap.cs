using System.Collections.Generic;
using InterMsg;
using UnityEngine;

/// <summary>
/// The map the local player is on, made when it enters (GameMsgReceive): its layer of characters, the animation loader
/// and the item atlas, and the effects that are playing. Each frame it ticks the characters (on a clock in
/// milliseconds), then the started effects; a finished effect is released once.
/// </summary>
public class DisplayMap : MonoBehaviour
{
    /// <summary>
    /// The local player.
    /// </summary>
    public static DisplayObjectPlayer mTarget;

    /// <summary>
    /// The skill the local player casts by default (set when 401, 504 or 405 is activated).
    /// </summary>
    public static int mOneSkill;
    public static bool ChangeCameraSize;
    public static int mConnectState;
    public static int mAllActivityLevelPoint;
    public static int mMaxActivityLevelPoint;
    public static DisplayLayer mLayerMid;
    public static DisplayAnimLoader mAnimLoader;
    public static tk2dSpriteCollectionData GameItem;
    public static bool PlayerHide;
    public static bool mUsePlayerLast;
    public static bool mUseNPCLast;
    public static bool mHideWing;
    public static bool initflag;
    public static int mAutoFightState;
    public static List<DisplayEffect> mPlayingEffects = new List<DisplayEffect>();

    /// <summary>
    /// Whether items of each quality, blue to red, show their glowing frame (a display setting).
    /// </summary>
    public static bool mBlueEffectFlag = true;
    public static bool mPurpleEffectFlag = true;
    public static bool mGoldenEffectFlag = true;
    public static bool mOrangeEffectFlag = true;
    public static bool mRedEffectFlag = true;

    void Awake()
    {
        mLayerMid = new GameObject("LayerMid").AddComponent<DisplayLayer>();
        mLayerMid.transform.SetParent(transform, false);
        if (mAnimLoader == null)
        {
            mAnimLoader = new DisplayAnimLoader();
        }
        GameItem = Resources.Load<tk2dSpriteCollectionData>("GameItem");
        mPlayingEffects.Clear();
        initflag = true;
    }

    void Update()
    {
        mLayerMid.TheUpdate(Mathf.RoundToInt(Time.time * 1000));
        foreach (DisplayEffect eff in mPlayingEffects.ToArray())
        {
            if (eff.mPlayFlag)
            {
                eff.TheUpdate();
            }
            else
            {
                mPlayingEffects.Remove(eff);
                eff.DestroyTheEnd();
            }
        }
    }

    void OnDestroy()
    {
        // the effects still playing end with the map (a fire wall's cells go back to the pool)
        foreach (DisplayEffect eff in mPlayingEffects.ToArray())
        {
            if (mPlayingEffects.Contains(eff))
            {
                eff.DestroyTheEnd();
            }
        }
        mTarget = null;
        mLayerMid = null;
        mPlayingEffects.Clear();
        initflag = false;
    }

    /// <summary>
    /// Non-zero where the map shows characters half transparent. The map's own data is art, which is not shipped: none.
    /// </summary>
    public static int GetAlphaLogic(int x, int y)
    {
        return 0;
    }

    /// <summary>
    /// Above 100 a wall, 1 to 100 a soft block, 0 free. The map's own data is art, which is not shipped: all free.
    /// </summary>
    public static int GetBlockLogic(int x, int y, bool checkobj)
    {
        return 0;
    }

    /// <summary>
    /// Shows the ghost's name over its object.
    /// </summary>
    public static void SetGhostName(InterGhost ghost, DisplayObjectPlayer obj)
    {
        if (obj != null)
        {
            obj.mName = obj.mTextName.text = ghost.mName;
        }
    }
}
