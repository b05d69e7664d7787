using System;
using UnityEngine;

/// <summary>
/// An object on the map (a character, a trap, an effect's own spot): its tile (mLogicPosition) and pixel position,
/// its body and effect sprites, name and status flags. Tiles are 48 by 32 pixels and map y grows downward; render
/// places the object, so the layer it sits in works in map pixels.
/// </summary>
public class DisplayPixesObject : MonoBehaviour
{
    public bool mNeedUpdate;
    public bool mNeedPostRender;
    public UILabel mTextName;
    public int mObjectType;
    public string mName = "";
    public int mMonsterNameColor = 0xFF9922;
    public UISprite VipSprite;

    public tk2dSprite Clothing_sprite;
    public tk2dSprite Weapon_sprite;
    public tk2dSprite Wing_sprite;
    public tk2dSprite Mount_sprite;
    public tk2dSprite mEffect;
    public tk2dSprite MedalSprite;

    public bool mGreenColor;
    public bool mGurpleColor;
    public bool mRedColor;
    public bool mBlueColor;
    public bool mAlphaColor;
    public bool mGrayColor;
    public bool mMofadun;
    public bool mMofadunbegin;
    public bool mTaozhuangdunbegin;
    public bool mPetrifaction;
    public bool HideObj;
    [NonSerialized]
    public Component ParalysisStat;
    [NonSerialized]
    public GameObject MoFaDunEffect;

    public uint mParam;
    public int mIsMain;
    public int mIsMainSlave;
    public int mPixelPositionX;
    public int mPixelPositionY;
    public int mLogicPositionX;
    public int mLogicPositionY;
    public int mNewUpdateTick;
    public int mNewUpdateGap;
    public bool mSpecialMonster;
    public bool mSetectMount;
    public bool mMountReady;
    public bool mMountClose;
    public bool mWalkThrow;
    public int mAlpha;
    public Transform mPlayerDir;

    protected DisplayLayer mLayer;

    public virtual void set_owner(DisplayLayer pixesLayer)
    {
        mLayer = pixesLayer;
    }

    /// <summary>
    /// Takes the object off its layer; with destroy, the object itself goes.
    /// </summary>
    public virtual void DestroyTheEnd(bool destroy)
    {
        if (mLayer != null)
        {
            mLayer.remove_object(this);
        }
        if (destroy)
        {
            Destroy(gameObject);
        }
    }

    public virtual bool MyHitTest(int x, int y)
    {
        return false;
    }

    public virtual void TheUpdate()
    {
    }

    public virtual void render()
    {
        transform.localPosition = new Vector3(mPixelPositionX, -mPixelPositionY, transform.localPosition.z);
    }

    public virtual void postRender(int fix)
    {
        postRender();
    }

    public void postRender()
    {
    }

    public virtual void set_position(int x, int y)
    {
        mLogicPositionX = x;
        mLogicPositionY = y;
        mPixelPositionX = x * 48;
        mPixelPositionY = y * 32;
    }

    public virtual int MoveX()
    {
        return mLogicPositionX;
    }

    public virtual int MoveY()
    {
        return mLogicPositionY;
    }

    public virtual int MoveX2()
    {
        return mLogicPositionX;
    }

    public virtual int MoveY2()
    {
        return mLogicPositionY;
    }

    public virtual bool Block(bool renmonster, bool runplayer)
    {
        return true;
    }
}
