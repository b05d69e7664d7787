using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using InterSource;

/// <summary>
/// Positions use logic tiles 48 pixels wide and 32 pixels high. mLogicPositionX and mLogicPositionY
/// hold tile coordinates, and mPixelPositionX and mPixelPositionY hold the pixel position, which is
/// interpolated between tiles while a move is in progress.
/// </summary>
public class DisplayObjectPlayer : DisplayPixesObject
{
    /// <summary>
    /// The skill this player casts by default.
    /// </summary>
    public int mDefaultSkill;

    public void SetDefaultSkill(int skillId)
    {
        mDefaultSkill = skillId;
    }

    /// <summary>
    /// The numeric order of these states matters: DoAction tests mState &lt; STATE_PREPARE to pick
    /// out idle, walk and run as one group. A new state has to keep that grouping, or the idle
    /// fallback will treat it the wrong way.
    /// </summary>
    public const int STATE_IDLE = 0;
    public const int STATE_WALK = 1;
    public const int STATE_RUN = 2;
    public const int STATE_PREPARE = 3;
    public const int STATE_ATTACK = 4;
    public const int STATE_MAGIC = 5;
    public const int STATE_INJURY = 6;
    public const int STATE_DIE = 7;

    /// <summary>
    /// This is the animation and dress model that draws into the clothing, weapon, wing and mount
    /// sprites. Both paths of DestroyTheEnd set it to null, and TheUpdate, render, Dress and
    /// DoAction all dereference it, so a pooled object needs a new instance before it runs again.
    /// </summary>
    public DisplayGameObject mPlayer = new DisplayGameObject();
    /// <summary>
    /// This holds one of the STATE_ constants. Every action entry point calls DoAction right away
    /// only when this is STATE_IDLE. In any other state the action waits until the current
    /// animation sets mEnd and TheUpdate calls DoAction.
    /// </summary>
    public int mState;
    /// <summary>
    /// These are pending actions behind mNextAction, kept in arrival order. NextAction appends here
    /// only when the current slot is busy, and PopAction takes from index 0 once the slot has been
    /// cleared.
    /// </summary>
    public List<Action> mNextActionQueue = new List<Action>();
    /// <summary>
    /// This is the current action slot. An action value of 0 means the slot is free, and NextAction
    /// hands this same instance to the caller to fill in.
    /// </summary>
    public Action mNextAction = new Action();
    /// <summary>
    /// This is the count of interpolation frames left. -1 means not moving. Move sets it to the
    /// step count, TheUpdate counts it down, and when it reaches 0 the target tile is applied and
    /// it is set back to -1.
    /// </summary>
    public int mMovingCount = -1;
    /// <summary>
    /// These are live effects attached to the character. TheUpdate updates effects that are still
    /// playing and removes finished ones. render only draws the ones still playing, so a finished
    /// effect stays in the list until the next TheUpdate.
    /// </summary>
    public List<DisplayEffectMC> mEffects = new List<DisplayEffectMC>();
    /// <summary>
    /// This is the skill type of the attack or magic being played. DoAction resets it to 0 at the
    /// start of every call, so it only holds a value from the moment an attack or magic branch sets
    /// it until the next action.
    /// </summary>
    public int mMagicID = 0;
    public float worldX;
    public float worldY;
    public int mGender;

    public uint mID;//合并之前一直用的mParam这个变量代表ghostid，复制owner的时候经常对不上，所以重新定义个ghostid，不再侦查mParam值
    
    public int XID = 0;
    public int mGhostJob;
    public int mLevel;
    public int mRebornLevel;

    /// <summary>
    /// This is the message receiver used for crit text placement, mount launch notifications and
    /// the monster death effect resource. DoAction and CheckCanMount call into it without a null
    /// check.
    /// </summary>
    [NonSerialized]
    public GameMsgReceive _gameMsgReceive;
    //玩家移动目标的地图像素坐标
    public int mMovingTargetX = 0;
    //玩家移动目标的地图像素坐标
    public int mMovingTargetY = 0;
    //玩家移动目标的地图总帧数
    public int mMovingStartCount = 0;
    public bool mDispatchEvent = false;
    public bool mTextNamePosAuto = false;
    /// <summary>
    /// This is the frame count a walk passes to Move. Both the monster and the character branches
    /// set it to 12 just before it is used.
    /// </summary>
    private int mStep = 0;
    
    /// <summary>
    /// SetHP stores the current and maximum HP first, before any of its early returns, so these
    /// fields stay up to date even when the bar is hidden.
    /// </summary>
    public int mCurHp = 0;

    public int mMaxHp = 0;
    
    public int mCurMp;

    public int mMaxMp;

    /// <summary>
    /// This is the HP slider. Awake takes its foreground sprite for mPlayer, and SetHP sets both
    /// value fields to cur/max and registers it in HpText.
    /// </summary>
    public UISlider mSpritHp;
    /// <summary>
    /// SetHP creates this HP text object lazily from headgeaPrefab, and only for object types other
    /// than PLAYER and MYSELF. The reuse path of DestroyTheEnd destroys it and removes it from
    /// HpText.
    /// </summary>
    private GameObject mTextHp;

    public bool mSpritHPShow = false;
    public Texture mTextHPBitmapData;
    public string mTextHPText = String.Empty;

    /// <summary>
    /// The msg setter adds this label to the character's own GameObject the first time a message is
    /// set, and reuses it after that.
    /// </summary>
    private UILabel mTextMsg = null;
    public float mTextMsgShowTimer = 5.0f;
    private bool mTextMsgShow = false;
    public float mShowTimer = 10.0f;
    public bool mShowTimerCheck = false;
    //聊天头像表情
    private Texture mEmotionImg = null;
    private float mEmotionShowTimer = 5.0f;
    private bool mEmotionShow = false;
    //只能起手势
    public bool mDisablePrepare = false;
    //只能走
    public bool mDisableMagic = false;
    //只能站
    public bool mDisableRun = false;
    private Texture mMofadunImg = null;

    /// <summary>
    /// The MAGIC branch of DoAction sets this from the sign of the skill type, and only that branch
    /// reads it. When it is false, the magic pose is replaced by a mounted stand.
    /// </summary>
    private bool isHaveAction = true; //玩家遇到阳烧技能发出的应该是死亡动作

    /// <summary>
    /// This list holds the labels of both the heal text from Add_HPChangeTips and the damage text
    /// from Add_Injury. The two methods share the cap of five, so heal and damage entries push each
    /// other out.
    /// </summary>
    private List<UILabel> mInjuryTextArray = new List<UILabel>();
    private UILabel mInjuryText;
    public string mInjuryTextText = String.Empty;
    private Texture mInjuryTextBitmapData;
    private Texture mCritRateMapBD;
    public int mHpHeight = 3;
    private Vector2 mPta = new Vector2(0.0f, 0.0f);
    //动作时间间隔，boss作用这里mActionGap 调快点动作会自然些
    private int mActionGap = 600;

    /// <summary>
    /// These are experience labels from Add_Exp, capped at five by the same random removal of one
    /// of the two oldest entries.
    /// </summary>
    private List<UILabel> mExpTextArray = new List<UILabel>();
    private UILabel mExpText;

    /// <summary>
    /// When SpeedUp is set, the walk and run branches of DoAction set mNewUpdateGap to mPlayerSpeed
    /// minus SpeedUpParam. The next DoAction restores the normal gap.
    /// </summary>
    public bool SpeedUp;
    public int SpeedUpParam;
    public int mShadowType;
    public bool mShowTitle;
    public Texture mTheLastDestDB;
    private VDD titleVDD;
    private int mTitleCurID;
    private Texture mTitleBitmapData;
    private Texture mBiEquipEfFootBD;
    private int mEquipEfFootRenderTick;
    private int mEquipEfFootCurID;
    private VDD equipEfFootVDD;
    private int mEquipEfBodyRenderTick;
    private int mEquipEfBodyCurID;
    private VDD equipEfBodyVDD;
    private int mMoFaDunRenderTick;
    private int mMoFaDunCurID;
    private VDD mMoFaDun1VDD;
    private VDD mMoFaDun2VDD;
    private VDD mMoFaDun3VDD;
    private int mMoFaDunState;
    private int mActionTick;

    // 显示对象，挂摆件的易于获取控制
	public Dictionary<string, GameObject> headgearText = new Dictionary<string, GameObject>();

    // 血条记录UI预设物体
	[NonSerialized]
	public List<GameObject> HpText = new List<GameObject>();

  
    // 称号对象
//两个称号 Player 对象 1,2,3 对应 镐头、剑、盾牌 名字中间偏上
//三个称号 Plater 对象再加一个 名字上方另起一行
    public GameObject TextPrefab;
    /// <summary>
    /// These prefabs are cloned for each floating text. Add_Injury picks CritPrefab, HighestPrefab,
    /// MissPrefab or TextPrefab by flag. AddHPTextPrefab is used for heals, AddExp for experience,
    /// headgeaPrefab for the HP and guild name labels, and TitlePrefab for title sprites.
    /// </summary>
    public GameObject AddExp;
    public GameObject AddHPTextPrefab;
    public GameObject headgeaPrefab;
    public GameObject TitlePrefab;
    public GameObject CritPrefab;
    public GameObject HighestPrefab;
    public GameObject MissPrefab;

    /// <summary>
    /// Awake caches this transform. It is the parent for heal text, HP text, the guild name, titles
    /// and the level sprite, and its localPosition is the spawn offset for text parented outside
    /// the character.
    /// </summary>
    private Transform MyTransform;

    /// <summary>
    /// The title object is created on demand by Show_title and registered in headgearText under
    /// "title". Close_title and the reuse path destroy it and remove that key.
    /// </summary>
    private GameObject titleName;
    private GameObject firstCombatEffect;

    private GameObject gangsName;
    /// <summary>
    /// This level sprite object is assigned from outside and reused. Show_YuanShenLevel only
    /// reparents and activates it, and the reuse path only deactivates it.
    /// </summary>
    public GameObject YuanshenLevel;

    private UILabel titleNameLabel;
    private UILabel gangsNameLabel;

    private tk2dSprite YuanshenLevelLabel;

   
    /// <summary>
    /// This is the mount lockout flag. StartMountTimer clears it and restarts MountTimer, which
    /// sets it back to true after 5.5 seconds. CheckCanMount returns false while it is false.
    /// </summary>
    private bool mCanMount = true;
	
	//特殊称号
    [NonSerialized]
    public GameObject mZhanShenSpecialTitle;

    //魔法盾
    public DisplayEffectMCOwner MoFaDun;

    /// <summary>
    /// These sound players are used only in the attack and magic branches of DoAction, and only
    /// when mIsMain is 1.
    /// </summary>
    public SkillSound _SkillSound;
    public mHeroSound _mHeroSound;
    public AttackSound _AttackSound;

    public Texture Default;
    /// <summary>
    /// While the character is dead, DoAction checks this when an animation ends. If it is set, the
    /// stand pose is restored once and the flag is cleared.
    /// </summary>
    public bool isRelive = false;

    /// <summary>
    /// When this is true, SetHP keeps the name, the HP bar and the special title visible whatever
    /// the HP values are.
    /// </summary>
    public bool ShowName_Hp = false;

    public tk2dSprite setStar;

    public bool isSetStar = false;

    //计算玩家方向动画的时间
    int mPlayerDirection = 0;
    /// <summary>
    /// These drive the eight-frame rotation of the local character's direction arrow in render.
    /// Step counts down the frames left, Dis is the signed total rotation in degrees, and Old is
    /// the last target angle on the 360-minus-45-per-direction scale.
    /// </summary>
    int mPlayerDirectionStep = 0;
    int mPlayerDirectionDis = 0;
    int mPlayerDirectionOld = 360;
    public Vector3 mPlayerTitlePos = new Vector3(26.59f, 108f, -1.5f);

    public npcflag Npc_flags;

    public GameObject ShadowTK2D;

    public MapSpeakObj SpeakObj;

    public int UpdateTickTime = 0;

    //移动速度
    int mPlayerSpeed = 20;

    static Dictionary<string, int> ps;

    public DisplayObjectPlayer()
    {
       
    }

    /// <summary>
    /// This starts at -1, which no code that render produces is equal to. So the first render
    /// always goes through the setter and applies the colors.
    /// </summary>
    private int _light = -1;
    public int mLight
    {
        get
        {
            return _light;
        }
        set
        {
            // Every assignment reapplies the colors, even when the value is the same.
            // DestroyTheEnd sets 0 to restore white and full alpha.
            _light = value; 
            SetLight();
        }
    }

    /// <summary>
    /// Unity calls this once when the component wakes. It puts the character in the idle state and
    /// stand action, turns on update and post-render handling, and connects mPlayer to this
    /// object's HP sprite, VIP sprite and status callbacks.
    /// </summary>
    public void Awake()
    {
        MyTransform = gameObject.transform;
        mState = STATE_IDLE;
        mNeedUpdate = true;
        mNeedPostRender = true;
        if (mTextName != null)
        {
            mTextName.gameObject.SetActive(true);
        }
        if (mObjectType == (int)E_OBJECT_TYPE.MONSTER)
        {
            // A monster whose name color equals this value starts with its name hidden, unless its
            // name matches the literal here. SetHP repeats the same test when HP is full, and
            // shows the name again once HP text appears.
            if (mName != "守护神兽" && mMonsterNameColor == 0xFF9922)
            {
                mTextName.gameObject.SetActive(false);
            }
            //怪物不需要头像，名字放到正中间底部
            mTextName.gameObject.transform.localPosition = new Vector3(mTextName.gameObject.transform.localPosition.x, 97f, mTextName.gameObject.transform.localPosition.z);
        }
        // mSpritHp must be assigned before Awake runs, because its foreground widget is read here.
        mPlayer.HpSprite = mSpritHp.foregroundWidget.gameObject.GetComponent<UISprite>();
        mPlayer.VipSprite = VipSprite;

        // These are passed as method groups, so mPlayer calls back and reads the current
        // petrification and hide state each time instead of holding a copy.
        mPlayer.Petrifaction = GetPetrifaction;
        mPlayer.PlayerHide = GetPlayerHide;

        mPlayer.Action = DisplayGameObject.actionid_stand;
        
        Clothing_sprite.color = Color.white;
      
    }
  
    /// <summary>
    /// This prepares a pooled object for use again after the reuse path of DestroyTheEnd. It clears
    /// every color and status flag that render and SetLight read, destroys any paralysis marker,
    /// and rebuilds the sprites.
    /// </summary>
    public void Init()
    {
        //优化对象池 转换成初始状态 
        mGreenColor = false;
        mGurpleColor = false;
        mRedColor = false;
        mBlueColor = false;
        mAlphaColor = false;
        mGrayColor = false;
        mMofadun = false;
        mMofadunbegin = false;
        mTaozhuangdunbegin = false;
        mPetrifaction = false;
        if (ParalysisStat != null)
        {
            Destroy(ParalysisStat.gameObject);
        }
        // The reuse path's DestroyTk2dSprite hid the clothing sprite and cleared its mesh. This
        // resets it to the default sprite and builds it again, and the next line shows it.
        InitTk2dSprite();
        Clothing_sprite.gameObject.SetActive(true);
    }

    public bool GetPetrifaction()
    {
        return mPetrifaction;
    }

    public bool GetPlayerHide()
    {
        // Hidden players stay visible when they are the current target.
        if(HideObj || DisplayMap.PlayerHide)
        {
            if(this.mParam != DisplayMap.mTarget.mParam)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Heal text is parented to the character itself, so it follows the character as it moves.
    /// Damage and experience text are instead parented to the global receiver at a position taken
    /// once.
    /// </summary>
    public void Add_HPChangeTips(int num)
    {
        // Values below 1 show nothing.
        if (num < 1)
        {
            return;
        }
        // The list is capped at 5 entries. Range(0, 2) with ints excludes 2, so one of the two
        // oldest entries is removed.
        if (mInjuryTextArray.Count >= 5)
        {
            int removeIndex = UnityEngine.Random.Range(0, 2);
            UILabel removeItem = mInjuryTextArray[removeIndex];
            mInjuryTextArray.RemoveAt(removeIndex);
            UnityEngine.Object.Destroy(removeItem);
        }
        
        // The new text appears at local offset (26.59, 1, -40) at a tenth of its size. RisingText
        // handles its movement from there, with type AddHp.
        GameObject text = UnityEngine.Object.Instantiate(AddHPTextPrefab);
        text.transform.parent = this.MyTransform;
        text.transform.localPosition = new Vector3(26.59f, 1f, -40f);
        text.transform.localScale = new Vector3(0.1f, 0.1f, 1f);
        RisingText rs = text.GetComponent <RisingText>();
        mInjuryText = rs.Label;
        rs.RisingTextType = RisingText.LabelType.AddHp;

        // The last heal text is written to the same mInjuryText and mInjuryTextText fields that
        // the damage path writes, so they hold whichever of the two came last.
        mInjuryText.text = "+" + num.ToString();
        mInjuryTextArray.Add(mInjuryText);
        mInjuryTextText = mInjuryText.text;
    }

    /// <summary>
    /// num is negative for damage, attacker is the object id of the hitter, and Die reverses the
    /// drift direction. flags chooses the prefab, and after the prefab branch it is reduced to 0
    /// unless it is a crit, highest, miss or reflect flag.
    /// </summary>
    public void Add_Injury(int num, uint attacker, bool Die,int flags = 301)
    {
        
        // Only damage, meaning negative num, produces text. Flag 704 is the one exception that
        // passes with any value.
        if (num >= 0 && flags != (int)ServerCode.SR_MISS)
        {
            return;
        }
        if (mInjuryTextArray.Count >= 5)
        {
            int removeIndex = UnityEngine.Random.Range(0, 2);
            UILabel removeItem = mInjuryTextArray[removeIndex];
            mInjuryTextArray.RemoveAt(removeIndex);
            UnityEngine.Object.Destroy(removeItem);
        }
        // The crit tick list is capped at 5 by always dropping the oldest entry.
        if (mCritRateTickArray.Count >= 5)
        {
            mCritRateTickArray.RemoveAt(0);
        }
        GameObject text;
        // The attacker is looked up by id in the middle layer. When it is not found, obj_play is
        // null, and the main-slave crit branch and the drift direction both fall back to this
        // object.
        DisplayObjectPlayer obj_play = (DisplayObjectPlayer)DisplayMap.mLayerMid.find_object(attacker);
        // Crit and highest-hit styles appear only for hits from the current target, or for crits
        // from a main slave. Miss text appears when either side is the current target.
        if (flags == (int)ServerCode.SERVER_NOTIFY_POWERHIT && attacker == DisplayMap.mTarget.mParam)
        {
            text = UnityEngine.Object.Instantiate(CritPrefab);
        }
        else if (flags == (int)ServerCode.SERVER_NOTIFY_POWERHIT && obj_play != null && obj_play.mIsMainSlave == 1)
        {
            text = UnityEngine.Object.Instantiate(CritPrefab);
        }
        else if (flags == (int)ServerCode.SERVER_NOTIFY_HIGHESTHIT && attacker == DisplayMap.mTarget.mParam)
        {
            text = UnityEngine.Object.Instantiate(HighestPrefab);
        }
        else if (flags == (int)ServerCode.SR_MISS  && (attacker == DisplayMap.mTarget.mParam || mParam == DisplayMap.mTarget.mParam))
        {
            text = UnityEngine.Object.Instantiate(MissPrefab);
        }
        else
        {
            // Resetting flags to 0 makes both ShowHurtNum and the switch below treat this as a
            // plain hit; reflected damage keeps its flag for its own text.
            if (flags != (int)ServerCode.SERVER_NOTIFY_ENERGYHURT)
                flags = 0;
            text = UnityEngine.Object.Instantiate(TextPrefab);
        }

        
		// 修改伤血飘字层级，避免被角色覆盖
		text.transform.parent = Global.mGameReceive.transform;
        // The text is parented outside the character so later character moves do not carry it. The
        // character's current local position is added once, at spawn.
        text.transform.localPosition = new Vector3(26.59f, 1f, -50f) + this.MyTransform.localPosition; //root的位置变化了
        text.transform.localScale = new Vector3(0.1f, 0.1f, 1f);
        RisingText rs = text.GetComponent<RisingText>();
        rs.RisingTextType = RisingText.LabelType.CutHp;
        DisplayGameObject display;
        if(obj_play != null)
        {
            display = obj_play.mPlayer;
        }
        else
        {
            display = mPlayer;
        }
        // The text drifts in the attacker's facing direction, or the opposite way when the hit
        // kills. Without an attacker object, the victim's own direction is used.
        switch(display.Direction)
        {
            case 0://上
                if(Die)
                {
                    rs.RisingTextDir = RisingText.LabelDir.Down;
                }
                else
                {
                    rs.RisingTextDir = RisingText.LabelDir.Top;
                }
                break;
            case 1://右上
            case 2://右
            case 3://右下
                if (Die)
                {
                    rs.RisingTextDir = RisingText.LabelDir.Left;
                }
                else
                {
                    rs.RisingTextDir = RisingText.LabelDir.Right;
                }
                break;
            case 4://下
                if (Die)
                {
                    rs.RisingTextDir = RisingText.LabelDir.Top;
                }
                else
                {
                    rs.RisingTextDir = RisingText.LabelDir.Down;
                }
                break;
            case 5://左下
            case 6://左
            case 7://左上
                if (Die)
                {
                    rs.RisingTextDir = RisingText.LabelDir.Right;
                }
                else
                {
                    rs.RisingTextDir = RisingText.LabelDir.Left;
                }
                break;
        }
       
        // A miss label never gets a number and is not tracked in the injury list.
        if (flags != (int)ServerCode.SR_MISS)
        {
            mInjuryText  = rs.Label;
            mInjuryText.text = ShowHurtNum(num, attacker,flags);
            mInjuryTextText = mInjuryText.text;
            mInjuryTextArray.Add(mInjuryText);
        }
			
        switch (flags)
        {
            case (int)ServerCode.SERVER_NOTIFY_POWERHIT:
            {
                // The main character's own crits are not shown in this view. For others, only one
                // crit text exists at a time and the previous one is destroyed.
                if (mIsMain == 0)
                {
                    if (_gameMsgReceive.Crit != null)
                    {
                        UnityEngine.Object.Destroy(_gameMsgReceive.Crit);
                    }
                    _gameMsgReceive.Crit = text;

                        text.layer = (int)ReceiveType.UIHelpInfo;
                    // A crit from a main slave is put back onto this character, 160 up and 90 left
                    // of one unit, at scale 0.9. Any other crit is moved to a set spot under the
                    // top-left UI controller at scale 1.2, replacing the world position set
                    // earlier.
                    if (obj_play != null && obj_play.mIsMainSlave == 1)
                    {
                        text.transform.parent = gameObject.transform;
                        text.transform.localPosition = Vector3.one + new Vector3(-90f, 160, 0);
                        text.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
                    }
                    else
                    {
                        text.transform.parent = _gameMsgReceive.mUIMsgRec._DisplayGround._LeftTopController.transform;
                        text.transform.localPosition = new Vector3(347, -170, -50);
                        text.transform.localScale = new Vector3(1.2f, 1.2f, 1f);
                    }
                    rs.RisingCutType = RisingText.CutType.Double;
                    // The crit tick list only gets an entry while mCritRateMapBD is null. Its cap
                    // of five was enforced near the top of this method.
                    if (mCritRateMapBD == null)
                    {
                        mCritRateTickArray.Add(0);
                    }
                }
                break;
            }
            case (int)ServerCode.SERVER_NOTIFY_ENERGYHURT:
            {
                // This overwrites the text ShowHurtNum just produced with a label and the raw num.
                // So the split display never applies to reflected damage, whoever the attacker is.
                mInjuryText.text = "反弹: " +  num;
                break;
            }
            case (int)ServerCode.SR_MISS:
            {
                rs.RisingCutType = RisingText.CutType.Miss;
                break;
            }
            case (int)ServerCode.SERVER_NOTIFY_HIGHESTHIT:
            {
                rs.RisingCutType = RisingText.CutType.Highest;
                // The highest-hit scale is set after the generic 0.1 scale, so it overrides it and
                // the label ends up 200 times larger.
                text.transform.localScale = new Vector3(20f, 20f, 1f);
                break;
            }
        }
    }

    private string ShowHurtNum(int num,uint attacker,int flags = 0)
    {
        // The number shown is split into two parts that always add back up to the total. For num =
        // -1000: dis = 1000, lvip = 909, rvip = 91.
        int dis = Mathf.Abs(0 - num);
        int lvip = dis * 10 / 11;
        int rvip = dis - lvip;
        string sign = String.Empty;
        string hurt;
        // A non-negative num reaches this method from Add_Injury only through a miss that was not
        // shown as a miss, since that path reset flags to 0. sign is only used in the split
        // format; the raw format uses num.ToString(), which prints no plus sign.
        if(num >= 0)
        {
            sign = "+";
        }
        else
        {
            sign = "-";
        }
        // The split display is only used when the hit came from the current target and VIPTIME is
        // positive. Otherwise the raw signed number is shown.
        if (DisplayMap.mTarget != null && attacker == DisplayMap.mTarget.mParam)
        {
            if (UIMsgReceive.VIPTIME > 0)
            {
                string line =  String.Empty;
                // The newline count depends on the label type. Plain hits get three newlines and
                // crit or highest hits get one; any other flag joins the two parts with no
                // separator.
                switch(flags)
                {
                    case 0:
                        line = "\n\n\n-";
                        break;
                    case (int)ServerCode.SERVER_NOTIFY_POWERHIT:
                    case (int)ServerCode.SERVER_NOTIFY_HIGHESTHIT:
                        line = "\n-";
                        break;
                }

                hurt = sign + lvip.ToString() + line + rvip.ToString();
                // These label settings go onto mInjuryText, so the caller must assign the new
                // label to it before calling. Add_Injury does this just before the call. Left
                // alignment with free resizing lets the multi-line text size itself.
                mInjuryText.alignment = NGUIText.Alignment.Left;
                mInjuryText.overflowMethod = UILabel.Overflow.ResizeFreely;
            }
            else
            {
                hurt = num.ToString();
            }
        }
        else
        {
            hurt = num.ToString();
        }
        return hurt;
    }

    public void Add_Exp(int num)
    {
        // Values of 0 or less, or a missing prefab, show nothing. The list is capped at 5 the same
        // way as the injury texts.
        if (num <= 0 || AddExp == null)
        {
            return;
        }
        if (mExpTextArray.Count >= 5)
        {
            int removeIndex = UnityEngine.Random.Range(0, 2);
            UILabel removeItem = mExpTextArray[removeIndex];
            mExpTextArray.RemoveAt(removeIndex);
            UnityEngine.Object.Destroy(removeItem);
        }
        
        GameObject text = UnityEngine.Object.Instantiate(AddExp);//添加添加经验的文本
        // Like damage text, experience text is parented to the global receiver, and the
        // character's current local position is added once at spawn. Later moves of the character
        // do not carry it.
        text.transform.parent = Global.mGameReceive.transform;
        text.transform.localPosition = new Vector3(26.59f, 1f, -40f) + this.MyTransform.localPosition;
        text.transform.localScale = new Vector3(0.1f, 0.1f, 1f);
        RisingText rs = text.GetComponent <RisingText>();
        mExpText = rs.Label;
        rs.RisingTextType = RisingText.LabelType.AddExp;
        
        mExpText.text = "#+" + num.ToString();
        mExpTextArray.Add(mExpText); //添加一个obj对象
        
    }

	// 层级 层级定位系统
	public override void set_owner(DisplayLayer pixesLayer)
	{
		// mPlayer gets the shared animation loader before the base class attaches the object to
		// the layer.
		mPlayer.set_loader(DisplayMap.mAnimLoader);
		
		base.set_owner(pixesLayer);
	}
	
	/// <summary>
	/// On both paths the light is reset to code 0, which means white and full alpha, and the dress
	/// model is cleared first. Only the destroy path calls the base DestroyTheEnd; the reuse path
	/// handles everything itself.
	/// </summary>
	public override void DestroyTheEnd(bool _destroy)
	{
		//关闭附加光照层
		mLight = 0;
		
		//角色dress清除
		mPlayer.DestroyTheEnd();
		
		// There are two paths. If the object is kept, for example for reuse, the queue, movement,
		// state and overhead widgets are reset. If it is destroyed, references are dropped and the
		// base class is told.
		if (!_destroy)
		{
			// 清除玩家对象动作队列
			mNextActionQueue.Clear();
			// 清除玩家移动目标的地图像素坐标
			mMovingCount = -1;
			mMovingTargetX = 0;
			mMovingTargetY = 0;
			// 清除动作
			mState = STATE_IDLE;
			//清除模型dress索引
            if (DisplayMap.GameItem != null)
            {
                // This hides all five sprites and frees their meshes, so Init has to rebuild them
                // before the object is shown again.
                DestroyTk2dSprite();
                if (mName == GameMsgReceive.ZhanShenName)
                {
                    // FindChild only searches direct children by name. This removes the clone of
                    // the special title only for the character whose name matches
                    // GameMsgReceive.ZhanShenName.
                    Transform tm = this.transform.FindChild ("ZhanShenTitle(Clone)");
                    if (tm != null)
                    {
                        UnityEngine.Object.Destroy(tm.gameObject);
                    }
                }
            }
			if(MoFaDunEffect != null)
			{
				UnityEngine.Object.Destroy(MoFaDunEffect);
			}
			mMofadun = false;
            mMofadunbegin = false;
            mTaozhuangdunbegin = false;
            mPetrifaction = false;
			//清除角色光环
            ShowName_Hp = false;
			mDisableMagic = false;
			mMountReady = false;
            MedalSprite.SetSprite("default");
			MedalSprite.gameObject.SetActive(false);
            setStar.SetSprite("default");
		    setStar.gameObject.SetActive (false);
            VipSprite.gameObject.SetActive(false);
            Npc_flags.gameObject.SetActive(false);
			// 清除特效
			mEffects.Clear();
            mMofadun = false;
			
			// 清除公会名			
			if (gangsName != null) {
				headgearText.Remove ("gangsName");
				UnityEngine.Object.Destroy (gangsName);
			}			
			// 清除元神等级
            if (YuanshenLevel != null)
            {
                headgearText.Remove("YuanShenLevel");
                // The level object is deactivated rather than destroyed, because it is a reference
                // that Show_YuanShenLevel reuses.
                YuanshenLevel.SetActive(false);
            }
			// 清除玩家称号
			if (titleName != null) {
				headgearText.Remove ("title");
                UnityEngine.Object.Destroy(titleName);
			}
            if (firstCombatEffect != null)
            {
                UnityEngine.Object.Destroy(firstCombatEffect);
                if (headgearText.ContainsKey("firstCombatEffect"))
                {
                    headgearText.Remove("firstCombatEffect");
                }
            }
            
			// 清除血条
			if (mTextHp != null)
			{
				// HpText is a shared list of HP widgets. The entry is removed before the object is
				// destroyed, so the list does not keep a reference to the destroyed object.
				if (HpText.Contains(mTextHp))
				{
					HpText.Remove (mTextHp);
				}
                UnityEngine.Object.Destroy(mTextHp);
			}
			// The HP slider is only hidden, because it is part of the reused object. SetHP turns
			// it back on when HP drops below maximum.
			mSpritHp.gameObject.SetActive(false);
			// 清除名字
			mTextName.text = String.Empty;
			
			
			// After the reuse path, mPlayer is null, so movement and rendering code that reads it
			// must not run until it is set again.
			mPlayer = null;
			// A fresh empty Action replaces the old one, so NextAction sees a free slot.
			// mNextActionQueue was already cleared at the top of this path.
			mNextAction = new Action();

            if (mZhanShenSpecialTitle != null)
                UnityEngine.Object.Destroy(mZhanShenSpecialTitle);
		}
		else
		{
			if (mTextHPBitmapData != null)
			{
				mTextHPBitmapData = null;
			}
			if (mInjuryTextBitmapData != null)
			{
				mInjuryTextBitmapData = null;
			}
			
			
			// On the destroy path, the model, the current action, the effect list and the HP
			// slider are all set to null. Any later call into this object that reads them will
			// find null.
			mPlayer = null;
			mNextAction = null;
			mEffects = null;
			mSpritHp = null;
			
			mEmotionImg = null;
            
			base.DestroyTheEnd(_destroy);
		}
	}


	//玩家头顶文字信息
    public String msg
    {
        set
        {
            // Only the first message creates the label. After that each set just replaces the text
            // and turns on mTextMsgShow, which processMsgShowTimer and processShowTimer turn off.
            if (mTextMsg == null)
            {
                mTextMsg = gameObject.AddComponent<UILabel>();
            }
            mTextMsg.text = value;
            mTextMsgShow = true;
        }
    }
    
    //玩家头顶聊天图片信息
    public void ShowEmotion(Texture emotion, bool nohide)
    {
        // A null texture hides the emotion. postRender also clears the flag if the image was
        // removed while the flag stayed on.
        if (emotion != null)
        {
            mEmotionImg = emotion;
            mEmotionShow = true;
        }
        else
        {
            mEmotionImg = null;
            mEmotionShow = false;
        }
    }

    /// <summary>
    /// These three handlers only clear display flags. They do not touch the label or image, which
    /// are reused on the next msg set or ShowEmotion call.
    /// </summary>
    private void processMsgShowTimer()
    {
        mTextMsgShow = false;
    }

    private void processShowTimer()
    {
        mTextMsgShow = false;
        mShowTimerCheck = false;
    }

    private void processEmotionShowTimer()
    {
        mEmotionShow = false;
    }


    /// <summary>
    /// The tests run in a set order. First, ShowName_Hp forces everything visible. Otherwise full
    /// HP hides the bar and returns, and then zero or negative HP hides it and returns. Only
    /// partial HP reaches the else branch that shows the bar. For 250 of 1000 with ShowName_Hp
    /// false, the bar is shown at 0.25 and the text reads "250/1000". For 1000 of 1000, the method
    /// returns before mTextHPText or the slider is updated.
    /// </summary>
    public void SetHP(int cur_hp, int max_hp)
    {
        
        mCurHp = cur_hp;
        mMaxHp = max_hp;
        if (ShowName_Hp)
        {
            mTextName.gameObject.SetActive(true);
            mSpritHp.gameObject.SetActive(true);
            if (mTextHp != null && mObjectType != (int)E_OBJECT_TYPE.PLAYER && mObjectType != (int)E_OBJECT_TYPE.MYSELF)
            {
                mTextHp.SetActive(true); 
            }
            if(mZhanShenSpecialTitle != null)
            {
                mZhanShenSpecialTitle.SetActive(true);
            }
        }
        else if (cur_hp == max_hp)
        {

            // This is the same name-hiding test as in Awake, applied again each time HP returns to
            // full.
            if (mObjectType == (int)E_OBJECT_TYPE.MONSTER && mName !="守护神兽" && mMonsterNameColor == 0xFF9922)
            {
                mTextName.gameObject.SetActive(false);
            }
            mSpritHp.gameObject.SetActive(false);
            //不到受攻击的程度时候，如果血条是激活的 则隐藏血条，且清除 
            //状态优先度：1.自身有生命 2.自身血条状态（Hp==maxhp） 
            if (mTextHp != null)
            {
                mTextHp.SetActive(false);
            }
            if(mZhanShenSpecialTitle != null)
            {
                mZhanShenSpecialTitle.SetActive(false);
            }
            // headgearPos runs on every exit path, because showing or hiding the bar and the
            // special title changes where TitleSorter stacks the other overhead items.
            this.headgearPos();
            return;
        }
        // Past this point max_hp and cur_hp are both positive, so the ratio below cannot divide by
        // zero.
        if (max_hp <= 0 || cur_hp <= 0)
        {
            //自身无生命信息则什么都不显示
            mSpritHp.gameObject.SetActive(false);
            if (mTextHp != null)
            {
                mTextHp.SetActive(false);
            }
            if(mZhanShenSpecialTitle != null)
            {
                mZhanShenSpecialTitle.SetActive(false);
            }
            this.headgearPos();
            return;
        }
        // This is reached with cur_hp >= max_hp only when ShowName_Hp is set, and then the inner
        // test is false, so the bar stays visible.
        if (cur_hp <= 0 || cur_hp >= max_hp)
        {
            if (mIsMain == 0 && !ShowName_Hp)
            {
                //不到受攻击的程度时候，如果血条是激活的 则隐藏血条，且清除 
                //状态优先度：1.自身有生命 2.自身血条状态（Hp==maxhp） 
                //怪物和人物一样
                mSpritHp.gameObject.SetActive(false);
                if (mTextHp != null)
                {
                    mTextHp.SetActive(false);
                }
                if(mZhanShenSpecialTitle != null)
                {
                    mZhanShenSpecialTitle.SetActive(false);
                }
                this.headgearPos();
                return;
            }
        }
        else
        {
            mSpritHp.gameObject.SetActive(true);
            if (mTextHp != null && mObjectType != (int)E_OBJECT_TYPE.PLAYER && mObjectType != (int)E_OBJECT_TYPE.MYSELF)
            {
                mTextHp.SetActive(true);
            }
            if(mZhanShenSpecialTitle != null)
            {
                mZhanShenSpecialTitle.SetActive(true); 
            }
        }
      
        if (mSpritHp != null)
        {
            // For example, 250 of 1000 gives 0.25 for both slider fields.
            mSpritHp.value = (float)cur_hp / (float)max_hp;
            mSpritHp.sliderValue = (float)cur_hp / (float)max_hp;
            // The slider's GameObject is registered in HpText only once. The Contains check keeps
            // repeated SetHP calls from adding duplicates.
            if (!HpText.Contains(mSpritHp.gameObject))
            {
                HpText.Add(mSpritHp.gameObject);
            }
        }
        mTextHPText = cur_hp + "/" + max_hp;
       
        if (mTextHp == null)
        {
            // Object types 501 and 999 never get an HP text.
            if (mObjectType != (int)E_OBJECT_TYPE.PLAYER && mObjectType != (int)E_OBJECT_TYPE.MYSELF)
            {
                // The HP label is cloned from headgeaPrefab, named "HP" and parented to this
                // character at half scale, with a size 32 outlined font. It starts hidden if the
                // bar is hidden at that moment.
                mTextHp = UnityEngine.Object.Instantiate(headgeaPrefab);
                mTextHp.name = "HP";
                if (!HpText.Contains(mTextHp))
                {
                    HpText.Add(mTextHp);
                }
                mTextHp.transform.parent = this.MyTransform;
                mTextHp.transform.localScale = new Vector3(0.5f, 0.5f, 1f);
                UILabel texthp = mTextHp.GetComponent<UILabel>();
                texthp.effectStyle = UILabel.Effect.Outline;
                texthp.effectDistance = new Vector2(2f, 2f);
                texthp.fontSize = 32;
                texthp.text = mTextHPText;
                if (!mSpritHp.gameObject.activeSelf)
                {
                    mTextHp.SetActive(false);
                }
            }
        }
        else
        {
            mTextHp.GetComponent<UILabel>().text = mTextHPText;
        }

        // A monster's name is shown whenever its HP text is visible. This undoes the hiding that
        // Awake and the full-HP branch apply to some monster name colors.
        if (mObjectType == (int)E_OBJECT_TYPE.MONSTER && mTextHp != null && mTextHp.activeSelf == true)
        {
            mTextName.gameObject.SetActive(true);
        }
        if (mTextHp != null)
        {
            // Players and the local character never show HP text, even after the code above turned
            // it on.
            if (mObjectType == (int)E_OBJECT_TYPE.PLAYER || mObjectType == (int)E_OBJECT_TYPE.MYSELF)
            {
                if (mTextHp.activeSelf == true)
                {
                    mTextHp.gameObject.SetActive(false);
                }
            }
        }

		// 挂件位置调整
        headgearPos();
    }

    public override bool MyHitTest(int x, int y)
    {
        // Dead characters never respond to clicks. Coordinates are made relative to this object's
        // pixel position before testing.
        if (mState == STATE_DIE)
        {
            return false;
        }
        if (mPlayer.MyHitTest(x - mPixelPositionX, y - mPixelPositionY))
        {
            return true;
        }
        return false;
    }

    //这里加这个bool的原因是 判断 刚刚进入地图时候不运行TheUpdate()函数
    public bool ObjUpdate(int tick)
    {
        // On the first call the schedule is anchored to the current tick, so the first update runs
        // right away.
        if (mNewUpdateTick == 0)
        {
            mNewUpdateTick = tick;
        }
        // The loop body always returns, so at most one TheUpdate runs per call. If tick has jumped
        // far ahead, mNewUpdateTick catches up by one gap per call instead of replaying every
        // missed step.
        while (mNewUpdateTick <= tick)
        {
            // The next time is scheduled before TheUpdate runs. So a gap that DoAction changes
            // during this update does not affect the interval already scheduled; it only applies
            // from the interval after that.
            mNewUpdateTick += mNewUpdateGap;
            TheUpdate();
            return true;
        }
        return false;
    }

    /// <summary>
    /// Each update does its work in order: step the move interpolation, advance the animation, run
    /// DoAction when the animation has ended, update or drop effects, then keep the speech bubble
    /// over the character. A move that finishes sets mEnd, so the next action starts in the same
    /// update.
    /// </summary>
    public override void TheUpdate()
    {
     
        int dis_x = 0;
        int dis_y = 0;
        //计算出目前移动动画的位置
        if (mMovingCount > 0)
        {
            // With a step of 12, the first update computes used = 1, the eleventh computes used =
            // 11, and the twelfth reaches 0 and places the character on the target tile.
            --mMovingCount;
            // The count ends at -1, not 0. IsMove, MoveX and Move all treat any value >= 0 as
            // still moving.
            if (mMovingCount <= 0)
            {
                //在动画完毕的时候动画调整位置
                mLogicPositionX = mMovingTargetX;
                mLogicPositionY = mMovingTargetY;
                // When the move ends, the logic tile and the pixel position are set together, 48
                // by 32 pixels per tile, so later interpolation and hit tests start from the exact
                // tile.
                mPixelPositionX = mLogicPositionX * 48;
                mPixelPositionY = mLogicPositionY * 32;
                mMovingCount = -1;
                // Marking the animation as ended lets DoAction pick the next queued action in this
                // same update.
                mPlayer.mEnd = true;
            }
            else
            {
                //StartX 起始位置 x1003
                //StartY 起始位置 y104
                //TargetX 终点位置 x905
                //TargetY 终点位置 y102
                //StartCount 总帧数 10 
                //startCount - movingCount  // 用了几帧
                //处理方式  dis_x = (TargetX - StartX) / StartCount * (StartCount  - mMovingCount)  + StartX
                //处理方式  dis_y = (TargetX - StartY) / StartCount * (StartCount  - mMovingCount)  + StartY
                int startX = mLogicPositionX * 48;
                // Logic tiles are 48 by 32 pixels. The start stays at the old logic tile until the
                // count runs out, so each frame is computed fresh from start to target.
                int startY = mLogicPositionY * 32;
                int tagetX = mMovingTargetX * 48;
                int tagetY = mMovingTargetY * 32;
                int step = mMovingStartCount;
                int used  = mMovingStartCount - mMovingCount;

                // Multiplying before dividing keeps integer precision. For a one-tile move right
                // with step 12 and used 3: 48 * 3 / 12 = 12 pixels. Dividing first would give 48 /
                // 12 * 3, which loses accuracy whenever the distance is not a multiple of step.
                dis_x = (tagetX - startX) * used / step;
                dis_y = (tagetY - startY) * used / step;
                mPixelPositionX = startX + dis_x;
                mPixelPositionY = startY + dis_y;
              
            }
        }
        // next moves the animation one frame forward and sets mEnd when the current action's
        // animation has finished.
        if (mPlayer != null)
            mPlayer.next();
	        
        //将动作设置成一个队列
        if (mPlayer.mEnd)
        {
            //动作执行完毕之后做的操作
            DoAction();
        }

        // The loop runs backwards so that removing finished effects does not skip entries.
        for (int i = mEffects.Count - 1; i >= 0; --i)
        {
            DisplayEffectMC eff = mEffects[i];
            if (!eff.mPlayFlag)
            {
                remove_effect(eff);
            }
            else
            {
                eff.TheUpdate();
            }
        }
        UpdateSpeak();
    }

    /// <summary>
    /// The speech bubble is placed 28 pixels right of and 120 pixels above the character's local
    /// position. Its own z is kept, so only x and y follow the character.
    /// </summary>
    void UpdateSpeak()
    {
        if(SpeakObj != null)
        {
            Vector3 v3 = transform.localPosition;
            v3.x += 28;
            v3.y += 120;
            v3.z = SpeakObj.transform.localPosition.z;
            SpeakObj.transform.localPosition = v3;
        }
    }
    
    public virtual void DoHarf()
    {

    }

    /// <summary>
    /// The id may be replaced before it reaches mPlayer.dress, but only for objects that are not
    /// the main character. The main character always dresses with the id given.
    /// </summary>
    public void Dress(int type, int id)
    {
        // The dress array is created lazily with four slots the first time any dress call arrives.
        if(mPlayer.mDress == null)
        {
            mPlayer.mDress = new int[4];
        }
        if(mIsMain != 1)
        {
            switch(type)
            {
                case DisplayGameObject.dress_cloth:
                    switch(mObjectType)
                    {
                        case (int)E_OBJECT_TYPE.PLAYER:
                            if(DisplayMap.mUsePlayerLast)
                            {
                                // When DisplayMap.mUsePlayerLast is set, another player's clothing
                                // id is replaced by the constant 8 when mGender is 200, or 1008
                                // otherwise. This happens only when the ghost has no EQUIP_WING
                                // item, or when Isshenqi is true for its type.
                                lock (Global.mInterClient.mMap.mGhosts)
                                {
                                    // The ghost entry is read with the indexer, so it must exist
                                    // for this player's mParam.
                                    if (!Global.mInterClient.mMap.mGhosts[mParam.ToString()].mInfoItems.ContainsKey((int)PropertyCode.EQUIP_WING) ||
                                        InterMsg.InterItemDef.Isshenqi(Global.mInterClient.mMap.mGhosts[mParam.ToString()].mInfoItems[(int)PropertyCode.EQUIP_WING].mTypeID))
                                    {
                                        if (mGender == 200)
                                        {
                                            id = 8;
                                        }
                                        else
                                        {
                                            id = 1008;
                                        }
                                    }
                                }
                            }
                            break;
                        case (int)E_OBJECT_TYPE.NPC:
                            // NPC clothing becomes the constant 3005 when mUseNPCLast is set,
                            // unless the name contains the literal here.
                            if(DisplayMap.mUseNPCLast && !mName.Contains("火堆"))
                            {
                                id = 3005;
                            }
                            break;
                    }
                    break;
                case DisplayGameObject.dress_weapon:
                    lock (Global.mInterClient.mMap.mGhosts)
                    {
                        if (DisplayMap.mUsePlayerLast && (mObjectType == (int)E_OBJECT_TYPE.PLAYER))
                        {
                            if (!Global.mInterClient.mMap.mGhosts[mParam.ToString()].mInfoItems.ContainsKey((int)PropertyCode.EQUIP_WING) ||
                                InterMsg.InterItemDef.Isshenqi(Global.mInterClient.mMap.mGhosts[mParam.ToString()].mInfoItems[(int)PropertyCode.EQUIP_WING].mTypeID))
                            {
                                id = 40;
                            }
                        }
                    }
                    break;
                // For other players, mHideWing takes priority and dresses wing 0. Otherwise
                // mUsePlayerLast dresses wing 2. Other object types keep the id given.
                case DisplayGameObject.dress_wing:
                    if((mObjectType == (int)E_OBJECT_TYPE.PLAYER))
                    {
                        if(DisplayMap.mHideWing)
                        {
                            id = 0;
                        }
                        else if(DisplayMap.mUsePlayerLast)
                        {
                            id = 2;
                        }
                    }
                    break;
            }
        }

        // The model is dressed with the id after any replacement. The sprite resets that follow
        // happen whatever the dress type is.
        mPlayer.dress(type, id);
        if (DisplayMap.GameItem != null)
        {
            // Any dress change hides the weapon, wing and mount sprites until the next draw sets
            // them again.
            Weapon_sprite.SetSprite(DisplayMap.GameItem, "default");
            Weapon_sprite.gameObject.SetActive(false);
            Wing_sprite.SetSprite(DisplayMap.GameItem, "default");
            Wing_sprite.gameObject.SetActive(false);
            Mount_sprite.SetSprite(DisplayMap.GameItem, "default");
            Mount_sprite.gameObject.SetActive(false);
        }
        // A mount id of 0 or less marks the mount as not ready. The pose then switches between
        // mounted and on-foot versions of stand and run to match.
        if (type == DisplayGameObject.dress_mount)
        {
            if (id <= 0)
            {
                mMountReady = false;
            }
            else
            {
                mMountReady = true;
            }

            if (CheckCanMount() == false)
            {
                switch (mPlayer.Action)
                {
                    case DisplayGameObject.actionid_mount_stand:
                        mPlayer.Action = DisplayGameObject.actionid_stand;
                        break;
                    case DisplayGameObject.actionid_mount_run:
                        mPlayer.Action = DisplayGameObject.actionid_run;
                        break;
                }
            }
            else
            {
                switch (mPlayer.Action)
                {
                    case DisplayGameObject.actionid_stand:
                        mPlayer.Action = DisplayGameObject.actionid_mount_stand;
                        break;
                    case DisplayGameObject.actionid_run:
                        mPlayer.Action = DisplayGameObject.actionid_mount_run;
                        break;
                }
            }
        }
    }

    public void render_shadow(int scrx, int scry)
    {

    }
    
    public void render_title()
    {
    }
    
    /// <summary>
    /// mAlpha is the map's alpha at the character's tile once the map has initialized, and 0 before
    /// that. Any nonzero value selects the half-alpha variants of the light codes.
    /// </summary>
    public override void render()
    {
        if(DisplayMap.initflag)
        {
            mAlpha = DisplayMap.GetAlphaLogic(mLogicPositionX, mLogicPositionY);
        }
        else
        {
            mAlpha = 0;
        }
        
        // Light code priority is gray, then alpha, then green, then purple, then red. Codes 10 and
        // above, plus 5, are the half-transparent variants used when the map alpha at the tile is
        // nonzero.
        var lightCode = 0;
        if (mGrayColor)
        {
            if (mAlpha !=0)
            {
                lightCode = 16;
            }
            else
            {
                lightCode = 6;
            }
        }
        else if (mAlphaColor)
        {
            if (mAlpha != 0)
            {
                lightCode = 15;
            }
            else
            {
                lightCode = 5;
            }
        }
        else if (mGreenColor)
        {
            if (mAlpha !=0)
            {
                lightCode = 12;
            }
            else
            {
                lightCode = 2;
            }
        }
        else if (mGurpleColor)
        {
            if (mAlpha !=0)
            {
                lightCode = 30;
            }
            else
            {
                lightCode = 20;
            }
        }
        else if (mRedColor)
        {
            if (mAlpha !=0)
            {
                lightCode = 13;
            }
            else
            {
                lightCode = 3;
            }
        }
        else
        {
            if (mAlpha !=0)
            {
                lightCode = 15;
            }
        }
        
        // The setter runs SetLight. Comparing first means colors are only rewritten when the code
        // changes, not every frame.
        if(lightCode != mLight)
        {
            mLight = lightCode;
        }
        
        // The model draws its current frame into the four sprites, using mObjectType. The light
        // code has already been applied above, so the frame is drawn with the current tint.
        mPlayer.draw(this.Clothing_sprite, this.Weapon_sprite, this.Wing_sprite, this.Mount_sprite, mObjectType);

        // Only the local character has a direction arrow. It is placed at a set local position
        // every frame, and its rotation follows mPlayer.Direction over eight frames.
        if (mObjectType == (int)E_OBJECT_TYPE.MYSELF)
        {
            mPlayerDir.localPosition = new Vector3(23, -18, 4);
            if (mPlayerDirection != mPlayer.Direction)
            {
                
                //计算进度
                int oldAngles = mPlayerDirectionOld;
                // Maps direction 0..7 to an angle that falls by 45 degrees per step: 0 gives 360,
                // 2 gives 270, 4 gives 180. The same scale is kept in mPlayerDirectionOld, which
                // starts at 360 to match direction 0.
                int newAngles = 360 - mPlayer.Direction * 45;
                
                //计算左滚动最小值
                int left = 0;
                int right = 0;
                // left and right are both rotation lengths in 0..359. For example, going from old
                // 360 to new 270 gives left = 90 and right = 270.
                if (oldAngles < newAngles)
                {
                    left = 360 + oldAngles - newAngles;
                }
                else
                {
                    left = oldAngles - newAngles;
                }

                //计算右滚动最小值
                if (oldAngles < newAngles)
                {
                    right = (newAngles - oldAngles);
                }
                else
                {
                    right = (360 - oldAngles + newAngles);
                }


                //比较两个方向，那个距离更近，用那个
                if (left > right)
                {
                    mPlayerDirectionDis = right;
                }
                else
                {
                    mPlayerDirectionDis = -left;
                }
                // The target angle is stored right away. If the direction changes again partway
                // through a rotation, the new path is measured from this target rather than from
                // the angle on screen, and the eight steps start over.
                mPlayerDirectionOld = newAngles;

                mPlayerDirection = mPlayer.Direction;
                mPlayerDirectionStep = 8;
            }

            if (mPlayerDirectionStep > 0)
            {
                // Integer division cuts the per-frame step, so -90 / 8 = -11 and eight frames add
                // up to -88. The snap on the last step removes that rounding gap.
                int zhengfudisancha = mPlayerDirectionDis / 8;
                mPlayerDir.localEulerAngles = new Vector3(60, 0, mPlayerDir.localEulerAngles.z + zhengfudisancha);
                mPlayerDirectionStep--;
                if (mPlayerDirectionStep == 0)
                {
                    // The final frame sets the exact target angle so rounding errors never build
                    // up across turns.
                    mPlayerDir.localEulerAngles = new Vector3(60, 0, mPlayerDirectionOld);
                }
            }
        }

        // Finished effects are skipped here but not removed. TheUpdate removes them on its next
        // pass.
        for (int i = mEffects.Count - 1; i >= 0; --i)
        {
            DisplayEffectMC eff = mEffects[i];
            if (!eff.mPlayFlag)
            {
                continue;
            }
            // 层级 层级定位系统
            eff.Draw(this, 0, 0);
        }
		
        // The base render runs after the sprites and effects have been set up for this frame.
        base.render();
    }

    /// <summary>
    /// Every code that render produces (0, 2, 3, 5, 6, 12, 13, 15, 16, 20 and 30) has a case here.
    /// Any other value assigned to mLight changes nothing.
    /// </summary>
    private void SetLight()
    {
        switch (mLight)
        {
            // Each status color here is fully opaque, so SetStatusColor also resets alpha to 1. In
            // the half-alpha cases, SetAlpha must run after it.
            case 0:
                SetStatusColor(Eff.mlight_null);
                SetAlpha(1.0f);
                break;
            case 2:
                SetStatusColor(Eff.mlight_green);
                break;
            case 3:
                SetStatusColor(Eff.mlight_red);
                break;
            // Case 5 only changes alpha and keeps whatever tint was set before.
            case 5:
                SetAlpha(0.5f);
                break;
            case 6:
                SetStatusColor(Eff.mlight_blue);
                break;
            case 12:
                SetStatusColor(Eff.mlight_green);
                SetAlpha(0.5f);
                break;
            case 13:
                SetStatusColor(Eff.mlight_red);
                SetAlpha(0.5f);
                break;
            case 15:
                SetAlpha(0.5f);
                break;
            case 16:
                SetStatusColor(Eff.mlight_blue);
                SetAlpha(0.5f);
                break;
            case 20:
                SetStatusColor(Eff.mlight_gurple);
                break;
            case 30:
                SetStatusColor(Eff.mlight_gurple);
                SetAlpha(0.5f);
                break;
        }
    }


    /// <summary>
    /// Only the alpha channel of each sprite that exists is replaced; its RGB tint is kept. This is
    /// why the half-alpha cases in SetLight call it after SetStatusColor.
    /// </summary>
    private void SetAlpha(float a)
    {
        Color sp_color;
        if (Weapon_sprite != null)
        {
            sp_color = Weapon_sprite.color;
            sp_color.a = a;
            Weapon_sprite.color = sp_color;
        }
        if (Clothing_sprite != null)
        {
            sp_color = Clothing_sprite.color;
            sp_color.a = a;
            Clothing_sprite.color = sp_color;
        }
        if (Wing_sprite != null)
        {
            sp_color = Wing_sprite.color;
            sp_color.a = a;
            Wing_sprite.color = sp_color;
        }
        if (Mount_sprite != null)
        {
            sp_color = Mount_sprite.color;
            sp_color.a = a;
            Mount_sprite.color = sp_color;
        }
    }
    private void SetStatusColor(int lightCode)
    {
        // A dying sprite is always shown untinted, whatever status was asked for.
        if (mPlayer.Action == DisplayGameObject.actionid_die)
        {
            lightCode = Eff.mlight_null;
        }
        switch (lightCode)
        {
            case Eff.mlight_null:
                if (Clothing_sprite != null)
                {
                    Clothing_sprite.color = Color.white;
                }
                if (Weapon_sprite != null)
                {
                    Weapon_sprite.color = Color.white;
                }
                if (Mount_sprite != null)
                {
                    Mount_sprite.color = Color.white;
                }
                if (Wing_sprite != null)
                {
                    Wing_sprite.color = Color.white;
                }
                break;
            case Eff.mlight_green:
                if (Clothing_sprite != null)
                {
                    Clothing_sprite.color = Color.green;
                }
                if (Weapon_sprite != null)
                {
                    Weapon_sprite.color = Color.green;
                }
                if (Mount_sprite != null)
                {
                    Mount_sprite.color = Color.green;
                }
                if (Wing_sprite != null)
                {
                    Wing_sprite.color = Color.green;
                }
                break;
            case Eff.mlight_gurple:
                if (Clothing_sprite != null)
                {
                    Clothing_sprite.color = new Color(1 * 0.75f, 0f, 1f); ;
                }
                if (Weapon_sprite != null)
                {
                    Weapon_sprite.color = new Color(1 * 0.75f, 0f, 1f); ;
                }
                if (Mount_sprite != null)
                {
                    Mount_sprite.color = new Color(1 * 0.75f, 0f, 1f); ;
                }
                if (Wing_sprite != null)
                {
                    Wing_sprite.color = new Color(1 * 0.75f, 0f, 1f); ;
                }
                break;
            case Eff.mlight_blue:
                if (Clothing_sprite != null)
                {
                    Clothing_sprite.color = new Color(0f, 0.415f * 1f, 0.984f * 1f);
                }
                if (Weapon_sprite != null)
                {
                    Weapon_sprite.color = new Color(0f, 0.415f * 1f, 0.984f * 1f); ;
                }
                if (Mount_sprite != null)
                {
                    Mount_sprite.color = new Color(0f, 0.415f * 1f, 0.984f * 1f); ;
                }
                if (Wing_sprite != null)
                {
                    Wing_sprite.color = new Color(0f, 0.415f * 1f, 0.984f * 1f); ;
                }
                break;
            case Eff.mlight_red:
                if (Clothing_sprite != null)
                {
                    Clothing_sprite.color = Color.red;
                }
                if (Weapon_sprite != null)
                {
                    Weapon_sprite.color = Color.red;
                }
                if (Mount_sprite != null)
                {
                    Mount_sprite.color = Color.red;
                }
                if (Wing_sprite != null)
                {
                    Wing_sprite.color = Color.red;
                }
                break;
        }
    }

    /// <summary>
    /// Only the clothing and weapon sprites get the highlight, a gray of 64/255 per channel in the
    /// material's _SpecColor, or black when it is off. Reading Renderer.material gives each
    /// renderer its own material instance, so other characters are not changed.
    /// </summary>
    public void HighLight(bool isHighLight)
    {
        if (isHighLight)
        {
            Clothing_sprite.GetComponent<Renderer>().material.SetColor("_SpecColor", new Color(64f / 255f, 64f / 255f, 64f / 255f));
            Weapon_sprite.GetComponent<Renderer>().material.SetColor("_SpecColor", new Color(64f / 255f, 64f / 255f, 64f / 255f));
        }
        else
        {
            Clothing_sprite.GetComponent<Renderer>().material.SetColor("_SpecColor", new Color(0f, 0f, 0f));
            Weapon_sprite.GetComponent<Renderer>().material.SetColor("_SpecColor", new Color(0f, 0f, 0f));
        }
    }


    public int TitleHPHeight()
    {
        return 0;
    }

    public int TitleMsgHeight()
    {
        return 0;
    }
    
    /// <summary>
    /// The emotion state is only kept in step here. A missing image clears the show flag, and a
    /// hidden emotion drops its image. The parameterless postRender is then called.
    /// </summary>
    public override void postRender(int fix)
    {
        if (mEmotionShow)
        {
            if (mEmotionImg != null)
            {
                
                
            }
            else
            {
                mEmotionShow = false;
            }
        }
        else
        {
            mEmotionImg = null;
        }
        
        postRender();
    }
    
    public override void set_position(int x, int y)
    {
        base.set_position(x, y);
    }


    public  void add_effect(DisplayEffectMC eff)
    {
        // The effect is added once; adding the same effect again does nothing.
        if (mEffects.IndexOf(eff) < 0)
        {
            mEffects.Add(eff);
        }
    }

    /// <summary>
    /// Removing an effect that is not in the list does nothing.
    /// </summary>
    public void remove_effect(DisplayEffectMC eff)
    {
        if (mEffects.Contains(eff))
        {
            mEffects.Remove(eff);
        }
    }

    /// <summary>
    /// This runs when an animation ends, or right away from an entry point while the character is
    /// idle. It reads the current slot, starts the matching animation, movement or effect, sets
    /// mState, then clears the slot and pops the next queued action.
    /// </summary>
    protected virtual void DoAction()
    {
        // Every call restores the normal update gap first, so a SpeedUp gap only lasts for the
        // single walk or run that set it.
        mNewUpdateGap = mPlayerSpeed; //初始化为玩家速度

        mMagicID = 0;
        // While dead, a pending action is thrown away without being played, and the queue moves
        // forward once per animation end.
        if (mState == STATE_DIE)
        {
            if (mNextAction.action != 0)
            {

                mNextAction.action = 0;
                mNextAction.dir = 0;
                this.PopAction();
                return;
                    
            }
        }
        if (mState == STATE_DIE)
        {
            // 死亡动作片段\
            this.PopAction();

            //如果玩家是复活后允许走，发送站立动作
            if (isRelive)
            {
                // isRelive is used up here. The stand pose is set once and the flag cleared, but
                // mState stays STATE_DIE; relive is the method that sets mState back to idle.
                this.Idle();
                isRelive = false;
            }
            return ;
            
        }
        // With nothing queued, the state always ends as idle. Attack and magic go back to a stand
        // pose, or a mounted stand when mounting is allowed.
        if (mNextAction.action == 0)
        {
            if(mState == STATE_ATTACK || mState == STATE_MAGIC)
            {
                if(mDisablePrepare)
                {
                    this.Idle();
                }
                else
                {
                    if(CheckCanMount())
                    {
                        //站立
                        mPlayer.Action = DisplayGameObject.actionid_mount_stand;
                        //坐骑状态不是隐藏状态
                        if (Clothing_sprite.gameObject.activeSelf)
                        {
                            Mount_sprite.gameObject.SetActive(true);
                        }
                        
                    }
                    else
                    {
                        Mount_sprite.gameObject.SetActive(false);
                        //站立
                        mPlayer.Action = DisplayGameObject.actionid_stand;
                    }
                }
                
            }
            else if (mState < STATE_PREPARE) //状态 不是手势 不是攻击 没有按照上面分支转换
            {
                if ( mState == STATE_IDLE)
                {
                    //本身为手势动作 继续等待(当前状态不会有handgest开的状态 只有服务器出来的状态才是了
                    if (mPlayer.Action == DisplayGameObject.actionid_handgest)//actionid_handgest手势
                    {
                        this.Idle();
                    }
                    else
                    {
                        mPlayer.reset();
                        if (mState == STATE_IDLE)
                        {
                             if(CheckCanMount())
                             {
                                 //站立
                                 mPlayer.Action = DisplayGameObject.actionid_mount_stand;
                                 //坐骑状态不是隐藏状态
                                 if (Clothing_sprite.gameObject.activeSelf)
                                 {
                                     Mount_sprite.gameObject.SetActive(true);
                                 }
                                 
                             }
                             else
                             {
                                 //站立
                                 mPlayer.Action = DisplayGameObject.actionid_stand;
                                 Mount_sprite.gameObject.SetActive(false);
                             }
                           
                        }
                    }
                }
            }
            mState = STATE_IDLE;
            return;
        }
        // 是否要执行转向动作
        if (mNextAction.dir >= 0)
        {
            mPlayer.Direction = mNextAction.dir;
            mNextAction.dir = -1;
        }
        int action = mNextAction.action;
        // A turn has no animation. It is consumed at once and DoAction recurses, so a run of
        // queued turns is handled in one call, each adding a stack frame.
        if (action == (int)ActionType.TURN)
        {
            // 转向动作
            mNextAction.action = 0;
            this.PopAction();
            this.DoAction();
            return;
        }
        DisplayEffect eff = new DisplayEffect();
        //新建特效
        switch (action)
        {
            ///////////////////////////////////////////////
            // 走
            case (int)ActionType.WALK:
            case (int)INTER_ACTION.jumpwalk:
                {
                    if (SpeedUp)
                    {
                        // SpeedUp shortens the update gap. With mPlayerSpeed 20 and SpeedUpParam
                        // 5, each interpolation frame runs every 15 ticks instead of 20.
                        mNewUpdateGap = mPlayerSpeed - SpeedUpParam;
                    }
                    // Monsters and traps use the walk pose, or the run pose when mSpecialMonster
                    // is set. Other characters use a mounted run when CheckCanMount allows it,
                    // otherwise the run pose, and both groups take 12 frames per move.
                    if (mObjectType == (int)E_OBJECT_TYPE.MONSTER || mObjectType == (int)E_OBJECT_TYPE.TRAP)
                    {
                        mStep = 12;
                        if (mSpecialMonster)
                        {
                            mPlayer.Action = DisplayGameObject.actionid_run;
                        }
                        else
                        {
                            mPlayer.Action = DisplayGameObject.actionid_walk;
                        }
                       
                    }
                    else//人物
                    {
                        mStep = 12;
                        if (CheckCanMount())
                        {
                            mPlayer.Action = DisplayGameObject.actionid_mount_run;
                            if (Clothing_sprite.gameObject.activeSelf)
                            {
                                Mount_sprite.gameObject.SetActive(true);
                            }
                        }
                        else
                        {
                            mPlayer.Action = DisplayGameObject.actionid_run;
                            Mount_sprite.gameObject.SetActive(false);
                        }
                    }
                    // Move starts the interpolation toward the queued tile. TheUpdate then counts
                    // the frames, and its arrival sets mEnd so the next action can start.
                    Move(mStep, mNextAction.nx, mNextAction.ny);
                    mState = STATE_WALK;
                }
                break;

            ///////////////////////////////////////////////
            // 跑
            case (int)ActionType.RUN:
                {
                    if (SpeedUp)
                    {
                        mNewUpdateGap = mPlayerSpeed - SpeedUpParam;
                    }
                    // A run covers 16 frames and a walk 12, for a one-tile move each. A larger
                    // frame count means a slower glide at the same gap.
                    Move(16, mNextAction.nx, mNextAction.ny);
                    //跑步状态
                    if (mDisableRun)
                    {
                        if (mSpecialMonster)
                        {
                            mPlayer.Action = DisplayGameObject.actionid_run;
                        }
                        else
                        {
                            mPlayer.Action = DisplayGameObject.actionid_walk;
                        }
                    }
                    else
                    {
                        mPlayer.Action = DisplayGameObject.actionid_run;
                    }

                    // Unlike walk, run shows the mount sprite whenever a mount is ready and the
                    // clothing is visible. It does not go through CheckCanMount, and the pose
                    // stays the on-foot run or walk.
                    if (mMountReady && Clothing_sprite.gameObject.activeSelf)
                    {
                        Mount_sprite.gameObject.SetActive(true);
                    }
                        
                    mState = STATE_RUN;
                }
                break;
		
		    ///////////////////////////////////////////////
            // 攻击
            case (int)ActionType.ATTACK:
                {
                    // Attacking while mounted starts a 5.5 second lockout. CheckCanMount returns
                    // false until MountTimer clears mCanMount.
                    if (mMountReady)
                    {
                        StartMountTimer();
                        if (mIsMain == 1)
                        {
                            if (mPlayer.Action == DisplayGameObject.actionid_mount_stand || mPlayer.Action == DisplayGameObject.actionid_mount_run)
                            {
                                _gameMsgReceive.processLaunchedMount(mParam);
                                Mount_sprite.gameObject.SetActive(false);
                                // Unlike the magic branch, attack only sends the dismount
                                // operation when mSetectMount is set.
                                if (mSetectMount)
                                {
                                    int ktype = Global.mInterClient.mMainCharacter.mMounts.mTypeId;
                                    int kindex = Global.mInterClient.mMainCharacter.mMounts.mIndexId;
                                    Global.mInterClient.OperatorMount(2, kindex, ktype);
                                }
                            }
                        }
                    }
                    
                    //new一个特效播放
                    if (mNextAction.eff != null)
                     {
                        mMagicID = mNextAction.eff.skill_type;
                        // Sounds play only for the main character. Each test below matches either
                        // the exact skill id, or an id that SkillRelations maps to that base id.
                        // Because && binds tighter than ||, the relation lookup only runs when the
                        // exact id differs.
                        if (mIsMain == 1)
                        {
                            //世界魔力冲击声音
                            if (mMagicID == 100)
                            {
                                _AttackSound.GetComponent<AudioSource>().volume = 1f;
                                _AttackSound.PlaySound(1201);
                            }
                            //  普通攻击音效特殊化 
                            else if (mMagicID == 102)
                            {
                                if (_mHeroSound != null)
                                {
                                    if (mGender == 200)
                                    {
                                        _mHeroSound.GetComponent<AudioSource>().volume = 1f;
                                        _mHeroSound.PlaySound(1111);
                                    }
                                    if (mGender == 201)
                                    {
                                        _mHeroSound.GetComponent<AudioSource>().volume = 1f;
                                        _mHeroSound.PlaySound(1112);
                                    }
                                }
                                
                            }
                            else if (mMagicID == 104)
                            {
                                _SkillSound.GetComponent<AudioSource>().volume = 1f;
                                _SkillSound.PlaySound(56);
                            }
                            else if (mMagicID == 103)
                            {
                                _SkillSound.GetComponent<AudioSource>().volume = 1f;
                                _SkillSound.PlaySound(1132);
                            }
                            // 进阶技能
                            else if (mMagicID == 106 || SkillParam.SkillRelations.ContainsValue(106) && SkillParam.SkillRelations.ContainsKey(mMagicID) && SkillParam.SkillRelations[mMagicID] == 106)
                            {
                                _SkillSound.GetComponent<AudioSource>().volume = 1f;
                                //法师连击技
                                _SkillSound.PlaySound(2003);
                            }
                            else if (mMagicID == 107 || SkillParam.SkillRelations.ContainsValue(107) && SkillParam.SkillRelations.ContainsKey(mMagicID) && SkillParam.SkillRelations[mMagicID] == 107)
                            {
                                _SkillSound.GetComponent<AudioSource>().volume = 1f;
                                _SkillSound.PlaySound(1132);
                            }
                        }
                        // && binds tighter than ||. The effect is built for every skill other than
                        // 100, and for skill 100 only when running is allowed and a weapon is
                        // dressed.
                        if(mMagicID != 100 || !mDisableRun && mPlayer.isDress(DisplayGameObject.dress_weapon) > 0)
                        {
                            eff = DisplayEffectFactory.BuildEffect(mNextAction.eff);
                        }
                        //新建一个特效对象
                        if (eff != null)
                        {
                            eff.start();
                        }
                    }

                     //不这样处理被弓箭手受到远程攻击的时候会有之前弓箭手静止的画面出现
                    mPlayer.Action = DisplayGameObject.actionid_attack;
                    mState = STATE_ATTACK;
                }
                break;

            /////////////////////////////////////////////////
            //魔法部分
            case (int)ActionType.MAGIC:
                {
                    if (mMountReady)
                    {
                        StartMountTimer();
                        if (mIsMain == 1)
                        {
                            if (mPlayer.Action == DisplayGameObject.actionid_mount_stand || mPlayer.Action == DisplayGameObject.actionid_mount_run)
                            {
                                _gameMsgReceive.processLaunchedMount(mParam);
                                Mount_sprite.gameObject.SetActive(false);
                                int ktype = Global.mInterClient.mMainCharacter.mMounts.mTypeId;
                                int kindex = Global.mInterClient.mMainCharacter.mMounts.mIndexId;
                                Global.mInterClient.OperatorMount(2, kindex, ktype);
                            }
                        }
                    }

                    
                    if (mNextAction.eff != null)
                    {
              
                        mMagicID = mNextAction.eff.skill_type;
                        // The tests are checked in order and the first match picks the sound, so
                        // an id related to several listed bases uses the first one. Any skill that
                        // matches nothing plays the default sound in the final else.
                        if(mIsMain == 1)
                        {
                            //普通攻击音效特殊化
                            if (mMagicID == 401 || SkillParam.SkillRelations.ContainsValue(401) && SkillParam.SkillRelations.ContainsKey(mMagicID) && SkillParam.SkillRelations[mMagicID] == 401)
                            {
                                _SkillSound.GetComponent<AudioSource>().volume = 1f;
                                _SkillSound.PlaySound(10108);
                            }
                            else if (mMagicID == 504 || SkillParam.SkillRelations.ContainsValue(504) && SkillParam.SkillRelations.ContainsKey(mMagicID) && SkillParam.SkillRelations[mMagicID] == 504)
                            {
                                _SkillSound.GetComponent<AudioSource>().volume = 1f;
                                 _SkillSound.PlaySound(10108);
                            }
                            else if (mMagicID == 408 || SkillParam.SkillRelations.ContainsValue(408) && SkillParam.SkillRelations.ContainsKey(mMagicID) && SkillParam.SkillRelations[mMagicID] == 408)
                            {
                                _SkillSound.GetComponent<AudioSource>().volume = 1f;
                                 _SkillSound.PlaySound(10108);
                            }
                            else if (mMagicID == 405 || SkillParam.SkillRelations.ContainsValue(405) && SkillParam.SkillRelations.ContainsKey(mMagicID) && SkillParam.SkillRelations[mMagicID] == 405)
                            {
                                _SkillSound.GetComponent<AudioSource>().volume = 1f;
                                 _SkillSound.PlaySound(10105);
                            }
                            else if (mMagicID == 503 || SkillParam.SkillRelations.ContainsValue(503) && SkillParam.SkillRelations.ContainsKey(mMagicID) && SkillParam.SkillRelations[mMagicID] == 503)
                            {
                                _SkillSound.GetComponent<AudioSource>().volume = 1f;
                                _SkillSound.PlaySound(10214);
                            }
                            else if (mMagicID == 409 || SkillParam.SkillRelations.ContainsValue(409) && SkillParam.SkillRelations.ContainsKey(mMagicID) && SkillParam.SkillRelations[mMagicID] == 409)
                            {
                                _SkillSound.GetComponent<AudioSource>().volume = 1f;
                                _SkillSound.PlaySound(10218);
                            }
                            else if (mMagicID == 514 || SkillParam.SkillRelations.ContainsValue(514) && SkillParam.SkillRelations.ContainsKey(mMagicID) && SkillParam.SkillRelations[mMagicID] == 514)
                            {
                                _SkillSound.GetComponent<AudioSource>().volume = 1f;
                                _SkillSound.PlaySound(10214);
                            }
                            else if (mMagicID == 410 || SkillParam.SkillRelations.ContainsValue(410) && SkillParam.SkillRelations.ContainsKey(mMagicID) && SkillParam.SkillRelations[mMagicID] == 410)
                            {
                                _SkillSound.GetComponent<AudioSource>().volume = 1f;
                                _SkillSound.PlaySound(10110);
                            }
                            else if (mMagicID == 508 || SkillParam.SkillRelations.ContainsValue(508) && SkillParam.SkillRelations.ContainsKey(mMagicID) && SkillParam.SkillRelations[mMagicID] == 508)
                            {
                                _SkillSound.GetComponent<AudioSource>().volume = 1f;
                                _SkillSound.PlaySound(10209);
                            }
                            else if (mMagicID == 509 || SkillParam.SkillRelations.ContainsValue(509) && SkillParam.SkillRelations.ContainsKey(mMagicID) && SkillParam.SkillRelations[mMagicID] == 509)
                            {
                                _SkillSound.GetComponent<AudioSource>().volume = 1f;
                                _SkillSound.PlaySound(10208);
                            }
                            else if (mMagicID == 506 || SkillParam.SkillRelations.ContainsValue(506) && SkillParam.SkillRelations.ContainsKey(mMagicID) && SkillParam.SkillRelations[mMagicID] == 506)
                            {
                                _SkillSound.GetComponent<AudioSource>().volume = 1f;
                                _SkillSound.PlaySound(10206);
                            }
                            else if (mMagicID == 507 || SkillParam.SkillRelations.ContainsValue(507) && SkillParam.SkillRelations.ContainsKey(mMagicID) && SkillParam.SkillRelations[mMagicID] == 507)
                            {
                                _SkillSound.GetComponent<AudioSource>().volume = 1f;
                                _SkillSound.PlaySound(10206);
                            }
                            else if (mMagicID == 406 || SkillParam.SkillRelations.ContainsValue(406) && SkillParam.SkillRelations.ContainsKey(mMagicID) && SkillParam.SkillRelations[mMagicID] == 406)
                            {
                                _SkillSound.GetComponent<AudioSource>().volume = 1f;
                                _SkillSound.PlaySound(10106);
                            }
                            else if (mMagicID == 411 || SkillParam.SkillRelations.ContainsValue(411) && SkillParam.SkillRelations.ContainsKey(mMagicID) && SkillParam.SkillRelations[mMagicID] == 411)
                            {
                                _SkillSound.GetComponent<AudioSource>().volume = 1f;
                                _SkillSound.PlaySound(10111);
                            }
                            else if (mMagicID == 512 || SkillParam.SkillRelations.ContainsValue(512) && SkillParam.SkillRelations.ContainsKey(mMagicID) && SkillParam.SkillRelations[mMagicID] == 512)
                            {
                                _SkillSound.GetComponent<AudioSource>().volume = 1f;
                                _SkillSound.PlaySound(10212);
                            }
                            else if (mMagicID == 412 || SkillParam.SkillRelations.ContainsValue(412) && SkillParam.SkillRelations.ContainsKey(mMagicID) && SkillParam.SkillRelations[mMagicID] == 412)
                            {
                                _SkillSound.GetComponent<AudioSource>().volume = 1f;
                                _SkillSound.PlaySound(10112);
                                // After this sound, mMagicID is reset to 0. So the negative-id
                                // check below, and anything that later reads mMagicID, sees 0 for
                                // this skill.
                                mMagicID = 0;
                            }
                            else if (mMagicID == 900)
                            {
                                _SkillSound.GetComponent<AudioSource>().volume = 1f;
                                _SkillSound.PlaySound(10111);
                            }
                            else if (mMagicID == 902)
                            {
                                _SkillSound.GetComponent<AudioSource>().volume = 1f;
                                _SkillSound.PlaySound(10111);
                            }
                            else if (mMagicID == 901)
                            {
                                _SkillSound.GetComponent<AudioSource>().volume = 1f;
                                _SkillSound.PlaySound(2003);
                            }
                            else if (mMagicID == 501 || SkillParam.SkillRelations.ContainsValue(501) && SkillParam.SkillRelations.ContainsKey(mMagicID) && SkillParam.SkillRelations[mMagicID] == 501)
                            {
                                _SkillSound.GetComponent<AudioSource>().volume = 1f;
                                _SkillSound.PlaySound(10212);
                            }
                            else if (mMagicID == 414 || SkillParam.SkillRelations.ContainsValue(414) && SkillParam.SkillRelations.ContainsKey(mMagicID) && SkillParam.SkillRelations[mMagicID] == 414)
                            {
                                _SkillSound.GetComponent<AudioSource>().volume = 1f;
                                _SkillSound.PlaySound(10114);
                            }
                            else
                            {
                                _SkillSound.GetComponent<AudioSource>().volume = 1f;
                                _SkillSound.PlaySound(2000);
                            }
                        }

                        // A negative skill id marks a skill that should show no cast pose. The
                        // sign is flipped back on the shared Eff before the effect is built.
                        // isHaveAction then makes the sprite hold a mounted stand instead of a
                        // magic pose.
                        if (mMagicID < 0)
                        {
                            mNextAction.eff.skill_type *= -1;
                            isHaveAction = false;
                        }
                        else
                        {
                            isHaveAction = true;
                        }
                        
                        // The effect is built from the shared Eff after any sign correction above,
                        // so BuildEffect always sees a non-negative skill type for negative-marked
                        // skills.
                        eff = DisplayEffectFactory.BuildEffect(mNextAction.eff);
                        if (eff != null)
                        {
                            eff.start();
                        }
                    }

                    // mDisableMagic wins over isHaveAction. A character with magic disabled plays
                    // the attack pose even for a skill marked with a negative id.
                    if(mDisableMagic)
                    {
                        mPlayer.Action = DisplayGameObject.actionid_attack;
                    }
                    else if(isHaveAction == false)
                    {
                        mPlayer.Action = DisplayGameObject.actionid_mount_stand;
                    }
                    else
                    {
                        mPlayer.Action = DisplayGameObject.actionid_magic;
                    }
                    mState = STATE_MAGIC;
                }
                break;

            ///////////////////////////////////////////////
            // 死亡
            case (int)ActionType.DIE:
                {
                    //动作状态死亡
                    mPlayer.Action = DisplayGameObject.actionid_die;
                    // STATE_DIE is set before any effects are created. From now on DoAction throws
                    // away queued actions until relive sets the state back to idle.
                    mState = STATE_DIE;
                    
                    // 怪，新建死亡特效
                    if (mObjectType == (int)E_OBJECT_TYPE.MONSTER)
                    {
                        ShadowTK2D.SetActive(false);
                        // The death effect is parented to the message receiver, not to the
                        // character. Its position is the character's local position plus the
                        // clothing sprite's offset, with z set to -9.
                        GameObject dieEffect = UnityEngine.Object.Instantiate(_gameMsgReceive.Res_DieEffect);
                        dieEffect.transform.parent = _gameMsgReceive.transform;
                        dieEffect.transform.localPosition = this.transform.localPosition + Clothing_sprite.transform.localPosition;
                        dieEffect.transform.localPosition = new Vector3(dieEffect.transform.localPosition.x, dieEffect.transform.localPosition.y, -9);
                        // This object id gets a larger death effect than the default scale of 80.
                        if (mParam == 3550)
                        {
                            dieEffect.transform.localScale = new Vector3(96f, 96f, 96f);
                        }
                        else
                        {
                            dieEffect.transform.localScale = new Vector3(80f, 80f, 80f);
                        }
                        // The death effect keeps a link back to this character through mTarget.
                        dieEffect.GetComponent<DisplayDieEffect>().mTarget = this;
                    }
                    else if (mObjectType == (int)E_OBJECT_TYPE.PLAYER || mObjectType == (int)E_OBJECT_TYPE.MYSELF)
                    {
                        Weapon_sprite.gameObject.SetActive(false);
                        Wing_sprite.gameObject.SetActive(false);
                        Mount_sprite.gameObject.SetActive(false);
                    }
                }
                break;

            ///////////////////////////////////////////////
            // 其他
            //重置
            default:
                {
                    // Unknown actions only reset the pose if the character is not already idle, so
                    // an idle animation is not restarted.
                    if (mState != STATE_IDLE)
                    {
                        if(CheckCanMount())
                        {
                            mPlayer.Action = DisplayGameObject.actionid_mount_stand;
                            if (Clothing_sprite.gameObject.activeSelf)
                            {
                                Mount_sprite.gameObject.SetActive(true);
                            }
                        }
                        else
                        {
                            mPlayer.Action = DisplayGameObject.actionid_stand;
                            Mount_sprite.gameObject.SetActive(false);
                        }
                        
                        mState = STATE_IDLE;
                    }
                }
                break;
        }
        // Clearing and then popping loads the next queued action. It runs when the current
        // animation ends, or right away from a caller when the state is idle.
        mNextAction.action = 0;
        this.PopAction();
    }

    /// <summary>
    /// The state and pose are reset but the queue is not, so actions that arrived while dead play
    /// on the following DoAction calls.
    /// </summary>
    public void relive()
    {
        mState = STATE_IDLE;//复活解除死亡状态
        this.Idle();
    }

    /// <summary>
    /// Idle changes only the pose and the mount sprite. The caller is responsible for mState.
    /// </summary>
    private void Idle()
    {
        if(CheckCanMount())
        {
            mPlayer.Action = DisplayGameObject.actionid_mount_stand;
            if (Clothing_sprite.gameObject.activeSelf)
            {
                Mount_sprite.gameObject.SetActive(true);
            }
        }
        else
        {
            mPlayer.Action = DisplayGameObject.actionid_stand;
            Mount_sprite.gameObject.SetActive(false);
        }
    }
    
    //被打到的时候用来判断方向
    public void force_idle(int dir,int nx,int ny)
    {
        
        //状态是站立或者死亡状态
        if (mState == STATE_IDLE || mState == STATE_DIE)
        {
            //执行动作
            DoAction();
        }
    }
    
    //前端角色方向转向，表现
    public void trun(int dir)
    {
        // A turn is queued like any other action. When idle, DoAction applies the direction, uses
        // up the turn, pops and recurses. With nothing else queued, the recursion ends in the
        // empty-slot branch and the character stays idle.
        Action action = this.NextAction(); //设置Action是否是未完成动作 是则打开,否则新建一个
        action.action = (int)ActionType.TURN;
        action.dir = dir;
        
        //用来处理当前状态是站立的状态
        if (mState == STATE_IDLE)
        {
            this.DoAction();
        }
    }
    
    //走
    public virtual void walk(int dir, int nx, int ny)
    {
        // When not idle, the walk waits in the slot or in the queue until the current animation
        // ends and TheUpdate calls DoAction.
        Action action = this.NextAction();
        action.action = (int)ActionType.WALK;
        action.dir = dir;
        action.nx = nx;
        action.ny = ny;
        //如果玩家状态是站立
        if (mState == STATE_IDLE)
        {
            this.DoAction();
        }
    }
    
    //跑
    public virtual void run(int dir, int nx, int ny)
    {
        // This works like walk, but DoAction gives a run 16 interpolation frames instead of 12.
        Action action = this.NextAction();
        action.action = (int)ActionType.RUN;
        action.dir = dir;
        action.nx = nx;
        action.ny = ny;
        //如果玩家状态是站立
        if (mState == STATE_IDLE)
        {
            this.DoAction();
        }
    }
    
    //没用上 遗留的
    public void injury()
    {
        //如果状态是站力 则再次执行动作
        if (mState == STATE_IDLE)
        {
            this.DoAction();
        }
    }
    
    //普通攻击
    public void attack(Eff eff_param)
    {
        // The Eff is held by reference on the queued Action. The magic branch can change its
        // skill_type in place, so callers see that change on the object they passed.
        Action action = this.NextAction();
        action.action = (int)ActionType.ATTACK;
        action.eff = eff_param;
        //执行动作
        if (mState == STATE_IDLE)
        {
            this.DoAction();
        }
    }

    //魔法攻击
    public void magic(Eff eff_param)
    {
        // This works like attack. The Eff is played with the magic pose, or with the attack or
        // mounted stand pose as the DoAction flags decide.
        Action action = this.NextAction();
        action.action = (int)ActionType.MAGIC;
        action.eff = eff_param;
        if (mState == STATE_IDLE)
        {
            this.DoAction();
        }
    }
    //死亡
    public void die()
    {
        // A death is queued behind any pending actions. Once DoAction plays it, later queued
        // actions are dropped rather than played.
        Action action = this.NextAction();
        action.action = (int)ActionType.DIE;
        //状态为站力 则执行动作
        if (mState == STATE_IDLE)
        {
            this.DoAction();
        }
    }
    
    /// <summary>
    /// Nothing is queued here. This only lets an idle character handle whatever is already in the
    /// slot.
    /// </summary>
    public void dead()
    {
        if (mState == STATE_IDLE)
        {
            this.DoAction();
        }
    }
    
    //设置下一动作
    public Action NextAction()
    {
        // There is one current slot plus a FIFO queue. The returned Action is filled in by the
        // caller through the reference. If the slot is busy, a fresh Action is appended to the end
        // of the queue.
        if (mNextAction.action != 0)
        {
            Action np = new Action();
            mNextActionQueue.Add(np);
            return np;
        }
        return mNextAction;
    }

    //把第一个动作移除
    public void PopAction()
    {
        // The queue only moves forward once the current action has been cleared to 0. Callers must
        // reset mNextAction.action before calling this.
        if(mNextAction.action == 0)
        {
            if (mNextActionQueue.Count != 0)
            {
                mNextAction = mNextActionQueue[0];
                mNextActionQueue.RemoveAt(0);
            }
        }
    }

    /// <summary>
    /// Any count of 0 or more counts as moving, matching the test in Move and the MoveX family.
    /// </summary>
    public bool IsMove()
    {
        if (mMovingCount < 0)
        {
            return false;
        }
        return true;
    }


    /// <summary>
    /// The step count sets how many updates the glide takes, 12 for walk and 16 for run, and each
    /// update lasts mNewUpdateGap ticks.
    /// </summary>
    private  void Move(int step, int x, int y)
    {
        //如果已经开始移动 则直接更改 角色位置
        if (mMovingCount >= 0)
        {
            // If a move is already in progress, the old target is applied first. That way the new
            // interpolation starts from where the previous move was heading, not from its stale
            // start tile.
            set_position(mMovingTargetX, mMovingTargetY);
        }
        // Both counters get the same value. TheUpdate needs the total, mMovingStartCount, to work
        // out how many frames have been used.
        mMovingCount = mMovingStartCount = step;
        mMovingTargetX = x;
        mMovingTargetY = y;
    }

    /// <summary>
    /// Only the target changes. An interpolation in progress keeps its frame count and from the
    /// next update glides from the old logic tile toward the new target.
    /// </summary>
    public void MoveTarget(int x, int y)
    {
        mMovingTargetX = x;
        mMovingTargetY = y;
    }

    public override int MoveX()
    {
        // While moving, the destination tile is reported, so path and next-step logic plan from
        // where the character will stand.
        if (mMovingCount >= 0)
        {
            return mMovingTargetX;
        }
        return mLogicPositionX;
    }

    public override int MoveY()
    {
        if (mMovingCount >= 0)
        {
            return mMovingTargetY;
        }
        return mLogicPositionY;
    }

    /// <summary>
    /// This returns the same tile as MoveX.
    /// </summary>
    public override int MoveX2()
    {
        if (mMovingCount >= 0)
        {
            return mMovingTargetX;
        }
        return mLogicPositionX;
    }

    public override int MoveY2()
    {
        if (mMovingCount >= 0)
        {
            return mMovingTargetY;
        }
        return mLogicPositionY;
    }
    
    /// <summary>
    /// The checks run in order: death first, then running through monsters or players, then traps,
    /// then the walk-through flag. Anything else blocks.
    /// </summary>
    public override bool Block(bool renmonster, bool runplayer)
    {
	    // 死亡中的玩家显示正在死亡的特效，所以可以走过去
        if (mState == STATE_DIE)
        {
            return false;
        }
        // Dead characters, traps and walk-through objects never block. Running players can pass
        // through monsters and other players.
        if (runplayer && mObjectType == (int)E_OBJECT_TYPE.MONSTER)
        {
            return false;
        }
        if (runplayer && mObjectType == (int)E_OBJECT_TYPE.PLAYER)
        {
            return false;
        }
        else if (mObjectType == (int)E_OBJECT_TYPE.TRAP)
        {
            return false;
        }
        else if (mWalkThrow)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// This list is capped at five in Add_Injury by dropping the oldest entry. It only gets an
    /// entry when a crit is shown on a character that is not the main one.
    /// </summary>
    private List<int> mCritRateTickArray = new List<int>();

    
    /// <summary>
    /// The path starts from MoveX and MoveY, so a moving character plans from its destination. For
    /// step 2 where the first tile has a block value of 50 and mWalkThrow is off, the same tile is
    /// tried again from the same place, and the start tile is returned.
    /// </summary>
    public Vector2 NextPosition(int dir, int step, bool checkobj)
    {
        int outx = MoveX();
        int outy = MoveY();
        int currx = outx;
        int curry = outy;
        for (int i = 0; i < step; i++)
        {
            //计算下一个坐标是否可走，如果不可走，则依旧保留现有位置信息
            outx = ToolsDirHelper.NextX(currx, dir);
            outy = ToolsDirHelper.NextY(curry, dir);
           
            int block = DisplayMap.GetBlockLogic(outx, outy, checkobj);
            // A block value above 100 always stops the step. Values 1..100 stop it unless
            // mWalkThrow is set. A blocked step keeps the current tile, and later steps try again
            // from that tile in the same direction.
            if (block > 100 || (block > 0 && !mWalkThrow))
            {
                outx = currx;
                outy = curry;
            }
            currx = outx;
            curry = outy;
        }
        return new Vector2(outx, outy);
    }

    public  int GetLastInt(int num)
    {
        string str = num.ToString();
        // Takes the last decimal digit. For example, 130004 gives 4. For a negative number the
        // minus sign is dropped, because only the final character is parsed.
        str = str.Substring(str.Length - 1);
        int NumberInt;
        // The last character of an integer's text is always a digit, so this parse succeeds and
        // the result is always 0 to 9.
        int.TryParse(str, out NumberInt);
        return NumberInt;
    }

    /// <summary>
    /// This is not a pure check. It can send mount operations to the server, hide the weapon and
    /// notify processLaunchedMount, and it is called on every return to stand.
    /// </summary>
    private  bool CheckCanMount()
    {
        // The auto-fight check comes first, so the main character gets false without going through
        // the dismount logic below.
        if (mIsMain == 1)
        {
            // The main character never mounts while auto-fight is running or preparing.
            if (DisplayMap.mAutoFightState == AutoFight.STATE_RUN || DisplayMap.mAutoFightState == AutoFight.STATE_PREPARE)
            {
                return false;
            }
        }
        // a holds the sprite id of "default" in the weapon's collection. The weapon is reset and
        // hidden only when it shows something other than that sprite.
        int a = -1;
        if (mMountClose == false && mMountReady && Global.mInterClient.mMap.mNotmount == 0 && mCanMount)
        {
            // Another character is only reported as mounted when mSetectMount is set. Otherwise it
            // drops to the mounted-pose check below and returns false.
            if (mIsMain == 0)
            {
                if (mSetectMount)
                {
                    if (mPlayer.Action != DisplayGameObject.actionid_mount_stand&&
                        mPlayer.Action != DisplayGameObject.actionid_mount_run)
                    {
                        _gameMsgReceive.processLaunchedMount(mParam);
                    }
                    if (Weapon_sprite != null)
                    {
                        a = Weapon_sprite.GetSpriteIdByName("default");
                        if (DisplayMap.GameItem != null && Weapon_sprite.spriteId != a)
                        {
                            Weapon_sprite.SetSprite(DisplayMap.GameItem, "default");
                            Weapon_sprite.gameObject.SetActive(false);
                        }
                    }
                    return true;
                }
            }
            else if(mIsMain == 1)
            {
                if (mPlayer.Action != DisplayGameObject.actionid_mount_stand
                    && mPlayer.Action != DisplayGameObject.actionid_mount_run)
                {
                    _gameMsgReceive.processLaunchedMount(mParam);
                }
                // The main character sends mount operation 1 when mSetectMount is not yet set, and
                // still returns true.
                if (!mSetectMount)
                {
                    int c_type = Global.mInterClient.mMainCharacter.mMounts.mTypeId;
                    int c_index = Global.mInterClient.mMainCharacter.mMounts.mIndexId;
                    Global.mInterClient.OperatorMount(1, c_index, c_type);
                }
                if (Weapon_sprite != null)
                {
                    a = Weapon_sprite.GetSpriteIdByName("default");
                    if (DisplayMap.GameItem != null && Weapon_sprite.spriteId != a)
                    {
                        Weapon_sprite.Collection = DisplayMap.GameItem;
                        Weapon_sprite.SetSprite("default");
                        Weapon_sprite.gameObject.SetActive(false);
                    }
                }
                return true;
            }
        }
        // Falling through while still in a mounted pose means mounting has become disallowed, so a
        // dismount is announced. The main character also sends operation 2.
        if (mPlayer.Action == DisplayGameObject.actionid_mount_stand || mPlayer.Action == DisplayGameObject.actionid_mount_run)
        {
            _gameMsgReceive.processLaunchedMount(mParam);
            if (mIsMain == 1 && mSetectMount)
            {
                int c_type = Global.mInterClient.mMainCharacter.mMounts.mTypeId;
                int c_index = Global.mInterClient.mMainCharacter.mMounts.mIndexId;
                Global.mInterClient.OperatorMount(2, c_index, c_type);
            }
        }
        return false;
    }

    /// <summary>
    /// 检测镶嵌宝石的等级
    /// </summary>
    /// <returns></returns>
    public  int CheckGemInEquip(InterMsg.InterItem it, out bool isStarLevel)
    {
        // The result is always 0, 5, 6 or 7. For stones 130004, 130005, 130006 and 130004, all
        // last digits are at least 4, giving level 5, but not all are at least 5, so the level
        // stays 5.
        int stone1 = it.mStone1;
        int stone2 = it.mStone2;
        int stone3 = it.mStone3;
        int stone4 = it.mStone4;
        int level = 0;
        isStarLevel = false;
        // Levels 5, 6 and 7 need all four stones at 130000 or above, with every last digit at
        // least 4, 5 and 6 respectively. isStarLevel becomes true from level 5 up.
        if (stone1 >= 130000 && stone2 >= 130000 && stone3 >= 130000 && stone4 >= 130000)
        {
            if (GetLastInt(stone1) >= 4 && GetLastInt(stone2) >= 4 && GetLastInt(stone3) >= 4 && GetLastInt(stone4) >= 4)
            {
                level = 5;
                isStarLevel = true;
                if (GetLastInt(stone1) >= 5 && GetLastInt(stone2) >= 5 && GetLastInt(stone3) >= 5 && GetLastInt(stone4) >= 5)
                {
                    level = 6;
                    if (GetLastInt(stone1) >= 6 && GetLastInt(stone2) >= 6 && GetLastInt(stone3) >= 6 && GetLastInt(stone4) >= 6)
                    {
                        level = 7;
                    }
                }
            }
        }
        // isStarLevel is true exactly when level is 5 or more.
        return level;
    }
    //检测显示奖章
    public void CheckMedalLevel(uint id)
    {
        // Each call starts its own coroutine, and earlier ones are not stopped, so several lookups
        // can be pending for the same character.
        StartCoroutine(WaitCheckMedalLevel(id));
    }

    /// <summary>
    /// The lookup waits 0.2 seconds and then runs SetMedalLevel with the id given.
    /// </summary>
    IEnumerator WaitCheckMedalLevel(uint id)
    {
        // The lookup is delayed by 0.2 seconds.
        yield return new WaitForSeconds(0.2f);
        SetMedalLevel(id);
    }

    private void SetMedalLevel(uint id)
    {
        // The current target reads its medal from the item in position -16. Others use mInsignia
        // from the ghost table. If nothing is found, the icon is closed.
        if (DisplayMap.mTarget != null && DisplayMap.mTarget.mParam == id)
        {
            lock (Global.mInterClient.mMainCharacter.mItems)
            {
                foreach (InterMsg.InterItem it in Global.mInterClient.mMainCharacter.mItems.Values)
                {
                    if (it.mPosition == -16)
                    {
                        lock (Global.mInterClient.mItemDesp2)
                        {
                            // The medal icon id is found through the item description table for
                            // the item's type id, and it is read under that table's lock.
                            ShowMedalIcon(Global.mInterClient.mItemDesp2[it.mTypeID].mIconID);
                        }
                        return;
                    }
                }
            }
        }
        else
        {
            if (Global.mInterClient.mMap != null && Global.mInterClient.mMap.mGhosts != null)
            {
                lock (Global.mInterClient.mMap.mGhosts)
                {
                    if (Global.mInterClient.mMap.mGhosts.ContainsKey(id.ToString()))
                    {
                        InterMsg.InterGhost ghost = Global.mInterClient.mMap.mGhosts[id.ToString()];
                        if (ghost != null)
                        {
                            if (ghost.mInsignia != 0)
                            {
                                ShowMedalIcon(ghost.mInsignia);
                                return;
                            }
                        }
                    }
                }
            }
        }
        // This is reached when the target has no item at position -16, when the ghost is missing,
        // or when its insignia is 0. In each of these cases the icon is hidden.
        CloseMedalIcon();
    }

    public void ShowMedalIcon(int MedalType)
    {
        // Only medal ids from 1 to 82000 are shown. Other values leave the current icon as it is.
        if (MedalType > 82000 || MedalType <= 0)
        {
            return;
        }
        // The sprite name is the medal id as text, so the sprite collection must have an entry
        // with that exact name.
        MedalSprite.SetSprite(MedalType.ToString());
        MedalSprite.gameObject.SetActive(true);
        headgearPos();
    }

    public void CloseMedalIcon()
    {
        MedalSprite.gameObject.SetActive(false);
    }

    //检测显示升华
    public void CheckSetStarLevel()
    {
        // The star lookup waits 0.2 seconds, like the medal lookup, and each call starts another
        // coroutine.
        StartCoroutine(WaitSetStarLevel());
    }

    IEnumerator WaitSetStarLevel()
    {
        yield return new WaitForSeconds(0.2f);
        CheckStarLevel();
    }

    public void CheckStarLevel()
    {
        // The main character reads mMainCharacter. Others need an entry keyed by the string form
        // of mParam, or nothing changes.
        if (mIsMain == 1 && Global.mInterClient.mMainCharacter == null)
        {
            return;
        }
        InterMsg.InterGhost main;
        // The main character's entry is also read under the lock on the ghost table, so both kinds
        // of lookup are locked the same way.
        lock (Global.mInterClient.mMap.mGhosts)
        {
            if (mIsMain != 1 && !Global.mInterClient.mMap.mGhosts.ContainsKey(mParam.ToString()))
            {
                return;
            }
            if (mIsMain == 1)
            {
                main = Global.mInterClient.mMainCharacter;
            }
            else
            {
                main = Global.mInterClient.mMap.mGhosts[mParam.ToString()];
            }
        }
        // Values 5 to 10 pick a named sprite. Above 10, the object is still shown with its
        // previous sprite.
        if (main.mGemStone >= 5)
        {
            Show_setStar(main.mGemStone);
        }
        else
        {
            Close_setStar();
        }

    }
    /// <summary>
    /// CheckStarLevel only calls this with 5 or more. isSetStar is set only for 5 to 10; a direct
    /// call with any other level shows the object and leaves isSetStar as it was.
    /// </summary>
    public void Show_setStar(int Level)
    {
        switch (Level)
        {
           
            case 5:
                setStar.SetSprite("wumang");
                isSetStar = true;
                break;
            case 6:
                setStar.SetSprite("liuhe");
                isSetStar = true;
                break;
            case 7:
                setStar.SetSprite("qiyao");
                isSetStar = true;
                break;
            case 8:
                setStar.SetSprite("bamianweifeng");
                isSetStar = true;
                break;
            case 9:
                setStar.SetSprite("jiutianlanyue");
                isSetStar = true;
                break;
            case 10:
                setStar.SetSprite("shifangjumie");
                isSetStar = true;
                break;
        }
        
        // The object is turned on whether or not a case matched, so an unmatched level shows the
        // previous or default sprite.
        setStar.gameObject.SetActive(true);
        headgearPos();
    }

    public void Close_setStar()
    {
        // Resetting to "default" before hiding means the next Show_setStar starts from a known
        // sprite if its level has no case.
        setStar.SetSprite("default");
        setStar.gameObject.SetActive(false);
        isSetStar = false;
        headgearPos();
    }

    public void Show_YuanShenLevel(int Level)
    {
        // The level's decimal text is used as the sprite name. For example, level 12 looks up a
        // sprite named "12".
        string YuanShenName = Level.ToString();

	// 新建元神
        {
            YuanshenLevel.name = "YuanShenLevel";
            // 称号名称对象挂载
            headgearText["YuanShenLevel"] = YuanshenLevel;
            // The object is reparented and set to scale 100 only when it is not already under this
            // character, so repeated calls leave its transform alone.
            if (YuanshenLevel.transform.parent != MyTransform)
            {
                YuanshenLevel.transform.parent = MyTransform;
                YuanshenLevel.transform.localScale = new Vector3(100f, 100f, 100f);
            }
            YuanshenLevel.SetActive(true);
        }
        // The sprite component is looked up once and cached.
        if (YuanshenLevelLabel == null)
        {
            YuanshenLevelLabel = YuanshenLevel.GetComponent<tk2dSprite>();
        }
        // An unknown level name leaves the previous sprite in place.
        if (YuanshenLevelLabel.Collection.IsValidSpriteName(YuanShenName))
        {
			// 元神名替换
            YuanshenLevelLabel.SetSprite(YuanShenName);
        }
        // 挂件位置调整
        headgearPos();
    }

    public void Show_gangsName(string str, int color)
    {
        // The guild label object is created once and then reused. Every call after the first only
        // replaces the text.
        if (gangsName == null)
        {
            // 新建公会对象
            gangsName = UnityEngine.Object.Instantiate(headgeaPrefab);
            gangsName.name = "gangsName";
            // 名称控制对象挂载
            headgearText["gangsName"] = gangsName;
            // The label hangs under this character at half scale, and TitleSorter then places it
            // through headgearPos.
            gangsName.transform.parent = this.MyTransform;
            gangsName.transform.localScale = new Vector3(0.5f, 0.5f, 1f);
        }

        if (gangsNameLabel == null)
        {
            // 公会名替换
            gangsNameLabel = gangsName.GetComponent<UILabel>();
            gangsNameLabel.fontSize = 34;
            gangsNameLabel.effectStyle = UILabel.Effect.Outline;
            gangsNameLabel.effectDistance = new Vector2(2f, 2f);
            // The color is packed as 0xRRGGBB. For 0xFF9922: 255, 153, 34, which becomes about (1,
            // 0.6, 0.133). It is only applied when the label is first looked up, so later calls do
            // not change the color.
            float r = (color >> 16) & 0xff;
            float g = (color >> 8) & 0xff;
            float b = color & 0xff;
            gangsNameLabel.color = new Color(r / 0xff, g / 0xff, b / 0xff);
        }
        // The text is always replaced, including with an empty string, which keeps the object but
        // shows nothing.
        gangsNameLabel.text = str;

        // 挂件位置调整
        headgearPos();
     }
    public void Close_gangsName()
    {
        // headgearPos runs only when there was an object to remove, so closing an absent guild
        // name does nothing at all.
        if (gangsName != null)
        {
            UnityEngine.Object.Destroy(gangsName);
            if (headgearText.ContainsKey("gangsName"))
            {
                headgearText.Remove("gangsName");
            }

            // 挂件位置调整
            headgearPos();
        }
    }

    public void ShowFirstCombatEffect()
    {
        // This object comes from TitlePrefab like the title, but it is kept under its own key, so
        // both can be shown together.
        if (firstCombatEffect == null)
        {
            // 新建公会对象
            firstCombatEffect = UnityEngine.Object.Instantiate(TitlePrefab);
            firstCombatEffect.name = "FirstCombatEffect";
            // 名称控制对象挂载
            headgearText["firstCombatEffect"] = firstCombatEffect;
            firstCombatEffect.transform.parent = this.MyTransform;
        }
        // The scale is reset to 18 on every call, before the sprite is set.
        firstCombatEffect.transform.localScale = new Vector3(18f, 18f, 1f);
        firstCombatEffect.GetComponent<tk2dSprite>().SetSprite("tianxiadiyi");
        // 挂件位置调整
        headgearPos();
    }
    public void CloseFirstCombatEffect()
    {
        if (firstCombatEffect != null)
        {
            UnityEngine.Object.Destroy(firstCombatEffect);
            if (headgearText.ContainsKey("firstCombatEffect"))
            {
                headgearText.Remove("firstCombatEffect");
            }

            // 挂件位置调整
            headgearPos();
        }
    }

    public void Show_title(string str)
    {
        // The title object is created once. Later calls change only its scale and sprite.
        if (titleName == null)
        {
            // 新建称号
            titleName = UnityEngine.Object.Instantiate(TitlePrefab);
            titleName.name = "title";
            // 称号名称对象挂载
            headgearText["title"] = titleName;
            titleName.transform.parent = this.MyTransform;
        }
        // Every call first sets scale 18. A string that matches no case keeps the previous sprite
        // at this scale, and "2" then shrinks it to 14.
        titleName.transform.localScale = new Vector3(18f, 18f, 1f);
        switch (str)
        {
            case "0":
                {
                    titleName.GetComponent<tk2dSprite>().SetSprite("huangchengchengzhu");
                    break;
                }
            case "1":
                {
                    titleName.GetComponent<tk2dSprite>().SetSprite("wulinmengzhu");
                    break;
                }
            case "2":
                {
                    titleName.GetComponent<tk2dSprite>().SetSprite("huangchengxunzhang");
                    // Title "2" uses a smaller scale than the other titles.
                    titleName.transform.localScale = new Vector3(14f, 14f, 1f);
                    break;
                }
        }
        // 挂件位置调整
        headgearPos();
    }

    /// <summary>
    /// Close_title removes both the object and its headgearText key, and repositions the remaining
    /// items only when a title existed.
    /// </summary>
    public void Close_title()
    {
        if (titleName != null)
        {
            UnityEngine.Object.Destroy(titleName);
            if (headgearText.ContainsKey("title"))
            {
                headgearText.Remove("title");
            }

            // 挂件位置调整
            headgearPos();
        }
    }

    // 挂件位置调整
    public void headgearPos()
    {
        // Every overhead change in this class ends here, so TitleSorter can restack the items
        // registered in headgearText for this character.
        TitleSorter.AdjustTitle(this, this.mParam);
    }

    /// <summary>
    /// The coroutine is started by name so StopCoroutine can cancel it by name. Each call restarts
    /// the full 5.5 seconds.
    /// </summary>
    public void StartMountTimer()
    {
        // Clearing the flag first makes CheckCanMount return false right away, before the
        // coroutine has even started.
        mCanMount = false;
        StopCoroutine("MountTimer");
        StartCoroutine("MountTimer");
    }

    /// <summary>
    /// Only the two mounted poses count as being on a mount; mMountReady alone does not.
    /// </summary>
    public bool IsOnMount()
    {
        if (mPlayer.Action == DisplayGameObject.actionid_mount_stand)
        {
            return true;
        }
        else if (mPlayer.Action == DisplayGameObject.actionid_mount_run)
        {
            return true;
        }
        return false;
    }
    
    /// <summary>
    /// When StartMountTimer stops this early, the flag stays false until the new run finishes its
    /// 5.5 seconds.
    /// </summary>
    IEnumerator MountTimer()
    {
        yield return new WaitForSeconds(5.5f);
        mCanMount = true;
    }

    /// <summary>
    /// Each of the five sprites, including mEffect, is set to "default" from the GameItem
    /// collection and built, which undoes the reuse-path DestroyTk2dSprite.
    /// </summary>
    private void InitTk2dSprite()
    {
        Clothing_sprite.SetSprite(DisplayMap.GameItem, "default");
        Clothing_sprite.Build();

        Weapon_sprite.SetSprite(DisplayMap.GameItem, "default");
        Weapon_sprite.Build();

        Wing_sprite.SetSprite(DisplayMap.GameItem, "default");
        Wing_sprite.Build();


        Mount_sprite.SetSprite(DisplayMap.GameItem, "default");
        Mount_sprite.Build();

        mEffect.SetSprite(DisplayMap.GameItem, "default");
        mEffect.Build();
    }

    /// <summary>
    /// Each sprite is set to "default", its mesh is detached from the MeshFilter and destroyed, the
    /// reference is cleared, and the object is hidden.
    /// </summary>
    private void DestroyTk2dSprite()
    {
        Clothing_sprite.SetSprite(DisplayMap.GameItem, "default");
        // The MeshFilter is cleared before the mesh is destroyed, so the filter no longer refers
        // to the mesh being destroyed.
        Clothing_sprite.GetComponent<MeshFilter>().mesh = null;
        UnityEngine.Object.Destroy(Clothing_sprite.mesh);
        Clothing_sprite.mesh = null;
        Clothing_sprite.gameObject.SetActive(false);


        Weapon_sprite.SetSprite(DisplayMap.GameItem, "default");
        Weapon_sprite.GetComponent<MeshFilter>().mesh = null;
        UnityEngine.Object.Destroy(Weapon_sprite.mesh);
        Weapon_sprite.mesh = null;
        Weapon_sprite.gameObject.SetActive(false);

        Wing_sprite.SetSprite(DisplayMap.GameItem, "default");
        Wing_sprite.GetComponent<MeshFilter>().mesh = null;
        UnityEngine.Object.Destroy(Wing_sprite.mesh);
        Wing_sprite.mesh = null;
        Wing_sprite.gameObject.SetActive(false);

        Mount_sprite.SetSprite(DisplayMap.GameItem, "default");
        Mount_sprite.GetComponent<MeshFilter>().mesh = null;
        UnityEngine.Object.Destroy(Mount_sprite.mesh);
        Mount_sprite.mesh = null;
        Mount_sprite.gameObject.SetActive(false);

        mEffect.SetSprite(DisplayMap.GameItem, "default");
        mEffect.GetComponent<MeshFilter>().mesh = null;
        UnityEngine.Object.Destroy(mEffect.mesh);
        mEffect.mesh = null;
        mEffect.gameObject.SetActive(false);
    }
}
