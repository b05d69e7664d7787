using System;
using InterSource;
using UnityEngine;

/// <summary>
/// A character's body: what it wears (cloth, weapon, wing, mount), the action it plays and the frame it is at; draw puts
/// the frame on the four body sprites. Each dress part's animation is loaded per action from its folder.
/// </summary>
public class DisplayGameObject
{
    public const int actionid_stand = 0;
    public const int actionid_walk = 1;
    public const int actionid_run = 2;
    public const int actionid_attack = 3;
    public const int actionid_magic = 4;
    public const int actionid_die = 5;
    public const int actionid_handgest = 6;
    public const int actionid_mount_stand = 8;
    public const int actionid_mount_run = 9;

    public const int dress_cloth = 0;
    public const int dress_weapon = 1;
    public const int dress_wing = 2;
    public const int dress_mount = 3;

    static readonly string[] PARTS = { "c/", "w/", "g/", "m/" };

    public int mCurrentDir;
    public int mCurrentFrame;
    public bool mEnd;
    public int[] mDress;
    public UISprite HpSprite;
    public UISprite VipSprite;
    public Func<bool> Petrifaction;
    public Func<bool> PlayerHide;

    DisplayAnimLoader mLoader;
    int mAction;

    public DisplayGameObject()
    {
    }

    /// <summary>
    /// Setting an action plays it from its first frame.
    /// </summary>
    public int Action
    {
        get { return mAction; }
        set
        {
            mAction = value;
            reset();
        }
    }

    public int Direction
    {
        get { return mCurrentDir; }
        set { mCurrentDir = value; }
    }

    public void set_loader(DisplayAnimLoader loader)
    {
        mLoader = loader;
    }

    public void dress(int type, int id)
    {
        if (mDress == null)
        {
            mDress = new int[4];
        }
        mDress[type] = id;
    }

    public int isDress(int type)
    {
        return mDress == null ? 0 : mDress[type];
    }

    public void reset()
    {
        mCurrentFrame = 0;
        mEnd = false;
    }

    /// <summary>
    /// Advances a frame; at the end of the action mEnd is set and the action repeats, except dying, which holds its
    /// last frame. A petrified body does not move.
    /// </summary>
    public void next()
    {
        if (Petrifaction != null && Petrifaction())
        {
            return;
        }
        if (++mCurrentFrame >= DisplayAnimLoader.FRAMES)
        {
            mCurrentFrame = mAction == actionid_die ? DisplayAnimLoader.FRAMES - 1 : 0;
            mEnd = true;
        }
    }

    /// <summary>
    /// Whether a point relative to the character's tile falls on its body (one tile wide, two high).
    /// </summary>
    public bool MyHitTest(int x, int y)
    {
        return x >= 0 && x < 48 && y > -32 && y < 32;
    }

    public void DestroyTheEnd()
    {
        mDress = null;
        mLoader = null;
    }

    /// <summary>
    /// Puts the current frame of each dressed part on its sprite, mirrored when facing left. A hidden player shows
    /// nothing; weapon and wing are shown while dressed, except in death (and the weapon on a mount); the mount's
    /// sprite is shown by the character as it mounts.
    /// </summary>
    public void draw(tk2dSprite cloth, tk2dSprite weapon, tk2dSprite wing, tk2dSprite mount, int objectType)
    {
        tk2dSprite[] sprites = { cloth, weapon, wing, mount };
        bool hide = PlayerHide != null && PlayerHide();
        bool mounted = mAction == actionid_mount_stand || mAction == actionid_mount_run;
        for (int i = 0; i < sprites.Length; i++)
        {
            tk2dSprite sprite = sprites[i];
            if (sprite == null)
            {
                continue;
            }
            bool show = !hide && isDress(i) > 0 && mLoader != null;
            if (i == dress_weapon || i == dress_wing)
            {
                show = show && mAction != actionid_die && !(mounted && i == dress_weapon);
            }
            if (i != dress_mount || hide)
            {
                sprite.gameObject.SetActive(show);
            }
            if (show)
            {
                DisplayAnim anim = mLoader.LoadAnim(PARTS[i] + mDress[i] + "/" + mAction, false);
                sprite.SetSprite(anim.GetGameObjectLocal(), anim.GetIndex(mCurrentDir, mCurrentFrame));
                sprite.transform.localEulerAngles = new Vector3(0, mCurrentDir > 4 ? 180 : 0, 0);
            }
        }
    }
}
