/*
 * Drives a step-by-step tutorial overlay that points a pulsing frame, an arrow and a tip label at
 * one UI control after another. mType picks the sequence and GuildSteps counts progress through
 * it. Start either opens the first panel or points at the first control. Update polls one-shot
 * wait flags until the awaited panel exists or has data, then advances GuildSteps and calls
 * StartAnim on the next control. Kuang_Click hides the overlay, performs the current step's action
 * itself, and then re-arms a flag or moves on. Eight of the eleven sequences finish by sending
 * eMsg_UIToNet_RequestNewHandGuide.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GuildTips : MonoBehaviour
{

    /// <summary>
    /// Pixels added to or taken from the frame's width on each frame while it pulses. With 3, the
    /// rectangular frame takes 22 frames to shrink from 260 to 194.
    /// </summary>
    public int KuangChangeSpeed = 3;

    /// <summary>
    /// Chooses the frame shape. "Kuang" keeps the rectangle's aspect ratio and "Round" keeps width
    /// equal to height. Any other value matches no case in Update, so the frame gets no texture and
    /// does not change size.
    /// </summary>
    public string mKuangType = "Kuang";

    /// <summary>
    /// Pulse bounds for the frame width. StartAnim overwrites both on every call (260/194, 594/528
    /// or 192/127), so values set here only count before the first StartAnim.
    /// </summary>
    public int maxKuangSize = 260;

    public int minKuangSize = 194;

    /// <summary>
    /// Collider that Start stretches across the anchor area; the LeaveFB sequence disables it.
    /// </summary>
    public BoxCollider BG;

    public UILabel TipsLabel;

    /// <summary>
    /// Pixels the moving arrow climbs per frame. It restarts once its y passes 40, so with 1.5 one
    /// loop lasts 28 frames.
    /// </summary>
    public float ArrowMoveSpeed = 1.5f;

    /// <summary>
    /// Alpha lost per frame while the arrow climbs. With the defaults it fades from 1 to about 0.46
    /// before it resets.
    /// </summary>
    public float ArrowAlphaSpeed = 0.02f;

    public GameObject StaticArrow;

    public UITexture MovedArrow;

    /// <summary>
    /// Kuang is the frame that is shown. mKuang and mRound only supply the textures copied into it,
    /// chosen by mKuangType, whenever Kuang has no texture.
    /// </summary>
    public UITexture Kuang, mKuang, mRound, TipsFontBG;

    [System.NonSerialized]
    public XmlDataParse _XmlDataParse;

    /// <summary>
    /// Hub used for depth, messages and every panel lookup. Start and Update dereference it without
    /// a check, so it must be assigned before Start runs.
    /// </summary>
    [System.NonSerialized]
    public UIMsgReceive _UIMsgReceive;

    private int QiangHuaCount = 0;

    /// <summary>
    /// Selects which tutorial sequence runs. Start and Kuang_Click switch on it, and each value
    /// gives GuildSteps its own meaning.
    /// </summary>
    public enum GuildType
    {
        SignInGuild = 0,
        QiangHuaGuild,
        OneKeySell,
        LevelGift,
        OnLineGift,
        LeaveFB,
        OpenGuild,
        OpenSkill,
        OneKeyRepair,
        OneKeyRepairquick,
        OpenHeCheng
    };

    /// <summary>
    /// Must be set before Start, which sends the first message or places the first frame according
    /// to it.
    /// </summary>
    public GuildType mType;

    /// <summary>
    /// Progress counter for the current sequence. Update advances it when an awaited panel is
    /// ready, and Kuang_Click advances it on step 0 of the portrait-first sequences. Branches that
    /// find nothing to claim or equip jump ahead by 2 or 3, so the next tap lands on the final
    /// step.
    /// </summary>
    private int GuildSteps = 0;

    /// <summary>
    /// Frame height at minKuangSize for the rectangular shape; the height is scaled from the width
    /// by KuangHeight / minKuangSize.
    /// </summary>
    private int KuangHeight = 0;

    /// <summary>
    /// Pulse direction. StartAnim starts with shrinking from the maximum, Update flips the two
    /// flags at each bound, and Kuang_Click clears both.
    /// </summary>
    bool KuangSizeup = false;

    bool KuangSizedown = false;

    /// <summary>
    /// Per-frame animation switches, set together by StartAnim and cleared together by Kuang_Click.
    /// </summary>
    bool StartChangeArrow = false;

    bool StartChangeKuangSize = false;

    /// <summary>
    /// One-shot wait flags. Each is armed by Start or Kuang_Click and polled in Update until its
    /// panel exists (and for some, reports data). It is cleared as soon as its step runs, so a step
    /// fires once per tap.
    /// </summary>
    bool StartCheckSignPanel = false;

    bool StartCheckQiangHuaPanel = false;

    bool StartCheckEquipPanel = false;

    bool StartCheckPortableShop = false;

    bool StartCheckLevelGift = false;

    bool StartCheckOnLineGift = false;

    bool StartCheckSkillPanel = false;

    /// <summary>
    /// While set, Update pins the frame onto Target every frame, so the frame follows the control
    /// if it moves.
    /// </summary>
    bool StartSetPos = false;
    bool StartCheckRepair = false;
    bool StartCheckRepairQuick = false;
    bool StartOpenHeCheng = false;

    /// <summary>
    /// Control the frame currently points at. Kuang_Click compares it with the close button to
    /// decide whether to send a window-close message.
    /// </summary>
    Transform Target;

    /// <summary>
    /// Skill chosen by the skill sequence at step 2 and reused at step 3 to select it in the skill
    /// panel.
    /// </summary>
    skillItem mSkill;

    /// <summary>
    /// Sets the guide's depth to 55, sizes the collider, parks the overlay and starts the sequence
    /// for mType. The gift, sign-in, strengthening and quick-repair sequences send a message and
    /// arm a wait flag, so their first frame appears only once Update sees the panel. The other
    /// sequences call StartAnim right away with GuildSteps still 0.
    /// </summary>
    void Start()
    {
        _UIMsgReceive.SetDepth(this.gameObject, 55);
        // The collider spans 1.5 times the distance between the left and right anchors, and
        // between the top and bottom anchors. For example, anchors 400 apart horizontally give a
        // width of 600.
        BG.size = new Vector3((_UIMsgReceive.rightAnchor.transform.localPosition.x - _UIMsgReceive.leftAnchor.transform.localPosition.x) * 1.5f, (_UIMsgReceive.TopAnchor.transform.localPosition.y - _UIMsgReceive.DownAnchor.transform.localPosition.y) * 1.5f, 1);

        // Parks the arrow, frame and tip background at the world origin until StartAnim and Update
        // place them.
        StaticArrow.transform.position = Kuang.gameObject.transform.position = TipsFontBG.transform.position = new Vector3();
        GuildSteps = 0;

        // One message object is filled per branch; branches that only call StartAnim leave it
        // unsent.
        InterSource.Msgparam msgParam = new InterSource.Msgparam();
        switch (mType)
        {
            case GuildType.SignInGuild:
                StartCheckSignPanel = true;
                msgParam.msgDirection = 1;
                msgParam.msgType = (int)InterMsg.eMsg.eMsg_UI_Event_1;
                _UIMsgReceive.uiToui(msgParam);
                break;
            case GuildType.QiangHuaGuild:
                StartCheckQiangHuaPanel = true;
                msgParam.msgType = (int)InterMsg.eMsg.eMsg_UI_ShowAndHide_smelter;
                msgParam.param = Smelter.QIANGHUA;
                _UIMsgReceive.uiToui(msgParam);
                break;
            case GuildType.OneKeySell:
                // OneKeySell, OpenGuild, OpenSkill and OneKeyRepair all begin at the player
                // portrait, as does OpenHeCheng with its own tip text. The portrait tap is then
                // handled by step 0 in Kuang_Click.
                StartAnim(_UIMsgReceive._DisplayGround._LeftTopController.Portrait.transform, "Down", "点击头像", "Round");
                break;
            case GuildType.LevelGift:
                StartCheckLevelGift = true;
                // Same Event_3 message as the online gift below but with param 0; both gift
                // sequences then wait on fuliPanel.
                msgParam.msgType = (int)InterMsg.eMsg.eMsg_UI_Event_3;
                msgParam.param = 0;
                _UIMsgReceive.uiToui(msgParam);
                break;
            case GuildType.OnLineGift:
                StartCheckOnLineGift = true;
                msgParam.msgType = (int)InterMsg.eMsg.eMsg_UI_Event_3;
                msgParam.param = 2;
                _UIMsgReceive.uiToui(msgParam);
                break;
            case GuildType.LeaveFB:
                // The leave sequence runs at depth 5 with the collider off, instead of the depth
                // 55 used elsewhere.
                BG.enabled = false;
                _UIMsgReceive.SetDepth(this.gameObject, 5);
                StartAnim(_UIMsgReceive.littleMap.mLeaveButton.transform, "Left", "点击离开", "Round");
                break;
            case GuildType.OpenGuild:
                StartAnim(_UIMsgReceive._DisplayGround._LeftTopController.Portrait.transform, "Down", "点击头像", "Round");
                break;

            case GuildType.OpenSkill:
                StartAnim(_UIMsgReceive._DisplayGround._LeftTopController.Portrait.transform, "Down", "点击头像", "Round");
                break;
            case GuildType.OneKeyRepair:
                StartAnim(_UIMsgReceive._DisplayGround._LeftTopController.Portrait.transform, "Down", "点击头像", "Round");
                break;
            case GuildType.OneKeyRepairquick:
                // Quick repair skips the portrait and bag steps and waits for the portable shop
                // directly.
                msgParam.msgType =(int) InterMsg.eMsg.eMsg_UI_Event_22;
                _UIMsgReceive.uiToui(msgParam);
                StartCheckRepairQuick = true;
                break;
            case GuildType.OpenHeCheng:
                StartAnim(_UIMsgReceive._DisplayGround._LeftTopController.Portrait.transform, "Down", "点击锻造", "Round");
                break;
        }
    }

    /// <summary>
    /// Runs the arrow and frame animation, pins the frame to Target, then checks each armed wait
    /// flag in a fixed order. The blocks are independent, and Start and every Kuang_Click case arm
    /// at most one flag per call.
    /// </summary>
    void Update()
    {
        if (StartChangeArrow)
        {
            if (!StaticArrow.activeSelf)
            {
                StaticArrow.SetActive(true);
            }

            // Arrow loop: climb and fade until y passes 40, then snap back to the start fully
            // opaque.
            if (MovedArrow.transform.localPosition.y > 40)
            {
                MovedArrow.transform.localPosition = Vector3.zero;
                MovedArrow.alpha = 1;
            }
            else
            {
                MovedArrow.transform.localPosition = new Vector3(MovedArrow.transform.localPosition.x, MovedArrow.transform.localPosition.y + ArrowMoveSpeed, MovedArrow.transform.localPosition.z);
                // Alpha can dip just below zero on the frame that subtracts, and it is reset to 0
                // on the next frame.
                if (MovedArrow.alpha < 0.0f)
                {
                    MovedArrow.alpha = 0.0f;
                }
                else
                    MovedArrow.alpha -= ArrowAlphaSpeed;
            }

        }
        if (StartChangeKuangSize)
        {
            // Kuang_Click clears the texture, so the next animated frame picks the texture for the
            // current shape.
            if (Kuang.mainTexture == null)
            {
                switch (mKuangType)
                {
                    case "Kuang":
                        {
                            Kuang.mainTexture = mKuang.mainTexture;
                            break;
                        }
                    case "Round":
                        {
                            Kuang.mainTexture = mRound.mainTexture;
                            break;
                        }
                }
            }

            
            // The frame bounces between the bounds, changing by KuangChangeSpeed each frame.
            if (KuangSizeup)
            {
                switch (mKuangType)
                {
                    case "Kuang":
                        {

                            Kuang.width += KuangChangeSpeed;
                            // Integer arithmetic: at width 260, with KuangHeight 81 and
                            // minKuangSize 194, the height is 21060 / 194 = 108. At width 194 it
                            // is exactly 81.
                            Kuang.height = Kuang.width * KuangHeight / minKuangSize;
                            break;
                        }
                    case "Round":
                        {
                            // Height grows and width is copied from it, which keeps the round
                            // frame square.
                            Kuang.width = Kuang.height += KuangChangeSpeed;
                            break;
                        }
                }
                // Overshoot is allowed. The round frame shrinking from 192 by 3 stops at 126,
                // below its 127 minimum, and then grows back to 192.
                if (Kuang.width >= maxKuangSize)
                {
                    KuangSizeup = false;
                    KuangSizedown = true;
                }
            }
            else if (KuangSizedown)
            {
                switch (mKuangType)
                {
                    case "Kuang":
                        {
                            Kuang.width -= KuangChangeSpeed;
                            Kuang.height = Kuang.width * KuangHeight / minKuangSize;
                            break;
                        }
                    case "Round":
                        {
                            Kuang.width = Kuang.height -= KuangChangeSpeed;
                            break;
                        }

                }
                // The rectangular frame starting at 260 reaches exactly 194 after 22 steps of 3,
                // then turns round.
                if (Kuang.width <= minKuangSize)
                {
                    KuangSizedown = false;
                    KuangSizeup = true;
                }
            }
        }

        if (StartSetPos && Target != null)
        {
            // Only x and y follow the target's world position; z is zeroed in local space
            // afterwards.
            Kuang.gameObject.transform.position = new Vector3(Target.position.x, Target.position.y, Kuang.gameObject.transform.position.z);
            // Target named "10-Close": the frame shifts left and down by half the size of the
            // sprite on _GamePanelOut. For example, a 60 by 40 sprite moves it 30 left and 20
            // down.
            if (Target.name == "10-Close")
            {
                UISprite sprite = _UIMsgReceive._GamePanelOut.GetComponent<UISprite>();
                Kuang.gameObject.transform.localPosition = new Vector3(Kuang.gameObject.transform.localPosition.x - sprite.width / 2, Kuang.gameObject.transform.localPosition.y - sprite.height / 2, 0);
            }
            else
            {
                Kuang.gameObject.transform.localPosition = new Vector3(Kuang.gameObject.transform.localPosition.x,  Kuang.gameObject.transform.localPosition.y, 0);
            }
        }

        // Sign-in: waits until the daily panel exists and reports its data, then advances. Step 1
        // points at the claim button. If nothing can be claimed, it alerts and jumps to step 3 on
        // the close button, so the next tap finishes the sequence.
        if (StartCheckSignPanel && _UIMsgReceive.everydayPanel != null)
        {
            EveryDay mEveryDay = _UIMsgReceive.everydayPanel.GetComponent<EveryDay>();
            if (mEveryDay.GetData)
            {
                StartCheckSignPanel = false;
                GuildSteps++;

                switch (GuildSteps)
                {
                    case 1:
                        {
                            if (mEveryDay.HasCouldLQ != null)
                            {
                                StartAnim(mEveryDay.LingQuButtonBG.transform.parent, "Top", "点击领取", "Kuang");
                            }
                            else
                            {
                                //点击关闭 继续下一步
                                Global.Alert("您今日已经签到过啦！");
                                GuildSteps += 2;
                                StartAnim(_UIMsgReceive._GamePanelOut.transform, "Down", "点击关闭", "Round");
                            }

                            break;
                        }
                    // Step 2 runs after the player tapped the claim frame. The guide claims on
                    // their behalf, then points at close as step 3.
                    case 2:
                        {
                            if (mEveryDay.HasCouldLQ != null)
                            {
                                mEveryDay.LingQu_Click();
                            }
                            GuildSteps++;
                            StartAnim(_UIMsgReceive._GamePanelOut.transform, "Down", "点击关闭", "Round");
                            break;
                        }
                }
            }

        }

        // Strengthening: waits for the smelter, its strengthening sub-panel and a selected item.
        // Kuang_Click re-arms this check after every tap up to step 5, so steps 1 to 6 run one per
        // tap.
        if (StartCheckQiangHuaPanel && _UIMsgReceive.smelterPanel != null)
        {
            Smelter mSmelter = _UIMsgReceive.smelterPanel.GetComponent<Smelter>();
            if (mSmelter.ZBQHPanel != null)
            {
                QiangHua mQiangHua = mSmelter.ZBQHPanel.GetComponent<QiangHua>();
                if (mQiangHua != null && mQiangHua.It != null && mQiangHua.It.Item!=null)
                {
                    StartCheckQiangHuaPanel = false;
                    GuildSteps++;
                    switch (GuildSteps)
                    {
                        case 1:
                            {
                                StartAnim(mQiangHua.BlackStoneTex[0].transform, "Down", "点击强化石", "Round");
                                break;
                            }
                        case 2:
                            {
                                mQiangHua.ShowStoneClick(1);

                                // Stone slot index is GuildTipsPos - 1, falling back to 0 when
                                // GuildTipsPos is 0 or less. For example, GuildTipsPos 3 points at
                                // EightStoneTex[2].
                                int i = 0;
                                if (mQiangHua.GuildTipsPos > 0)
                                {
                                    i = mQiangHua.GuildTipsPos - 1;
                                }
                                StartCoroutine(ShowAnim(mQiangHua.EightStoneTex[i].transform, "Top", 0.3f, "选择强化石", "Round"));
                                break;
                            }
                        case 3:
                            {
                                mQiangHua.ShowStoneClick(0);
                                StartCoroutine(ShowAnim(mQiangHua.mQianghuaButtonBg.transform, "Top", 0.3f, "点击强化", "Kuang"));
                                break;
                            }
                        // Steps 4, 5 and 6 each strengthen once for the player, so a full run
                        // performs three upgrades. Step 6 then points at close instead of the
                        // button.
                        case 4:
                        case 5:
                        case 6:
                            {
                                // The level gate only applies to characters whose rebirth level is
                                // 0 or less. The gold check sums normal and bound money as long,
                                // so two large int balances cannot overflow the comparison. Either
                                // failure ends the guide: its panel is destroyed and the flag is
                                // cleared.
                                if (Global.mInterClient.mMainCharacter.mLevel < mQiangHua.NeededLevel && Global.mInterClient.mMainCharacter.mRebornLevel <= 0)
                                {
                                    Global.Alert("等级不足,无法强化!");
                                    GameObject.Destroy(_UIMsgReceive.guildTipsPanel);
                                    _UIMsgReceive.guildTipsPanel = null;
                                    _UIMsgReceive.GuildTipsFlag = false;
                                }
                                else if ((long)(Global.mInterClient.mMainCharacter.mGameMoney) + (long)(Global.mInterClient.mMainCharacter.mGameMoneyBind) < mQiangHua.NeededGold)
                                {
                                    Global.Alert("金币不足,无法强化!");
                                    GameObject.Destroy(_UIMsgReceive.guildTipsPanel);
                                    _UIMsgReceive.guildTipsPanel = null;
                                    _UIMsgReceive.GuildTipsFlag = false;
                                }
                                else
                                {
                                    mQiangHua.QiangHuaClick();
                                    if (GuildSteps == 6)
                                    {
                                        StartCoroutine(ShowAnim(_UIMsgReceive._GamePanelOut.transform, "Down", 1.5f, "点击关闭", "Round"));
                                    }
                                    else
                                    {
                                        StartCoroutine(ShowAnim(mQiangHua.mQianghuaButtonBg.transform, "Top", 1.5f, "点击强化", "Kuang"));
                                    }
                                }
                                // Sent after every strengthening step, whether the upgrade ran or
                                // the guide was ended.
                                Global.mInterClient.IconTalk("UpgradeSystem", string.Empty, "guide200");
                                break;
                            }
                    }
                }
            }
        }

        // Equip panel: there is no data check, so it advances as soon as the panel exists. After
        // the bag tap, GuildSteps goes from 1 to 2 and the frame moves to the portable shop
        // button.
        if (StartCheckEquipPanel && _UIMsgReceive.equipPanel != null)
        {
            Equip mEquip = _UIMsgReceive.equipPanel.GetComponent<Equip>();
            StartCheckEquipPanel = false;
            GuildSteps++;
            switch (GuildSteps)
            {
                case 2:
                    {
                        StartAnim(mEquip.PortableButton.transform, "Top", "点击随身商店", "Kuang");
                        break;
                    }
            }
        }

        // Portable shop, one-key sell: step 3 points at the sell button. The tap re-arms this
        // check, and step 4 sells for the player, then points at close.
        if (StartCheckPortableShop && _UIMsgReceive.mPortableShop != null)
        {
            PortableShop mPortableShop = _UIMsgReceive.mPortableShop.GetComponent<PortableShop>();
            StartCheckPortableShop = false;
            GuildSteps++;
            switch (GuildSteps)
            {
                case 3:
                    {
                        StartAnim(mPortableShop.OneKeySellButton.transform, "Top", "点击一键出售", "Kuang");
                        break;
                    }
                case 4:
                    {
                        mPortableShop.Sell();
                        StartAnim(_UIMsgReceive._GamePanelOut.transform, "Down", "点击关闭", "Round");
                        break;
                    }
            }
        }
        // Repair: step 2 switches the shop to its sell tab and points at the buy-panel button.
        // Step 3, reached after Kuang_Click opened the buy tab, points at the same
        // OneKeySellButton used for selling.
        if (StartCheckRepair && _UIMsgReceive.mPortableShop != null)
        {
            PortableShop mPortableShop = _UIMsgReceive.mPortableShop;
            StartCheckRepair = false;
            GuildSteps++;
            switch (GuildSteps)
            {
                case 2:
                    {
                        mPortableShop.Tab_SellPanel();
                        if (mPortableShop != null)
                        {
                            StartAnim(mPortableShop.mBuyPanelButton.transform, "Down", "点击打开,", "Kuang");
                        }

                        break;
                    }
                case 3:
                    {
                        StartAnim(mPortableShop.OneKeySellButton.transform, "Top", "点击购买,", "Kuang");
                        break;
                    }
            }
        }
        // Quick repair has a single step: open the buy tab and point at that button. The tap then
        // repairs and removes the guide.
        if (StartCheckRepairQuick && _UIMsgReceive.mPortableShop != null)
        {
            StartCheckRepairQuick = false;
            GuildSteps++;
            _UIMsgReceive.mPortableShop.Tab_BuyPanel();
            StartAnim(_UIMsgReceive.mPortableShop.OneKeySellButton.transform, "Top", "点击购买,", "Kuang");
        }

        // Synthesis: here GuildSteps is read before it is advanced. Step 1 points at the synthesis
        // tab button and moves to 2. Step 2 moves to 3 once the raw list holds type ID 12002. Step
        // 3 points at the synthesis button and moves to 4.
        if (StartOpenHeCheng && _UIMsgReceive.smelterPanel != null)
        {
            if (_UIMsgReceive.smelterPanel.GetComponent<Smelter>() != null)
            {
                

                switch (GuildSteps)
                {
                    case 1:
                        StartAnim(_UIMsgReceive.smelterPanel.GetComponent<Smelter>().DJHCButton.transform, "Down", "选择合成,", "Kuang");
                        StartOpenHeCheng = false;
                        GuildSteps++;
                        break;
                    case 2:
                        if (_UIMsgReceive.smelterPanel.GetComponent<Smelter>().DJHCPanel != null)
                        {
                            HeCheng mHeCheng = _UIMsgReceive.smelterPanel.GetComponent<Smelter>().DJHCPanel.GetComponent<HeCheng>();
                            if (mHeCheng != null)
                            {
                                for (int i = 0; i < mHeCheng.HCRawList.Count; i++)
                                {
                                    // The loop does not stop at a match. If several raw items
                                    // share this type ID, the frame ends on the last one, because
                                    // each StartAnim replaces Target. Until one is listed the step
                                    // stays armed.
                                    if (mHeCheng.HCRawList[i].mTypeID == 12002)
                                    {
                                        StartOpenHeCheng = false;
                                        GuildSteps = 3;
                                        StartAnim(mHeCheng.HCRawList[i].transform, "Down", "点击合成", "Round");
                                    }
                                }
                            }
                        }
                        break;
                    case 3:
                        if (_UIMsgReceive.smelterPanel.GetComponent<Smelter>().DJHCPanel != null)
                        {
                            HeCheng mHeCheng = _UIMsgReceive.smelterPanel.GetComponent<Smelter>().DJHCPanel.GetComponent<HeCheng>();
                            if (mHeCheng != null)
                            {
                                StartOpenHeCheng = false;
                                GuildSteps++;
                                StartAnim(mHeCheng.HeChengButton, "Top", "点击合成", "Kuang");
                            }
                        }
                        break;
                }
            }
        }

        // Level gift: same shape as sign-in but reads Fuli. When no gift can be claimed, it jumps
        // to step 3 on the close button.
        if (StartCheckLevelGift && _UIMsgReceive.fuliPanel != null)
        {
            Fuli mFuli = _UIMsgReceive.fuliPanel.GetComponent<Fuli>();
            if (mFuli.GetData)
            {
                StartCheckLevelGift = false;
                GuildSteps++;

                switch (GuildSteps)
                {
                    case 1:
                        {
                            if (mFuli.HasCouldLQ != null)
                            {
                                StartAnim(mFuli.HasCouldLQ.LQButtonBG.transform.parent, "Top", "点击领取", "Kuang");
                            }
                            else
                            {
                                //点击关闭 继续下一步
                                Global.Alert("没有可领取的等级礼包！");
                                GuildSteps += 2;
                                StartAnim(_UIMsgReceive._GamePanelOut.transform, "Down", "点击关闭", "Round");
                            }

                            break;
                        }
                    case 2:
                        {
                            if (mFuli.HasCouldLQ != null)
                            {
                                mFuli.HasCouldLQ.LingQu();
                            }
                            GuildSteps++;
                            StartAnim(_UIMsgReceive._GamePanelOut.transform, "Down", "点击关闭", "Round");
                            break;
                        }
                }
            }

        }

        // Online gift: identical to the level gift except for the claim call and the alert text.
        if (StartCheckOnLineGift && _UIMsgReceive.fuliPanel != null)
        {
            Fuli mFuli = _UIMsgReceive.fuliPanel.GetComponent<Fuli>();
            if (mFuli.GetData)
            {
                StartCheckOnLineGift = false;
                GuildSteps++;

                switch (GuildSteps)
                {
                    case 1:
                        {
                            if (mFuli.HasCouldLQ != null)
                            {
                                StartAnim(mFuli.HasCouldLQ.LQButtonBG.transform.parent, "Top", "点击领取", "Kuang");
                            }
                            else
                            {
                                //点击关闭 继续下一步
                                Global.Alert("没有可领取的在线礼包！");
                                GuildSteps += 2;
                                StartAnim(_UIMsgReceive._GamePanelOut.transform, "Down", "点击关闭", "Round");
                            }
                            break;
                        }
                    case 2:
                        {
                            if (mFuli.HasCouldLQ != null)
                            {
                                mFuli.HasCouldLQ.OnLineLinQu();
                            }
                            GuildSteps++;
                            StartAnim(_UIMsgReceive._GamePanelOut.transform, "Down", "点击关闭", "Round");
                            break;
                        }
                }
            }

        }

        // Skill sequence, entered after the skill button tap. At step 2 the frame uses the wide
        // 594-pixel shape, because StartAnim checks for OpenSkill with GuildSteps 2.
        if (StartCheckSkillPanel && _UIMsgReceive.skillPanel != null)
        {
            Skill mSkillPanel = _UIMsgReceive.skillPanel.GetComponent<Skill>();
            if (mSkillPanel.GetData)
            {

                StartCheckSkillPanel = false;
                GuildSteps++;

                switch (GuildSteps)
                {
                    case 2:
                        {
                            // Picks the first item that has skill type 0, is active, and is
                            // neither skill ID 100 nor the ride effect; the break stops at that
                            // first match.
                            for (int i = 0; i < mSkillPanel.ItemArr.Count; i++)
                            {
                                if (mSkillPanel.ItemArr[i].mSkillDetail.mSkillType == 0 && mSkillPanel.ItemArr[i].mSkillDetail.mSkillID != 100 && mSkillPanel.ItemArr[i].mSkillDetail.mSkillID != (int)InterMsg.eSkillEffect.eSkillEffect_Ride && mSkillPanel.ItemArr[i].mSkillDetail.mIsActive == true)
                                {
                                    mSkill = mSkillPanel.ItemArr[i];
                                    int SkillWeizhi = 1;
                                    // The number before the first underscore in the item's name is
                                    // taken as its position in the list.
                                    int.TryParse(mSkill.name.Split('_')[0], out SkillWeizhi);
                                    // Scrolls so the item is in view. Position 1, or fewer than 6
                                    // items, scrolls to the top, and a position past Count - 5
                                    // scrolls to the end. Otherwise the value is proportional: 10
                                    // items at position 3 give 1/5 * 2 = 0.4.
                                    if (SkillWeizhi == 1 || mSkillPanel.ItemArr.Count < 6)
                                    {
                                        mSkillPanel.mScroll.value = 0;
                                    }
                                    else if (SkillWeizhi > mSkillPanel.ItemArr.Count - 5)
                                    {
                                        mSkillPanel.mScroll.value = 1;
                                    }
                                    else
                                    {
                                        mSkillPanel.mScroll.value = 1.0f / (mSkillPanel.ItemArr.Count - 5) * (SkillWeizhi - 1);
                                    }
                                    StartCoroutine(ShowAnim(mSkillPanel.ItemArr[i].transform, "Top", 0.25f, "选择主动技能", "Kuang"));
                                    break;
                                }
                            }
                            // No suitable skill: alert and jump to step 5 on the close button, so
                            // the next tap finishes.
                            if (mSkill == null)
                            {
                                Global.Alert("没有可装备的技能！");
                                GuildSteps += 3;
                                StartAnim(_UIMsgReceive._GamePanelOut.transform, "Down", "点击关闭", "Round");
                            }
                            break;
                        }
                    case 3:
                        {
                            // Step 3 selects the chosen skill for the player and points at the
                            // equip button.
                            mSkillPanel.ClickSkill(mSkill.transform, mSkill.mSkillDetail);
                            StartAnim(mSkillPanel.mCurSkillOtherButtonSprite.transform, "Top", "点击装备", "Kuang");
                            break;
                        }
                    case 4:
                        {
                            // Rotary status 2 turns the wheel up and 3 turns it down; other
                            // statuses leave it as is. The skill is then fitted and the first
                            // wheel button is pointed at.
                            switch (_UIMsgReceive.Rotary.RotaryStatus)
                            {
                                case 2:
                                    _UIMsgReceive.Rotary.rotary("Up");
                                    break;
                                case 3:
                                    _UIMsgReceive.Rotary.rotary("Down");
                                    break;
                            }
                            mSkillPanel.FitOutSkill();
                            StartAnim(_UIMsgReceive.Rotary.ButtonTrans[0].transform, "Top", "装备技能", "Round");
                            break;
                        }
                    case 5:
                        {
                            // Step 5 presses that wheel button for the player and leaves skill
                            // selection before pointing at close.
                            _UIMsgReceive.Rotary.ButtonTrans[0].GetComponent<RotaryButton>().OnClick();
                            mSkillPanel.enterSkillSelect();
                            StartAnim(_UIMsgReceive._GamePanelOut.transform, "Down", "点击关闭", "Round");
                            break;
                        }
                }
            }

        }

    }

    /// <summary>
    /// Resets the moving arrow, sets Target and turns on pinning. It then sizes the frame for the
    /// shape and places the static arrow and tip background on the side given by ArrowDirect.
    /// Rectangular frames use 260/194 with base height 81, except at OpenSkill step 2, which uses
    /// 594/528, base height 106 and a 22-pixel border. Round frames use 192/127 and also accept
    /// "Left". An unmatched direction leaves the arrow where it was.
    /// </summary>
    void StartAnim(Transform mTran, string ArrowDirect, string Desp = "", string KuangType = "Kuang")
    {
        MovedArrow.transform.localPosition = Vector3.zero;
        MovedArrow.alpha = 1;

        Target = mTran;

        StartSetPos = true;

        mKuangType = KuangType;
        switch (KuangType)
        {
            case "Kuang":
                if (mType == GuildTips.GuildType.OpenSkill && GuildSteps == 2)
                {
                    maxKuangSize = 594;
                    minKuangSize = 528;
                    KuangHeight = 106;
                    Kuang.border = new Vector4(22, 22, 22, 22);
                }
                else
                {
                    maxKuangSize = 260;
                    minKuangSize = 194;
                    KuangHeight = 81;
                    Kuang.border = Vector4.zero;
                }
                Kuang.width = maxKuangSize;
                // For the skill frame this gives 594 * 106 / 528 = 119 in integer arithmetic.
                Kuang.height = Kuang.width * KuangHeight / minKuangSize;
                switch (ArrowDirect)
                {
                    case "Top":
                        {
                            // For "Top" the arrow goes above the frame, rotated 180 degrees, and
                            // the tip text goes below; "Down" mirrors both.
                            StaticArrow.transform.localPosition = new Vector3(0, 125, 0);
                            StaticArrow.transform.eulerAngles = new Vector3(0, 0, 180);
                            TipsFontBG.transform.localPosition = new Vector3(0, -80, 0);
                            break;
                        }
                    case "Down":
                        {
                            StaticArrow.transform.localPosition = new Vector3(0, -125, 0);
                            StaticArrow.transform.eulerAngles = new Vector3(0, 0, 0);
                            TipsFontBG.transform.localPosition = new Vector3(0, 80, 0);
                            break;
                        }
                }
                break;
            case "Round":
                maxKuangSize = 192;
                minKuangSize = 127;
                Kuang.width = Kuang.height = maxKuangSize;
                switch (ArrowDirect)
                {
                    case "Top":
                        {
                            StaticArrow.transform.localPosition = new Vector3(0, 145, 0);
                            StaticArrow.transform.eulerAngles = new Vector3(0, 0, 180);
                            TipsFontBG.transform.localPosition = new Vector3(0, -100, 0);
                            break;
                        }
                    case "Down":
                        {
                            StaticArrow.transform.localPosition = new Vector3(0, -145, 0);
                            StaticArrow.transform.eulerAngles = new Vector3(0, 0, 0);
                            TipsFontBG.transform.localPosition = new Vector3(0, 100, 0);
                            break;
                        }
                    case "Left":
                        {
                            // "Left" puts the arrow beside the frame, rotated -90 degrees, while
                            // the tip stays above it.
                            StaticArrow.transform.localPosition = new Vector3(-130, 0, 0);
                            StaticArrow.transform.eulerAngles = new Vector3(0, 0, -90);
                            TipsFontBG.transform.localPosition = new Vector3(0, 100, 0);
                            break;
                        }
                }
                break;
        }


        // The pulse always restarts shrinking from the maximum just set.
        StartChangeArrow = StartChangeKuangSize = true;
        KuangSizeup = false;
        KuangSizedown = true;
        TipsFontBG.gameObject.SetActive(true);
        // An empty description keeps the previous label text.
        if (!string.IsNullOrEmpty(Desp))
        {
            TipsLabel.text = Desp;
        }
    }

    /// <summary>
    /// Delayed StartAnim. It keeps the guide at depth 0 during the wait, then restores depth 55 and
    /// places the frame. A second coroutine started before the first finishes would move the frame
    /// again when it completes.
    /// </summary>
    IEnumerator ShowAnim(Transform mTran, string ArrowDirect, float time, string Desp = "", string KuangType = "Kuang")
    {
        _UIMsgReceive.SetDepth(this.gameObject, 0);
        yield return new WaitForSeconds(time);

        _UIMsgReceive.SetDepth(this.gameObject, 55);

        StartAnim(mTran, ArrowDirect, Desp, KuangType);
    }

    /// <summary>
    /// Tap handler for the frame. It stops all animation, clears the texture so the next frame
    /// picks the right one, hides the arrow and tip, and parks the overlay at the origin. Then it
    /// acts on mType and the current GuildSteps. Most steps re-arm a wait flag and let Update
    /// advance. Step 0 of the portrait-first sequences advances GuildSteps itself.
    /// </summary>
    public void Kuang_Click()
    {
        KuangSizedown = KuangSizeup = StartChangeKuangSize = StartChangeArrow = false;
        Kuang.mainTexture = null;

        StaticArrow.SetActive(false);

        TipsFontBG.gameObject.SetActive(false);

        StartSetPos = false;

        TipsFontBG.transform.position = Kuang.gameObject.transform.position = new Vector3();

        Global.OpenCloseSound();
        // The frame over the close button: the tap sends that button's close message.
        if (Target == _UIMsgReceive._GamePanelOut.transform)
        {
            InterSource.Msgparam close = new InterSource.Msgparam();
            close.msgType = UiMsgType.UIMSG_1_WINDOW_CLOSE;
            _UIMsgReceive.uiToui(close);
        }
        InterSource.Msgparam msgParam = new InterSource.Msgparam();
        switch (mType)
        {
            // Sign-in: steps 1 and 2 wait again for the panel; step 3 ends the guide.
            case GuildType.SignInGuild:
                switch (GuildSteps)
                {
                    case 1:
                    case 2:
                        StartCheckSignPanel = true;
                        break;
                    case 3:
                        msgParam.msgType = (int)InterMsg.eMsg.eMsg_UIToNet_RequestNewHandGuide;
                        _UIMsgReceive.uiToui(msgParam);
                        break;
                }
                break;
            // Strengthening: steps 1 to 5 each re-arm the panel check so Update runs the next
            // step; step 6 ends the guide.
            case GuildType.QiangHuaGuild:
                switch (GuildSteps)
                {
                    case 1:
                    case 2:
                    case 3:
                    case 4:
                    case 5:
                        StartCheckQiangHuaPanel = true;
                        break;
                    case 6:
                        msgParam.msgType = (int)InterMsg.eMsg.eMsg_UIToNet_RequestNewHandGuide;
                        _UIMsgReceive.uiToui(msgParam);
                        break;
                }
                break;
            // Repair: step 0 shows the shortcut bar if PanelStatus is 0 and points at its button
            // 1. Step 1 sends Event_22 and waits for the shop. Step 2 opens the buy tab. Step 3
            // repairs, removes the guide and sends the guide request.
            case GuildType.OneKeyRepair:
                switch (GuildSteps)
                {
                    case 0:
                        if (ShortcutBarController.PanelStatus == 0)
                        {
                            msgParam.msgType = (int)InterMsg.eMsg.eMsg_PlayerSkill_ShowAndHide_ShortcutBar;
                            msgParam.msgDirection = 0;
                            _UIMsgReceive.uiToui(msgParam);
                        }
                        GuildSteps++;
                        StartAnim(_UIMsgReceive.mShortcutBar.ItemButton[1].transform, "Top", "点击背包", "Round");
                        break;
                    case 1:
                        StartCheckRepair = true;
                        msgParam.msgType = (int)InterMsg.eMsg.eMsg_UI_Event_22;
                        _UIMsgReceive.uiToui(msgParam);
                        break;
                    case 2:
                        if (_UIMsgReceive.mPortableShop != null)
                        {
                            _UIMsgReceive.mPortableShop.Tab_BuyPanel();
                            StartCheckRepair = true;
                        }
                        break;
                    case 3:
                        if (_UIMsgReceive.mPortableShop != null)
                        {
                            _UIMsgReceive.mPortableShop.RepairPanel();
                            _UIMsgReceive.DestroyGuildTipsPanel();

                            msgParam.msgType = (int)InterMsg.eMsg.eMsg_UIToNet_RequestNewHandGuide;
                            _UIMsgReceive.uiToui(msgParam);
                        }
                        break;
                }
                break;
            // Quick repair finishes without sending RequestNewHandGuide.
            case GuildType.OneKeyRepairquick:
                switch (GuildSteps)
                {
                    case 1:
                        if (_UIMsgReceive.mPortableShop != null)
                        {
                            _UIMsgReceive.mPortableShop.RepairPanel();
                            _UIMsgReceive.DestroyGuildTipsPanel();
                        }
                        break;
                }
                break;
            // Synthesis: step 0 points at shortcut button 6 and step 1 opens the smelter on its
            // strengthening page. Step 2 opens the synthesis tab. Step 3 clicks every raw item
            // with type ID 12002. Step 4 synthesises, removes the guide and calls IconTalk.
            case GuildType.OpenHeCheng:
                switch (GuildSteps)
                {
                    case 0:
                        if (ShortcutBarController.PanelStatus == 0)
                        {
                            msgParam.msgType = (int)InterMsg.eMsg.eMsg_PlayerSkill_ShowAndHide_ShortcutBar;
                            msgParam.msgDirection = 0;
                            _UIMsgReceive.uiToui(msgParam);
                        }
                        GuildSteps++;
                        StartAnim(_UIMsgReceive.mShortcutBar.ItemButton[6].transform, "Top", "点击装备", "Round");
                        break;
                    case 1:
                        StartOpenHeCheng = true;
                        msgParam.msgType = (int)InterMsg.eMsg.eMsg_UI_ShowAndHide_smelter;
                        msgParam.param = Smelter.QIANGHUA;
                        _UIMsgReceive.uiToui(msgParam);
                        break;
                    case 2:
                        Smelter mSmelter = _UIMsgReceive.smelterPanel.GetComponent<Smelter>();
                        if (mSmelter != null)
                        {
                            mSmelter.ShowDJHCPanel();
                        }
                        StartOpenHeCheng = true;
                        break;
                    case 3:
                        if (_UIMsgReceive.smelterPanel.GetComponent<Smelter>().DJHCPanel != null)
                        {
                            HeCheng mHeCheng = _UIMsgReceive.smelterPanel.GetComponent<Smelter>().DJHCPanel.GetComponent<HeCheng>();
                            if (mHeCheng != null)
                            {
                                for (int i = 0; i < mHeCheng.HCRawList.Count; i++)
                                {
                                    if (mHeCheng.HCRawList[i].mTypeID == 12002)
                                    {
                                        mHeCheng.HCRawList[i].ItemClick();
                                    }
                                }
                                StartOpenHeCheng = true;
                            }
                        }
                        break;
                    case 4:
                        Smelter mSmelter2 = _UIMsgReceive.smelterPanel.GetComponent<Smelter>();
                        if (mSmelter2.DJHCPanel != null)
                        {
                            HeCheng mHeCheng = mSmelter2.DJHCPanel.GetComponent<HeCheng>();
                            if (mHeCheng != null)
                            {
                                mHeCheng.HeChengClick();
                                _UIMsgReceive.DestroyGuildTipsPanel();
                                Global.mInterClient.IconTalk("luckwheelvcoin", string.Empty, "800");
                            }
                        }
                        break;
                }
                break;
            // One-key sell: step 0 goes through the shortcut bar as repair does, and step 1 opens
            // the bag via Event_0. Step 2 opens the portable shop, step 3 lets Update sell, and
            // step 4 ends the guide.
            case GuildType.OneKeySell:
                switch (GuildSteps)
                {
                    case 0:
                        if (ShortcutBarController.PanelStatus == 0)
                        {
                            msgParam.msgType = (int)InterMsg.eMsg.eMsg_PlayerSkill_ShowAndHide_ShortcutBar;
                            msgParam.msgDirection = 0;
                            _UIMsgReceive.uiToui(msgParam);
                        }
                        GuildSteps++;
                        StartAnim(_UIMsgReceive.mShortcutBar.ItemButton[1].transform, "Top", "点击背包", "Round");
                        break;
                    case 1:
                        StartCheckEquipPanel = true;
                        msgParam.msgType = (int)InterMsg.eMsg.eMsg_UI_Event_0;
                        _UIMsgReceive.uiToui(msgParam);
                        break;
                    case 2:
                        StartCheckPortableShop = true;
                        msgParam.msgType = (int)InterMsg.eMsg.eMsg_UI_Event_22;
                        // Sent through Global.mUIReceive with Unity's SendMessage, which calls a
                        // method named uiToui on that object, rather than through _UIMsgReceive.
                        Global.mUIReceive.SendMessage("uiToui", msgParam);
                        break;
                    case 3:
                        StartCheckPortableShop = true;
                        break;
                    case 4:
                        msgParam.msgType = (int)InterMsg.eMsg.eMsg_UIToNet_RequestNewHandGuide;
                        _UIMsgReceive.uiToui(msgParam);
                        break;
                }
                break;
            // Level and online gifts repeat the sign-in pattern with their own wait flags.
            case GuildType.LevelGift:
                switch (GuildSteps)
                {
                    case 1:
                    case 2:
                        StartCheckLevelGift = true;
                        break;
                    case 3:
                        msgParam.msgType = (int)InterMsg.eMsg.eMsg_UIToNet_RequestNewHandGuide;
                        _UIMsgReceive.uiToui(msgParam);
                        break;
                }
                break;
            case GuildType.OnLineGift:
                switch (GuildSteps)
                {
                    case 1:
                    case 2:
                        StartCheckOnLineGift = true;
                        break;
                    case 3:
                        msgParam.msgType = (int)InterMsg.eMsg.eMsg_UIToNet_RequestNewHandGuide;
                        _UIMsgReceive.uiToui(msgParam);
                        break;
                }
                break;
            // Leave: step 0 shows the leave confirmation, moves this panel to sorting layer "Layer
            // 3" and points at its 2_Commit child. Step 1 confirms leaving.
            case GuildType.LeaveFB:
                switch (GuildSteps)
                {
                    case 0:
                        GuildSteps++;
                        _UIMsgReceive.littleMap.mLeaveTips.SetActive(true);
                        this.transform.GetComponent<UIPanel>().sortingLayerName = "Layer 3";
                        StartAnim(_UIMsgReceive.littleMap.mLeaveTips.transform.FindChild("2_Commit"), "Down", "点击确定", "Kuang");
                        break;
                    case 1:
                        _UIMsgReceive.littleMap.SureLeaveFB();
                        break;
                }
                break;
            // Guild: step 0 points at shortcut button 4. Step 1 reuses the same message object,
            // sending the guide request first and then Event_6.
            case GuildType.OpenGuild:
                switch (GuildSteps)
                {
                    case 0:
                        if (ShortcutBarController.PanelStatus == 0)
                        {
                            msgParam.msgType = (int)InterMsg.eMsg.eMsg_PlayerSkill_ShowAndHide_ShortcutBar;
                            msgParam.msgDirection = 0;
                            _UIMsgReceive.uiToui(msgParam);
                        }
                        GuildSteps++;
                        StartAnim(_UIMsgReceive.mShortcutBar.ItemButton[4].transform, "Top", "点击公会", "Round");
                        break;
                    case 1:
                        msgParam.msgType = (int)InterMsg.eMsg.eMsg_UIToNet_RequestNewHandGuide;
                        _UIMsgReceive.uiToui(msgParam);
                        msgParam.msgType = (int)InterMsg.eMsg.eMsg_UI_Event_6;
                        _UIMsgReceive.uiToui(msgParam);
                        break;
                }
                break;

            // Skill: step 0 points at shortcut button 2 and step 1 opens the skill panel with
            // Event_5. Steps 2 to 4 re-arm Update, and step 5 ends the guide.
            case GuildType.OpenSkill:
                switch (GuildSteps)
                {
                    case 0:
                        if (ShortcutBarController.PanelStatus == 0)
                        {
                            msgParam.msgType = (int)InterMsg.eMsg.eMsg_PlayerSkill_ShowAndHide_ShortcutBar;
                            msgParam.msgDirection = 0;
                            _UIMsgReceive.uiToui(msgParam);
                        }
                        GuildSteps++;
                        StartAnim(_UIMsgReceive.mShortcutBar.ItemButton[2].transform, "Top", "点击技能", "Round");
                        break;
                    case 1:
                        StartCheckSkillPanel = true;
                        msgParam.msgType = (int)InterMsg.eMsg.eMsg_UI_Event_5;
                        _UIMsgReceive.uiToui(msgParam);
                        break;
                    case 2:
                    case 3:
                    case 4:
                        StartCheckSkillPanel = true;
                        break;
                    case 5:
                        // The skill guide is done: a skill learnt later goes to the wheel (ActivateTips).
                        PlayerPrefs.SetString("mSkillTips", Global.mInterClient.mMainCharacter.mName);
                        msgParam.msgType = (int)InterMsg.eMsg.eMsg_UIToNet_RequestNewHandGuide;
                        _UIMsgReceive.uiToui(msgParam);
                        break;
                }
                break;

        }
    }
}
