/*
 * Runs a medal panel with two tabs, upgrade and recast, chosen by the isMedal flag. Each tab sends
 * a list request through IconTalk. The XML text handed to MedalDataHander fills mMedalDataList,
 * and InitMedal then rebuilds one MedalItem row per entry. SetNextMedalData picks a row and passes
 * it to MedalItem_Click, which shows its stats and icons and sends a request for its upgrade
 * materials; the materials XML is laid out by MedalLevelUpdataData. Icons that are not yet
 * available are recorded as pending and filled in later by Update_MedalIcon. MedalDataHander must
 * run before any click, because the lookups index the dictionaries directly.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;
using InterMsg;

public class Medal : MonoBehaviour {
    //brush
    public GameObject Res_MedalItem;
    //script
    [NonSerialized]
    public UIMsgReceive    mUiMsgReceive;
    
    /// <summary>
    /// Icon id of the selected medal's image while it is still waiting to load. MedalItem_Click and
    /// Update_MedalIcon reset it to 0 once a material has been applied.
    /// </summary>
    private int mIconUpdateIconID;
    /// <summary>
    /// Pending icon id for the best-variant image, cleared to 0 once applied. Update_MedalIcon also
    /// reads it to decide whether the main icon may overwrite mCurMedalIcon2.
    /// </summary>
    private int mIconUpdateBestIconID;

    public UISlider mMedalListSlider;
    public UILabel mHPNum, mDCNum, mMCNum, mSCNum, mMedalPower;
    public UILabel mCurMedalName, mMedalTips,mMedalTips2;
    public UILabel mNeedMedalName, mNeedMedalNum;
    public UILabel mNeedZhengQiName, mNeedZhengQiNum;
    public UILabel mNeedWuHunName, mNeedWuHunNum;

    public GameObject mMedalTipsObj;
    public GameObject mNeedMedalEnterTip;
    public GameObject mNeedZhengQiEnterTip;
    public GameObject mNeedWuHunEnterTip;

    public MedalNeedItem mNeedMedal;
    public MedalNeedItem mNeedZhengQi;
    public MedalNeedItem mNeedWuHun;

    public UITexture mCurMedalIcon;
    public UITexture mCurMedalIcon1;
    public UITexture mCurMedalIcon2;
    public UITexture mNextMedalIcon;

    public GameObject mCurMedalMode1;
    public GameObject mCurMedalMode2;

    public GameObject mMedalExpPanel;

    public GameObject mUpLevelTipsPanel;
    public Transform mMedalItemTarget;
    public Transform mMedalItemEquip;
    public UISprite mMedalButtonTitle;

    /// <summary>
    /// List rows keyed by medal type id. InitMedal rebuilds it, and MedalItem_Click indexes it
    /// directly, so a type id that is not listed throws.
    /// </summary>
    private Dictionary<int, MedalItem> mMedalItemList = new Dictionary<int, MedalItem>();
    /// <summary>
    /// Parsed entries keyed by type id. Add throws on a duplicate typeid, so each id may appear
    /// only once per reply.
    /// </summary>
    private Dictionary<int, MedalData> mMedalDataList = new Dictionary<int, MedalData>();
    /// <summary>
    /// Requirement-slot textures whose icon bytes were not available, mapped to the icon id that
    /// Update_MedalIcon should apply when that download arrives.
    /// </summary>
    private Dictionary<UITexture, int> mMedalUpdateIconList = new Dictionary<UITexture, int>();
    private string ImageFormat = ".png";
    /// <summary>
    /// Type id of the selected medal. The level-up request codes and the two tip-toggle methods all
    /// read it.
    /// </summary>
    private int mTargetMedalID = 0;
    public List<UISprite> mItemSprite = new List<UISprite>();
    public UIGrid mMedalItemPanel;
    public Int32 mMedalEnableLevel = 80012;
    public MedalEffect mMedalEffect;
    public Shader Item_Shader;
    /// <summary>
    /// True on the upgrade tab and false on the recast tab. It chooses the request codes, the
    /// button title sprite and which level is selected after a refresh.
    /// </summary>
    bool isMedal = true;
    public GameObject BtnXunZhang;
    public GameObject BtnRecast;
    public UISprite XunZhangSp;
    public UISprite RecastSp;
    public UISprite ShuoMingSp;
    public UISprite UpgradeSp;
    public UILabel HelpSM;
    SpringPanel mSpringPanel;

    static Dictionary<string, int> pu;
    static Dictionary<string, int> pw;
    
    //Start
    void Start () {
        // Rows in mItemSprite that are null are skipped rather than throwing.
        foreach (UISprite temp in mItemSprite)
        {
            if(temp != null)
                temp.atlas = Global.ItemAtlas;
        }
        // Opens on the upgrade tab and requests its list with code 100. The JiaZai loading object
        // stays visible until MedalDataHander hides it.
        Global.mInterClient.IconTalk("xunzhang", "", "100");
        mUiMsgReceive.JiaZai.SetActive(true);
        UIEventListener.Get(BtnXunZhang).onClick = ClickXunZhang;
        UIEventListener.Get(BtnRecast).onClick = ClickRecast;
    }
    /// <summary>
    /// On the recast tab, while a SpringPanel is animating the list, its target y is pinned to 120
    /// every frame, so the scroll settles there whatever target it was given.
    /// </summary>
    void Update()
    {
        if (!isMedal)
        {
            // The SpringPanel is looked up again each frame until one is found in the grid's
            // parents, then cached.
            if (mSpringPanel == null)
            {
                mSpringPanel = mMedalItemPanel.GetComponentInParent<SpringPanel>();
                
            }
            if (mSpringPanel != null)
            {
                if (mSpringPanel.enabled == true)
                {
                    mSpringPanel.target = new Vector3(mSpringPanel.target.x, 120, 0);
                }
            }
        }
    }
    /// <summary>
    /// Switches to the upgrade tab by swapping the two tab sprites and the help sprite, then
    /// requests the medal list again with code 100.
    /// </summary>
    void ClickXunZhang(GameObject go)
    {
        XunZhangSp.spriteName = "biapqian_a";
        RecastSp.spriteName = "biapqian_b";
        XunZhangSp.MakePixelPerfect();
        RecastSp.MakePixelPerfect();
        ShuoMingSp.spriteName = "xunzhangsm";
        isMedal = true;
        Global.mInterClient.IconTalk("xunzhang", "", "100");
    }
    /// <summary>
    /// Switches to the recast tab and requests its list with code 500. The title set here is
    /// replaced with "chongzhu" once MedalItem_Click runs on the new list.
    /// </summary>
    void ClickRecast (GameObject go)
    {
        XunZhangSp.spriteName = "biapqian_b";
        RecastSp.spriteName = "biapqian_a";
        XunZhangSp.MakePixelPerfect();
        RecastSp.MakePixelPerfect();
        ShuoMingSp.spriteName = "chongzhusm";
        isMedal = false;
        if (isMedal== false)
        {
            mMedalButtonTitle.spriteName = "duihuan";
        }
        Global.mInterClient.IconTalk("xunzhang", "", "500");
    }
    
    //勋章数据处理
    public void MedalDataHander(string param,bool isRecast)
    {
        // Drops the previous reply's entries, so the rows rebuilt by InitMedal come only from this
        // text.
        if (mMedalDataList != null)
        {
            mMedalDataList.Clear();
        }
        XmlDocument xmlDoc = new XmlDocument();
        // The "?_||xunzhang" marker is removed before parsing, because LoadXml rejects any text
        // around the XML.
        xmlDoc.LoadXml(param.Replace("?_||xunzhang", ""));
        XmlNodeList xmlNode = Global.SelectNodeFromXmlDocument(xmlDoc, "xzitem").ChildNodes;//遍历子节点
        foreach (XmlNode xn2 in xmlNode)
        {
            MedalData mData = new MedalData();
            // Only typeid, jpgl and jpid are read, and other attributes are ignored. A missing or
            // unparseable value leaves the field at 0, because TryParse writes 0 on failure.
            for (int i = 0; i < xn2.Attributes.Count; i++)
            {
                switch (xn2.Attributes[i].Name)
                {
                    case "typeid":
                        int.TryParse(xn2.Attributes[i].Value, out mData.mTypeID);
                        break;
                    case "jpgl":
                        // jpgl is a fraction: MedalItem_Click multiplies it by 100 for display, so
                        // 0.05 shows as 5%.
                        float.TryParse(xn2.Attributes[i].Value, out mData.mBest);
                        break;
                    case "jpid":
                        int.TryParse(xn2.Attributes[i].Value, out mData.mBestTypeID);
                        break;
                }
            }
            // Every entry from one reply gets the same flag. Later, MedalItem_Click uses it to
            // choose the 600-range or 300-range request code.
            mData.isRecast = isRecast;
            mMedalDataList.Add(mData.mTypeID, mData);//将元素添加到List中                
        }
        // Hides the loading object before the rows are built.
        mUiMsgReceive.JiaZai.SetActive(false);
        InitMedal();
    }
    //生成勋章item
    public void InitMedal()
    {
        // Tracks the lowest level, where level is the type id minus 80000. With entries 80003 to
        // 80010, minLevel ends at 3. With no entries it stays 100.
        int minLevel = 100;
        // The equipped marker may be parented under an old row by SetNextMedalData. It is moved
        // out first, so destroying the rows does not destroy it too.
        mMedalItemEquip.parent = mMedalItemPanel.transform.parent;
        if (mMedalItemList != null)
        {
            
            foreach (Transform child in mMedalItemPanel.GetChildList())
            {
                NGUITools.Destroy(child.gameObject);
            }
            
            mMedalItemList.Clear();
            mMedalItemPanel.repositionNow = true;
            mMedalItemPanel.Reposition();
            mMedalItemPanel.enabled = true;

            mMedalListSlider.value = 0;
        }
        GameObject item;
        MedalItem mMedalItem;
        foreach (MedalData data in mMedalDataList.Values)
        {
            // Each row is named after its type id and added to mMedalItemList under that id. Its
            // quality is read from mItemDesp2, which must already hold that type.
            item = Instantiate(Res_MedalItem);
            item.name = "MedalItem_" + data.mTypeID;
            item.transform.parent = mMedalItemPanel.transform;
            item.transform.localPosition = Vector3.zero;
            item.transform.localScale = Vector3.one;
            mMedalItem = item.GetComponent<MedalItem>();
            mMedalItem.Target = this;
            mMedalItem.mTypeId = data.mTypeID;
            
            if (data.mTypeID - 80000 < minLevel)
            {
                minLevel = data.mTypeID - 80000;
            }
            mMedalItem.SetQuality(mUiMsgReceive.Res_ItemEffect, Global.mInterClient.mItemDesp2[data.mTypeID].mQuality);
            mMedalItemList.Add(mMedalItem.mTypeId, mMedalItem);
            // Icon paths follow "data/i/" plus the converted icon id plus ".png". The same pattern
            // is rebuilt in Update_MedalIcon to match finished downloads.
            string path = "data/i/" + ToolsID2String.tran(Global.mInterClient.mItemDesp2[data.mTypeID].mIconID) + ImageFormat;

            byte[] iconBytes = Global.netload.LoadData(path, 6914);
            // When LoadData returns null, the row is left without a material. Update_MedalIcon
            // sets it later when a URL built the same way arrives.
            if (iconBytes != null)
            {
                Texture itemTexture = Global.byte2texture(iconBytes);
                if (itemTexture != null)
                {
                    Material mat = new Material(Item_Shader);
                    mat.mainTexture = itemTexture;
                    mMedalItem.BTexture.material = mat;
                }
            }
        }
        // Slot -16 holds the equipped medal. If it is present and the level to select is listed,
        // the medal tab selects the next level and the recast tab selects the equipped level
        // itself. Otherwise the lowest level is selected.
        if (Global.mInterClient.mMainCharacter.mItems.ContainsKey(-16) && mMedalItemList.ContainsKey(GetCurMedalType() + (isMedal ? 1 : 0)))
        {
            // Example: the equipped item is 81007, which GetCurMedalType reads as 80007. The
            // upgrade tab selects level 8 if 80008 is listed, and the recast tab selects level 7.
            if (isMedal == true)
            {
                SetNextMedalData(GetCurMedalType() - 80000 + 1);
            }
            else
            {
                SetNextMedalData(GetCurMedalType() - 80000);
            }
        }
        else
        {
            SetNextMedalData(minLevel);
        }
        // Counts are written only after every row exists, because SetMedalNum walks
        // mMedalItemList.
        SetMedalNum();

        // The grid is repositioned again so the new rows are laid out, and the slider returns to
        // the top.
        mMedalItemPanel.repositionNow = true;
        mMedalItemPanel.Reposition();
        mMedalItemPanel.enabled = true;

        mMedalListSlider.value = 0;
    }
    //  获取选中的勋章升级所需数据
    public void MedalLevelUpdataData(string param)
    {
        // All three requirement slots are hidden and blanked first. A slot missing from this reply
        // therefore stays hidden instead of showing the last selection.
        mNeedMedal.mTexture.material = null;
        mNeedZhengQi.mTexture.material = null;
        mNeedWuHun.mTexture.material = null;
        mNeedMedal.gameObject.SetActive(false);
        mNeedZhengQi.gameObject.SetActive(false);
        mNeedWuHun.gameObject.SetActive(false);
        mNeedMedalEnterTip.SetActive(false);
        mNeedZhengQiEnterTip.SetActive(false);
        mNeedWuHunEnterTip.SetActive(false);
        mNeedMedalName.text = "";
        mNeedMedalNum.text = "";
        mNeedZhengQiName.text = "";
        mNeedZhengQiNum.text = "";
        mNeedWuHunName.text = "";
        mNeedWuHunNum.text = "";
        // Pending requirement icons from the last selection are dropped, so a late download cannot
        // overwrite the new slots.
        mMedalUpdateIconList.Clear();

        int medalID = 0;
        int medalHaveNum = 0;

        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.LoadXml(param.Replace("?_||xunzhang", ""));
        // Only the attributes of the first root node are read.
        XmlNode xn = xmlDoc.ChildNodes[0];
        lock (Global.mInterClient.mItemDesp2)
        {
            // Order matters: medalID carries the id from cl_N to the cl_N_num that follows it.
            // With cl_1="80003" followed by cl_1_num="2", the owned count of 80003 is checked
            // against 2. If cl_N_num comes first, it is checked against the previous id.
            for (int i = 0; i < xn.Attributes.Count; i++)
            {
                switch (xn.Attributes[i].Name)
                {
                    case "cl_1":
                        int.TryParse(xn.Attributes[i].Value, out medalID);
                        mNeedMedal.gameObject.SetActive(true);
                        mNeedMedal.mTypeID = medalID;
                        // The coroutine runs only up to its first yield before returning, so it
                        // does its descriptor and icon work after this lock is released.
                        StartCoroutine(MedalLevelUpdataDataItemHander(medalID, mNeedMedalName, mNeedMedal,1));
                        break;
                    case "cl_1_num":
                        int.TryParse(xn.Attributes[i].Value, out medalHaveNum);
                        MedalLevelUpdataDataCheckItem(medalID, medalHaveNum, mNeedMedalNum, mNeedMedalEnterTip);
                        break;
                    case "cl_2":
                        int.TryParse(xn.Attributes[i].Value, out medalID);
                        // cl_2 fills the WuHun slot and cl_3 fills the ZhengQi slot, which is the
                        // reverse of the order the fields are declared in.
                        mNeedWuHun.gameObject.SetActive(true);
                        mNeedWuHun.mTypeID = medalID;
                        StartCoroutine(MedalLevelUpdataDataItemHander(medalID, mNeedWuHunName, mNeedWuHun,2));
                        break;
                    case "cl_2_num":
                        int.TryParse(xn.Attributes[i].Value, out medalHaveNum);
                        MedalLevelUpdataDataCheckItem(medalID, medalHaveNum, mNeedWuHunNum, mNeedWuHunEnterTip);
                        break;
                    case "cl_3":
                        int.TryParse(xn.Attributes[i].Value, out medalID);
                        mNeedZhengQi.gameObject.SetActive(true);
                        mNeedZhengQi.mTypeID = medalID;
                        StartCoroutine(MedalLevelUpdataDataItemHander(medalID, mNeedZhengQiName, mNeedZhengQi,3));
                        break;
                    case "cl_3_num":
                        int.TryParse(xn.Attributes[i].Value, out medalHaveNum);
                        MedalLevelUpdataDataCheckItem(medalID, medalHaveNum, mNeedZhengQiNum, mNeedZhengQiEnterTip);
                        break;
                }
            }
        }
    }
    //刷新勋章数量
    public void SetMedalNum()
    {

        // Each row's count is the number of bag slots 0 to 49 holding its type id or the same id
        // plus 1000, plus the equipped slot -16. Stack sizes are ignored.
        InterMsg.InterItem temp;
        int numTemp = 0;
        foreach (MedalItem medal in mMedalItemList.Values)
        {
            lock (Global.mInterClient.mMainCharacter.mItems)
            {
                numTemp = 0;
                for (int i = 0; i < 50; i++)
                {
                    if (Global.mInterClient.mMainCharacter.mItems.ContainsKey(i))
                    {
                        temp = Global.mInterClient.mMainCharacter.mItems[i];
                        // Example: for row 80005, bag slots holding 80005 and 81005 and an
                        // equipped 81005 give a count of 3.
                        if (temp.mTypeID == medal.mTypeId || temp.mTypeID == (medal.mTypeId + 1000))
                        {
                            numTemp += 1;
                        }
                    }
                }
                if (Global.mInterClient.mMainCharacter.mItems.ContainsKey(-16))
                {
                    temp = Global.mInterClient.mMainCharacter.mItems[-16];
                    if (temp.mTypeID == medal.mTypeId || temp.mTypeID - 1000 == medal.mTypeId)
                    {
                        numTemp += 1;
                    }
                }
            }
            // A count of zero shows an empty label rather than "0".
            if (numTemp == 0)
            {
                medal.mMedalNum.text = "";
            }
            else
            {
                medal.mMedalNum.text = numTemp.ToString();
            }
        }
    }
    //勋章升级所需  icon 名称
    private IEnumerator MedalLevelUpdataDataItemHander(int typeID,UILabel nameLabel,MedalNeedItem medalItem,int type=0,float wait =0)
    {        
        // With the default wait of 0 this yields once. It returns here later when an earlier
        // attempt scheduled a retry.
        yield return new WaitForSeconds(wait);
        // If the descriptor is not yet known, the else branch asks for it and starts a new attempt
        // 0.5 seconds later. This repeats until mItemDesp2 contains the id.
        if (Global.mInterClient.mItemDesp2.ContainsKey(typeID))
        {
            InterMsg.InterItemDef mItemDef = Global.mInterClient.mItemDesp2[typeID];
            // type picks the slot whose quality effect is set: 1 is the medal slot, 2 is WuHun and
            // 3 is ZhengQi. Any other value sets only the name and icon.
            switch (type)
            {
                case 1:
                    if (mNeedMedal != null)
                    {
                        mNeedMedal.SetQuality(mUiMsgReceive.Res_ItemEffect, mItemDef.mQuality);
                    }
                    break;
                case 2:
                    if (mNeedWuHun != null)
                    {
                        mNeedWuHun.SetQuality(mUiMsgReceive.Res_ItemEffect, mItemDef.mQuality);
                    }
                    break;
                case 3:
                    if (mNeedZhengQi != null)
                    {
                        mNeedZhengQi.SetQuality(mUiMsgReceive.Res_ItemEffect, mItemDef.mQuality);
                    }
                    break;
                
            }
            if (nameLabel != null)
            {
                nameLabel.text = mItemDef.mName;
            }
            string iconUrl = "data/i/" + ToolsID2String.tran(mItemDef.mIconID) + ImageFormat;

            byte[] iconBytes = Global.netload.LoadData(iconUrl, 6914);
            if (iconBytes != null)
            {
                Texture iconTexture = Global.byte2texture(iconBytes);
                if (iconTexture != null)
                {
                    Material mat = new Material(Item_Shader);
                    mat.mainTexture = iconTexture;
                    if (medalItem != null)
                    {
                        medalItem.mTexture.material = mat;
                    }
                    iconTexture = null;
                }
            }
            else
            {
                // Icon bytes are not available yet, so the slot's texture is registered for
                // Update_MedalIcon. Add throws if that texture is already registered.
                mMedalUpdateIconList.Add(medalItem.mTexture, mItemDef.mIconID);
            }

            StopCoroutine("MedalLevelUpdataDataItemHander");
        }
        else
        {
            Global.mInterClient.GetItemDesp(typeID, "");
            StartCoroutine(MedalLevelUpdataDataItemHander(typeID, nameLabel,medalItem,type, 0.5f));
        }
    }
    //勋章升级所需  name id
    private void MedalLevelUpdataDataCheckItem(int typeID, int needNum, UILabel numLabel, GameObject numEnterTip)
    {
        // Unlike SetMedalNum, this sums stack sizes (mZipNum) and matches only the exact type id,
        // without the +1000 variant. The equipped slot adds 1 on a match.
        InterMsg.InterItem temp;
        int numTemp = 0;
        lock (Global.mInterClient.mMainCharacter.mItems)
        {
            for (int i = 0; i < 50; i++)
            {
                //合并物品
                if (Global.mInterClient.mMainCharacter.mItems.ContainsKey(i))
                {
                    temp = Global.mInterClient.mMainCharacter.mItems[i];
                    if (temp.mTypeID == typeID)
                    {
                        numTemp += temp.mZipNum;
                    }
                }
            }
            if (Global.mInterClient.mMainCharacter.mItems.ContainsKey(-16))
            {
                temp = Global.mInterClient.mMainCharacter.mItems[-16];
                if (temp.mTypeID == typeID)
                {
                    numTemp += 1;
                }
            }
        }
        // Enough owned caps the display at the need: having 5 of 3 shows "3/3" and reveals the
        // enter tip. Having 1 of 3 shows "1/3". The tip is hidden again only when
        // MedalLevelUpdataData resets the slots.
        if (numTemp >= needNum)
        {
            numLabel.text = needNum + "/" + needNum;
            numEnterTip.SetActive(true);
        }
        else
        {
            numLabel.text = numTemp + "/" + needNum;
        }
    }
    //勋章升级成功
    public void LevelUpSucess(string medalLevel)
    {
        // The marker is removed and the rest is read as a level number, so unparseable text gives
        // level 0.
        int level = 0;
        int.TryParse(medalLevel.Replace("?_||xunzhang", ""),out level);
        SetNextMedalData(level);
        mMedalEffect.PlayEffect();
    }
    private void SetNextMedalData(int level)
    {
        // Level to type id: level 7 becomes 80007.
        int typeID = 80000 + level;

        // The equipped marker sits at offset (-40, 22) on the row of the equipped medal. It is
        // hidden when nothing is equipped or the equipped type has no row.
        if (Global.mInterClient.mMainCharacter.mItems.ContainsKey(-16))
        {
            if (mMedalItemList.ContainsKey(GetCurMedalType()))
            {
                mMedalItemEquip.gameObject.SetActive(true);
                mMedalItemEquip.parent = mMedalItemList[GetCurMedalType()].gameObject.transform;
                mMedalItemEquip.localPosition = new Vector3(-40f, 22f, 0);
                mMedalItemEquip.GetComponent<UISprite>().enabled = true;
            }
            else
            {
                mMedalItemEquip.gameObject.SetActive(false);
            }
        }
        else
        {
            mMedalItemEquip.gameObject.SetActive(false);
        }
        // Level 1 is always clicked directly. Other levels are clicked if listed. If not listed,
        // the upgrade tab falls back one level (80012 becomes 80011), while the recast tab still
        // clicks the requested id.
        if (typeID != 80001)
        {
            if (mMedalDataList.ContainsKey(typeID))
            {
                MedalItem_Click(typeID);
            }
            else
            {
                if (isMedal == true)
                {
                    MedalItem_Click(typeID-1);
                }
                else
                {
                    MedalItem_Click(typeID);
                }
            }
        }
        else
        {
            MedalItem_Click(80001);
        }

    }
    /// <summary>
    /// Reads the equipped medal's type and strips the 1000 offset. For example, 81007 becomes
    /// 80007. Callers must check that slot -16 exists first, because the lookup throws otherwise.
    /// </summary>
    private int GetCurMedalType()
    {
        int type = Global.mInterClient.mMainCharacter.mItems[-16].mTypeID;
        if (type > 81000)
        {
            type = type - 1000;
        }
        return type;
    }
    //点击勋章item
    public void MedalItem_Click(int typeid)
    {
        // Title sprite: the upgrade tab shows "shengji" except at level 1 (80001), which shows
        // "duihuan". The recast tab always shows "chongzhu".
        if (isMedal == true)
        {
            if (typeid != 80001)
            {
                mMedalButtonTitle.spriteName = "shengji";
            }
            else
            {
                mMedalButtonTitle.spriteName = "duihuan";
            }
        }
        else
        {
            mMedalButtonTitle.spriteName = "chongzhu";
        }
        mTargetMedalID = typeid;
        // The selection marker is parented under the clicked row at its origin, so it moves with
        // the row when the grid scrolls.
        MedalItem target = mMedalItemList[typeid];
        mMedalItemTarget.parent = target.gameObject.transform;
        mMedalItemTarget.localPosition = Vector3.zero;
        mMedalItemTarget.gameObject.SetActive(true);

        InterMsg.InterItemDef mItemDef = Global.mInterClient.mItemDesp2[typeid];
        // Damage stats are shown as a "min - max" pair from the descriptor.
        mHPNum.text = mItemDef.mMaxHp.ToString();
        mDCNum.text = mItemDef.mDC + " - " + mItemDef.mDCMax;
        mMCNum.text = mItemDef.mMC + " - " + mItemDef.mMCMax;
        mSCNum.text = mItemDef.mSC + " - " + mItemDef.mSCMax;
        mMedalPower.text = mItemDef.mComatEffectiveness.ToString();
        
        mCurMedalName.text = mItemDef.mName;

        // Both tip labels are shown and the tip object is hidden by default. The best-variant
        // block below may show the tip object again.
        mMedalTips.gameObject.SetActive(true);
        mMedalTips2.gameObject.SetActive(true);
        mMedalTipsObj.SetActive(false);
        // A positive mBest switches to the second layout and writes the chance as a percent. For
        // example, 0.05 becomes "5" through the "G7" format.
        if (mMedalDataList[typeid].mBest > 0)
        {
            mMedalTips.text = "重铸此勋章时" + (mMedalDataList[typeid].mBest * 100).ToString("G7") + "%几率可获得极品属性:";
            mCurMedalMode1.SetActive(false);
            mCurMedalMode2.SetActive(true);
        }
        else
        {
            mMedalTips.text = "";
            mCurMedalMode1.SetActive(true);
            mCurMedalMode2.SetActive(false);
        }

        // With a best variant, its mDoAction minus 7000 is shown as a percent, so 7015 shows
        // "15%". Values at or below 7000 hide the tip object. The power label is replaced with the
        // variant's value.
        if (mMedalDataList[typeid].mBestTypeID > 0)
        {
            InterMsg.InterItemDef mBestItemDef = Global.mInterClient.mItemDesp2[mMedalDataList[typeid].mBestTypeID];
            if (mBestItemDef.mDoAction - 7000 > 0)
            {
                mMedalTips2.text = (mBestItemDef.mDoAction - 7000) + "%";
                mMedalTipsObj.SetActive(true);
            }
            else
            {
                mMedalTips2.text = "";
                mMedalTipsObj.SetActive(false);
            }
            mMedalPower.text = mBestItemDef.mComatEffectiveness.ToString();

            // The best icon id stays pending unless its material is applied here. When the bytes
            // are not ready, Update_MedalIcon finishes the job.
            mIconUpdateBestIconID = mBestItemDef.mIconID;
            string path2 = "data/i/" + ToolsID2String.tran(mIconUpdateBestIconID) + ImageFormat;
            byte[] iconBytes2 = Global.netload.LoadData(path2, 6914);
            if (iconBytes2 != null)
            {
                Texture itemTexture2 = Global.byte2texture(iconBytes2);
                if (itemTexture2 != null)
                {
                    Material mat = new Material(Item_Shader);
                    mat.mainTexture = itemTexture2;
                    mCurMedalIcon2.material = mat;
                    mIconUpdateBestIconID = 0;
                }
            }
            
        }

        // The medal's own icon goes to the current, alternate and next textures at once. If its
        // bytes are not ready, the id stays pending.
        mIconUpdateIconID = mItemDef.mIconID;
        string path = "data/i/" + ToolsID2String.tran(mIconUpdateIconID) + ImageFormat;
        byte[] iconBytes = Global.netload.LoadData(path, 6914);
        if (iconBytes != null)
        {
            Texture itemTexture = Global.byte2texture(iconBytes);
            if (itemTexture != null)
            {
                Material mat = new Material(Item_Shader);
                mat.mainTexture = itemTexture;
                mCurMedalIcon.material = mat;
                mCurMedalIcon1.material = mat;
                mNextMedalIcon.material = mat;
                mIconUpdateIconID = 0;
            }
        }
        // Requests the material list. Example for 80005: a recast entry sends "605" (600 plus the
        // level), and any other entry sends "304" (300 plus the level minus one).
        if (mMedalDataList[typeid].isRecast == true)
        {
            Global.mInterClient.IconTalk("xunzhang", "", (typeid - 80000 + 600).ToString());
        }
        else
        {
            Global.mInterClient.IconTalk("xunzhang", "", (typeid - 80001 + 300).ToString());
        }
    }
    //点击item后拉滚动条到指定位置
    private void SetSlider()
    {
        // Only targets above 80003 that fall within the row count scroll. Example: 80008 with 10
        // rows gives 5 × 105 / 620 ≈ 0.847.
        if (mTargetMedalID > 80003 && mTargetMedalID < mMedalItemList.Count + 80000+1)
        {
            float param = (mTargetMedalID - 80003) * 105.0f / (62.0f * mMedalItemList.Count);

            // Any slide already running is stopped so two coroutines do not push the slider in
            // opposite directions.
            StopCoroutine("SliderMove");
            StartCoroutine("SliderMove", param);
            
        }
    }
    //经验进度条
    private IEnumerator SliderMove(float param)
    {
        // Moves the slider 0.02 per frame toward param. It snaps to param once within one step, so
        // going from 0 to 0.847 takes about 43 frames.
        float step = 0;
        if (param - mMedalListSlider.value > 0)
        {
            step = 0.02f;
        }
        else
        {
            step = -0.02f;
        }
        
        bool moveing = true;
        while (moveing)
        {
            if (Mathf.Abs(param - mMedalListSlider.value) < Mathf.Abs(step))
            {
                mMedalListSlider.value = param;
                moveing = false;
            }
            else
            {
                mMedalListSlider.value += step;
            }
            // Yielding a non-instruction value resumes the loop on the next frame.
            yield return false;
        }
    }
    //勋章icon下载完成
    public void Update_MedalIcon(string url)
    {
        string iconUrl;

        // The URL is rebuilt for every listed medal and compared with the finished download, so
        // all rows that share one icon are updated by a single download.
        foreach(int key in mMedalItemList.Keys)
        {
            if (Global.mInterClient.mItemDesp2.ContainsKey(key))
            {
                iconUrl = "data/i/" + ToolsID2String.tran(Global.mInterClient.mItemDesp2[key].mIconID) + ImageFormat;
                if (iconUrl == url)
                {
                    byte[] iconBytes = Global.netload.LoadData(iconUrl, 6914);
                    if (iconBytes != null)
                    {
                        Texture itemTexture = Global.byte2texture(iconBytes);
                        if (itemTexture != null)
                        {
                            Material mat = new Material(Item_Shader);
                            mat.mainTexture = itemTexture;
                            mMedalItemList[key].BTexture.material = mat;
                        }
                    }
                }
            }
        }
        // The selected medal's pending icon is applied to all its displays once its URL arrives,
        // and then it is cleared.
        if (mIconUpdateIconID != 0)
        {
            iconUrl = "data/i/" + ToolsID2String.tran(mIconUpdateIconID) + ImageFormat;
            if (iconUrl == url)
            {
                byte[] iconBytes = Global.netload.LoadData(iconUrl, 6914);
                if (iconBytes != null)
                {
                    Texture itemTexture = Global.byte2texture(iconBytes);
                    if (itemTexture != null)
                    {
                        Material mat = new Material(Item_Shader);
                        mat.mainTexture = itemTexture;
                        mCurMedalIcon.material = mat;
                        mCurMedalIcon1.material = mat;
                        // The best-variant slot keeps its own icon once that has been applied.
                        if (mIconUpdateBestIconID != 0)
                        {
                            mCurMedalIcon2.material = mat;
                        }
                        mNextMedalIcon.material = mat;
                        mIconUpdateIconID = 0;
                    }
                }
            }
        }
        // The best-variant icon is handled separately, so a download for either id fills the right
        // texture.
        if (mIconUpdateBestIconID != 0)
        {
            iconUrl = "data/i/" + ToolsID2String.tran(mIconUpdateBestIconID) + ImageFormat;
            if (iconUrl == url)
            {
                byte[] iconBytes = Global.netload.LoadData(iconUrl, 6914);
                if (iconBytes != null)
                {
                    Texture itemTexture = Global.byte2texture(iconBytes);
                    if (itemTexture != null)
                    {
                        Material mat = new Material(Item_Shader);
                        mat.mainTexture = itemTexture;
                        mCurMedalIcon2.material = mat;
                        mIconUpdateBestIconID = 0;
                    }
                }
            }
        }
        int iconIDTemp = 0;
        // The keys are copied into a list first because entries are removed inside the loop.
        // Removing from a Dictionary while enumerating it would throw.
        List<UITexture> list = new List<UITexture>(mMedalUpdateIconList.Keys);
        for (int i = 0; i < list.Count; i++)
        {
            iconIDTemp = mMedalUpdateIconList[list[i]];
            iconUrl = "data/i/" + ToolsID2String.tran(iconIDTemp) + ImageFormat;

            if (iconUrl == url)
            {
                byte[] iconBytes = Global.netload.LoadData(iconUrl, 6914);
                if (iconBytes != null)
                {
                    Texture itemTexture = Global.byte2texture(iconBytes);
                    if (itemTexture != null)
                    {
                        Material mat = new Material(Item_Shader);
                        mat.mainTexture = itemTexture;
                        list[i].material = mat;
                        mMedalUpdateIconList.Remove(list[i]);
                        itemTexture = null;
                    }
                }
            }
        }
    }
    //显示勋章tips
    public void MedalItemTip(int typeID)
    {
        // Opens the shared item tip panel for the given type.
        mUiMsgReceive.itemTipPanel.Init(null, typeID, "", true, true, -1);
    }
    //进入勋章升级
    public void MedalLevelUp()
    {
        // If the first requirement's name contains "极品", the confirmation panel is shown before
        // anything is sent. Otherwise the request goes out at once.
        if (mNeedMedalName.text.IndexOf("极品") != -1)
        {
            mUpLevelTipsPanel.SetActive(true);
        }
        else
        {
            EnterMedalLevelUp();
        }
    }
    //自动购买后进入勋章升级
    public void EnterMedalLevelUp()
    {
        if (isMedal == true)
        {
            // Example for 80005: the upgrade tab sends "404" (400 plus the level minus one), and
            // the recast tab sends "505" (500 plus the level). The confirmation panel is then
            // closed either way.
            Global.mInterClient.IconTalk("xunzhang", "", (mTargetMedalID - 80001 + 400).ToString());
        }
        else
        {
            Global.mInterClient.IconTalk("xunzhang", "", (mTargetMedalID - 80000 + 500).ToString());
        }
        CloseMedalLevelUp();
    }
    //关闭升级tips
    public void CloseMedalLevelUp()
    {
        mUpLevelTipsPanel.SetActive(false);
    }
    public void  ShowExp()
    {
        // The help text matches the active tab and is shown in mMedalExpPanel.
        if (isMedal == true)
        {
            HelpSM.text = "勋章规则:\n1、勋章升级成功率为100%。\n2、正气令牌可通过怪物掉落、游戏活动、商城购买等多种途径获取。\n3、特殊材料“武魂”可通过击杀勇士之魂获得。\n4、勋章升级需要消耗特殊材料“武魂”时，升级勋章将有10%\n几率获得附带极品属性的勋章，名称后缀为“·极品”。\n5、升级附带极品属性的勋章至下一级时，极品属性不会被继承。";
        }
        else
        {
            HelpSM.text = "重铸说明：\n1、重铸可以使高级普通勋章获得极品属性，不同等级的勋章的重铸\n成功几率不同。\n2、七级及以上普通勋章才可以被重铸。\n3、重铸需要消耗一枚“三级锋芒勋章·极品”和多枚“三级锋芒勋章”。\n4、重铸失败时高级普通勋章不会消失。";
        }
        mMedalExpPanel.SetActive(true);
    }
    public void CloseExp()
    {
        mMedalExpPanel.SetActive(false);
    }
    public void ShowMedalTips()
    {
        // Swaps the power label to the best variant. This needs the selected entry's mBestTypeID
        // to be present in mItemDesp2.
        InterMsg.InterItemDef mItemDef = Global.mInterClient.mItemDesp2[mMedalDataList[mTargetMedalID].mBestTypeID];
        mMedalPower.text = mItemDef.mComatEffectiveness.ToString();
        mMedalTips.gameObject.SetActive(true);
        mMedalTipsObj.gameObject.SetActive(true);
        
    }
    public void CloseMedalTips()
    {
        // Restores the selected medal's own power value and hides both tip elements.
        InterMsg.InterItemDef mItemDef = Global.mInterClient.mItemDesp2[mTargetMedalID];
        mMedalPower.text = mItemDef.mComatEffectiveness.ToString();
        mMedalTips.gameObject.SetActive(false);
        mMedalTipsObj.gameObject.SetActive(false);
        
    }
    public void ClickSound()
    {
        Global.OpenCloseSound();
    }
}

/// <summary>
/// One entry from the list XML: mTypeID comes from typeid, mBest is the jpgl fraction and
/// mBestTypeID comes from jpid. isRecast is the flag passed to MedalDataHander with that reply.
/// </summary>
public class MedalData
{
    public int mTypeID;
    public float mBest;
    public int mBestTypeID;
    public float mAddNum;
    public bool isRecast;
}
