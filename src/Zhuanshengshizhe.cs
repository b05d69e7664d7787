/*
 * Drives an NPC rebirth dialog panel built on NGUI widgets. setMessage takes the parsed server
 * dialog and reads requirement numbers from its `<value>` section into the string fields, which
 * initData formats into labels. It then reads item ids from the `<item>` section, binding each id
 * in order to a preset texture slot and frame. Icons load at once when the item description is
 * already in mItemDesp2; otherwise the id is requested and queued in mWaitDefList, which the
 * WaitItemDef coroutine polls. Reborn and the item-tip handlers read _xmlDataParse and ItemID, so
 * they only act after setMessage has filled them.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using InterMsg;
/// <summary>
/// 飞升师者
/// </summary>
public class Zhuanshengshizhe : MonoBehaviour 
{
    /// <summary>
    /// 信息
    /// </summary>
    public string helpcontent = string.Empty;
	//标题
	public UISprite Title;
	//按钮
	public UISprite Button;
	//帮助按钮
	public UISprite HelpButton;
	//美人
	public UITexture Nv;
	//金钱
	public UILabel GoldLabel;
	//转生丹
	public UILabel ZhuanshengdanLabel;
	//神妙丸
	public UILabel ShenmiaowanLabel;
    //帮助信息文本
    public UILabel HelpLabel;
    //帮助界面
    public GameObject helpPenal;
    //content界面
    public GameObject content;
    //没达到要求的界面
    public UILabel completed;


    /// <summary>
    /// Kept from the last setMessage call so that Reborn can read mCurNpcID from it.
    /// </summary>
    [System.NonSerialized]
    public XmlDataParse _xmlDataParse;
    //服务端发过来的解析字段
    public string message;
    //需要等级
    public string needLevel;
    //需要货币
    public string needMoney;
    //拥有的神妙丸
    public string haveSMW;
    //需要的神妙丸
    public string needSMW;
    //拥有的转生丹
    public string haveZSD;
    //需要的转生丹
    public string needZSD;

    /// <summary>
    /// 用于贴图的材质
    /// </summary>
    public Shader IconShader;
    
    /// <summary>
    /// 转生丹、神妙丸套装滚动条
    /// </summary>
    public UIScrollBar Scroll;

    /// <summary>
    /// 记录转生丹、神妙丸物品ID
    /// </summary>
    private List<int> ItemID=new List<int>();

    /// <summary>
    /// 图片格式
    /// </summary>
    private string ImageFormat = ".png";

    /// <summary>
    /// 根据物品id将图片进行分类
    /// </summary>
    private Dictionary<int, UITexture> mItemTextures = new Dictionary<int, UITexture>();

    /// <summary>
    /// 每个物品的框框
    /// </summary>
    private Dictionary<int, UISprite> mItemEffect = new Dictionary<int, UISprite>();

    /// <summary>
    /// 等待资源下载装备队列
    /// </summary>
    private List<int> mWaitDefList = new List<int>();

    /// <summary>
    /// 转生丹神妙丸集合
    /// </summary>
    public List<UITexture> mTextures = new List<UITexture>();
    /// <summary>
    /// 装备特效
    /// </summary>
    public List<UISprite> mEffects = new List<UISprite>();

    /// <summary>
    /// 滚动时锁定大小
    /// </summary>
    public bool LockingSize = true;

    // Use this for initialization
    void Start()
    {
        // The flag selects which texture resource is loaded and the scale and position it is
        // placed at; both branches resize the widget to the texture first.
        if (config.SongShen)
        {
            Nv.mainTexture = Global.TextAssetToTexture("Women/nan_2");
            Nv.MakePixelPerfect();
            Nv.transform.localScale = Vector3.one;
            Nv.transform.localPosition = new Vector3(-470, -255, 0);
        }
        else
        {
            Nv.mainTexture = Global.TextAssetToTexture("Women/nv_2");
            Nv.MakePixelPerfect();
            Nv.transform.localScale = new Vector3(0.8f, 0.8f, 1);
            Nv.transform.localPosition = new Vector3(-575, -282, 0);
        }

    }

    // Update is called once per frame
    void Update()
    {
        // Runs every frame, so while LockingSize is true any change to the bar size is overwritten
        // with 0.19 on the next frame. The flag below is set every frame whether or not the size
        // is locked.
        if (LockingSize)
        {
            Scroll.barSize = 0.19f;
        }
        Scroll.Velvovan_IsChange = true;
    }
    /// <summary>
    /// 设置收到解析以后的文本
    /// </summary>
    /// <param name="_XmlDataParse"></param>
    public void setMessage(XmlDataParse _XmlDataParse)
    {
        //现实转生丹神妙丸前需要先清空物品ID
        ItemID.Clear();
        // The slot maps are rebuilt from the new message, so entries from a previous message must
        // not survive. mWaitDefList is not cleared here.
        mItemTextures.Clear();
        mItemEffect.Clear();
        if (message != null)
        {
            // From here on, message holds the dialog HTML of the new parse result.
            this._xmlDataParse = _XmlDataParse;
            message = _xmlDataParse.mDialogHtml;
            // Only texts containing this word switch the sprites to the alternate set; otherwise
            // the sprites set on the prefab stay. MakePixelPerfect resizes each sprite to its new
            // image.
            if (message.Contains("飞升"))
            {
                Title.spriteName = "feishengshizhe";
                Button.spriteName = "fenshengan";
                HelpButton.spriteName = "feushengshuoming";
                Title.MakePixelPerfect();
                Button.MakePixelPerfect();
                HelpButton.MakePixelPerfect();

            }
            int valueIndex=-1;
            int valueEndIndex = 0;
            int itemIndex = -1;
            int itemEndIndex = -1;
            

            // Only a message that has both value tags is treated as a requirement list. Without
            // them, the whole text goes to the completed label instead.
            valueIndex=message.IndexOf("<value>");
            valueEndIndex = message.IndexOf("</value>");
            string content = string.Empty;
            if (valueIndex != -1 && valueEndIndex != -1)
            {
                // The offset 7 is the length of "<value>". For example,
                // "<value>80,5000000,1,2,0,1</value>" gives "80,5000000,1,2,0,1". The indexing
                // below then needs at least six comma-separated fields.
                content = message.Substring(valueIndex + 7, valueEndIndex - valueIndex - 7);
                string[]data=content.Split(',');
                needLevel= data[0];
                needMoney= data[1];
                haveSMW= data[2];
                needSMW= data[3];
                haveZSD= data[4];
                needZSD= data[5];
                // Must come after the six assignments above, because the label formatters parse
                // these strings.
                initData();
                //解析物品
                itemIndex = message.IndexOf("<item>");
                itemEndIndex = message.IndexOf("</item>");
                // The offset 6 is the length of "<item>". The item section is read only inside the
                // value branch, so a message with values must also carry item tags.
                content = message.Substring(itemIndex + 6, itemEndIndex - itemIndex - 6);

                string[] items=content.Split(',');
                
                int id = 0;
                string[] itm;
                for (int i = 0; i < items.Length; i++)
                {
                    // The id is the part after the first underscore, so "x_1001" yields 1001. If
                    // parsing fails, TryParse sets id to 0.
                    itm= items[i].Split('_');
                    int.TryParse(itm[1], out id);
                    ItemID.Add(id);
                    // The i-th item takes the i-th texture and frame, so the message must not list
                    // more items than mTextures and mEffects hold. An id listed twice keeps the later.
                    mItemTextures[id] = mTextures[i];
                    mItemEffect[id] = mEffects[i];
                    // Every access to mItemDesp2 in this class is made under a lock on that
                    // dictionary.
                    lock (Global.mInterClient.mItemDesp2)
                    {
                        if (Global.mInterClient.mItemDesp2.ContainsKey(id))
                        {
                            //物品id转换
                            content = ToolsID2String.tran(Global.mInterClient.mItemDesp2[id].mIconID);
                            content = "data/i/" + content + ImageFormat;
                            // SetItemTexture scans every slot mapped so far and fills each one
                            // whose icon path equals this path.
                            SetItemTexture(content);
                        }
                        else
                        {
                            // This asks the client for the description and leaves the id for
                            // WaitItemDef to finish.
                            Global.mInterClient.GetItemDesp(id, string.Empty);
                            mWaitDefList.Add(id);
                        }
                    }
                }


                // The coroutine starts only when at least one id is still waiting for its
                // description.
                if (mWaitDefList.Count > 0)
                {
                    StartCoroutine(WaitItemDef());
                }

                //保存帮助信息
                itemIndex = message.IndexOf("<loccal save>");
                itemEndIndex = message.IndexOf("</loccal save>");
                // The offset 13 is the length of "<loccal save>". This text replaces any help text
                // set earlier through setHelpContent.
                helpcontent = message.Substring(itemIndex + 13, itemEndIndex - itemIndex - 13);

                // The help text is shown in a label, so `<br>` markers become real line breaks.
                helpcontent = TipStringHander(helpcontent);

            }
            else
            {
                // In this branch the panel shows only the raw message and hides the requirement
                // content.
                completed.text = message;
                completed.gameObject.SetActive(true);
                this.content.SetActive(false);
            }
        }
    }



    /// <summary>
    /// 文字信息换行处理
    /// </summary>
    /// <param name="desp"></param>
    /// <returns></returns>
    private string TipStringHander(string desp)
    {
        // Null or empty input is returned unchanged.
        if (!string.IsNullOrEmpty(desp))
        {
            desp = desp.Replace("<br>", "\n");
        }
        return desp;
    }

    /// <summary>
    /// 资源等待
    /// </summary>
    /// <returns></returns>
    private IEnumerator WaitItemDef()
    {
        string url = string.Empty;
        while (mWaitDefList.Count > 0)
        {
            // The list is walked backwards so that RemoveAt(i) does not shift the entries still to
            // be visited.
            for (int i = mWaitDefList.Count - 1; i >= 0; i--)
            {
                lock (Global.mInterClient.mItemDesp2)
                {
                    if (Global.mInterClient.mItemDesp2.ContainsKey(mWaitDefList[i]))
                    {

                        url = ToolsID2String.tran(Global.mInterClient.mItemDesp2[mWaitDefList[i]].mIconID);
                        url = "data/i/" + url + ImageFormat;
                        SetItemTexture(url);
                        mWaitDefList.RemoveAt(i);
                    }
                    else
                    {
                        //1.再取一次
                        Global.mInterClient.GetItemDesp(mWaitDefList[i], string.Empty);
                    }
                }
            }
            // Each pass either resolves a pending id or requests it again. Passes repeat every
            // half second until the list is empty.
            yield return new WaitForSeconds(0.5f);
        }
    }

    /// <summary>
    /// Given an icon path, finds each mapped item whose own icon path matches it. For each match it
    /// loads the image, gives that slot a new material using IconShader, and sets the quality
    /// frame. Items that share an icon are all filled by one call.
    /// </summary>
    public void SetItemTexture(string url)
    {
        foreach (int itemID in mItemTextures.Keys)
        {
            lock (Global.mInterClient.mItemDesp2)
            {
                if (Global.mInterClient.mItemDesp2.ContainsKey(itemID))
                {
                    //获取物品ID
                    string temp = ToolsID2String.tran(Global.mInterClient.mItemDesp2[itemID].mIconID);
                    temp = "data/i/" + temp + ImageFormat;
                    if (temp == url)
                    {
                        // If no data or no texture comes back, the slot keeps its previous
                        // material and frame.
                        byte[] _Data = Global.netload.LoadData(temp, 15872);
                        if (_Data != null)
                        {
                            Texture _Texture = Global.byte2texture(_Data);
                            if (_Texture != null)
                            {
                                Material ItemIconMaterial = new Material(IconShader);
                                ItemIconMaterial.mainTexture = _Texture;
                                mItemTextures[itemID].material = ItemIconMaterial;
                                if (mItemEffect.ContainsKey(itemID))
                                {
                                    // The frame atlas is taken from the UIMsgReceive component
                                    // before the sprite name is chosen.
                                    mItemEffect[itemID].atlas = Global.uiMsgReceive.GetComponent<UIMsgReceive>().Res_ItemEffect;
                                    // Quality values 1 to 5 map to the frames Blue, Purple,
                                    // Yellow, Orange and Red, each shown only while its DisplayMap
                                    // flag is on. A flag that is off, or any other quality value,
                                    // clears the frame.
                                    switch (Global.mInterClient.mItemDesp2[itemID].mQuality)
                                    {
                                        case 1:
                                            if (DisplayMap.mBlueEffectFlag)
                                            {
                                                mItemEffect[itemID].spriteName = "Blue";
                                            }
                                            else
                                            {
                                                mItemEffect[itemID].spriteName = string.Empty;
                                            }
                                            break;
                                        case 2:
                                            if (DisplayMap.mPurpleEffectFlag)
                                            {
                                                mItemEffect[itemID].spriteName = "Purple";
                                            }
                                            else
                                            {
                                                mItemEffect[itemID].spriteName = string.Empty;
                                            }
                                            break;
                                        case 3:
                                            if (DisplayMap.mGoldenEffectFlag)
                                            {
                                                mItemEffect[itemID].spriteName = "Yellow";
                                            }
                                            else
                                            {
                                                mItemEffect[itemID].spriteName = string.Empty;
                                            }
                                            break;
                                        case 4:
                                            if (DisplayMap.mOrangeEffectFlag)
                                            {
                                                mItemEffect[itemID].spriteName = "Orange";
                                            }
                                            else
                                            {
                                                mItemEffect[itemID].spriteName = string.Empty;
                                            }
                                            break;
                                        case 5:
                                            if (DisplayMap.mRedEffectFlag)
                                            {
                                                mItemEffect[itemID].spriteName = "Red";
                                            }
                                            else
                                            {
                                                mItemEffect[itemID].spriteName = string.Empty;
                                            }
                                            break;
                                        default:
                                            mItemEffect[itemID].spriteName = string.Empty;
                                            break;
                                    }
                                }
                                _Texture = null;
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// 初始化信息
    /// </summary>
    private void initData()
    {
        // Each call writes its own label from the strings set in setMessage, so their order does
        // not matter.
        InitGold();
        InitShenmiaowan();
        InitZhuanshengdan();
    }
    /// <summary>
    /// 关闭界面
    /// </summary>
    public void close()
    {
        // Closing is requested by sending a message of type 15873 through the "uiToui" receiver,
        // not by deactivating this object.
        InterSource.Msgparam param = new InterSource.Msgparam();
        param.msgType = 15873;
        Global.mUIReceive.SendMessage("uiToui", param);
    }
    /// <summary>
    /// 点击帮助按钮
    /// </summary>
    public void Help()
    {
        // Toggles the help panel and refreshes its text from helpcontent each time.
        helpPenal.SetActive(!helpPenal.activeSelf);
        HelpLabel.text = helpcontent;
    }
    /// <summary>
    /// 取消帮助界面
    /// </summary>
    public void CancleHelp()
    {
        helpPenal.SetActive(false);
    }

    /// <summary>
    /// 设置帮助文本信息 在实例化时进行设置，因为这种情况很少出现
    /// </summary>
    /// <param name="zhuanshenshuoming"></param>
    public void setHelpContent(string zhuanshenshuoming)
    {
        // The leading newline is added here only; setMessage later overwrites helpcontent without
        // it.
        helpcontent = "\n" + zhuanshenshuoming;
    }

    /// <summary>
    /// 转生
    /// </summary>
    public void Reborn()
    {
        // While the help label is visible, pressing the button only closes help and sends nothing.
        if (HelpLabel.gameObject.activeInHierarchy)
        {
            CancleHelp();
            return;
        }
        // This lookup uses the NPC id from the last parse result, so it needs setMessage to have
        // run first. A missing NPC is handled the same way as one that is too far away.
        DisplayObjectPlayer npc = DisplayMap.mLayerMid.find_object((uint)(_xmlDataParse.mCurNpcID)) as DisplayObjectPlayer;
        if (npc != null)
        {
            // The player must be within 5 logic units of the NPC on each axis. For example, a
            // player at (10,3) and an NPC at (16,3) gives a difference of 6, so the alert shows
            // and the panel closes.
            if (Mathf.Abs(DisplayMap.mTarget.mLogicPositionX - npc.mLogicPositionX) > 5 ||
                Mathf.Abs(DisplayMap.mTarget.mLogicPositionY - npc.mLogicPositionY) > 5)
            {
                Global.Alert("距离太远了！");
                close();
                return;
            }
        }
        else
        {
            Global.Alert("距离太远了！");
            close();
            return;
        }
        if (!HelpLabel.gameObject.activeInHierarchy)
        {
            // Sends the "reborn" talk request to the NPC.
            Global.mInterClient.NpcTalk(_xmlDataParse.mCurNpcID, "reborn");
        }

    }
    /// <summary>
    /// 初始化金钱
    /// </summary>
    private void InitGold()
    {
        // The amount is split into whole units of 100000000 (e) and of 10000 in the remainder (w).
        // For example, 250030000 gives e=2 and w=5003, so the text is "2E5003W". An amount of
        // 100000000 gives "1E", 50000 gives "5W", and 9999 gives "0W".
        int e;
        int w;
        int g;
        int.TryParse(needMoney, out g);
        e = g / 100000000;
        w = (g % 100000000) / 10000;
        string s = string.Empty;
        if (e > 0 && w > 0)
        {
            s = e + "E" + w + "W";
        }
        else if (e > 0)
        {
            s = e + "E";
        }
        else
        {
            s = w + "W";
        }
        // The text is wrapped in NGUI colour tags for yellow.
        GoldLabel.text = "[ffff00]" + s + "[-]";
    }
    /// <summary>
    /// 初始化神秒碗
    /// </summary>
    private void InitShenmiaowan()
    {
        int have;
        int.TryParse(haveSMW, out have);
        int need;
        int.TryParse(needSMW, out need);
        // The owned count is green when it covers the need and red otherwise. For example, have 1
        // and need 2 gives "[ff0000]1[-][00ff00] / 2[-]".
        string haveColor = (have >= need) ? "[00ff00]" : "[ff0000]";
        ShenmiaowanLabel.text = haveColor + have + "[-][00ff00] / " + need + "[-]";
    }
    /// <summary>
    /// 初始化转生蛋
    /// </summary>
    private void InitZhuanshengdan()
    {
        int have;
        int.TryParse(haveZSD, out have);
        int need;
        int.TryParse(needZSD, out need);
        string haveColor = (have >= need) ? "[00ff00]" : "[ff0000]";
        ZhuanshengdanLabel.text = haveColor + have + "[-][00ff00] / " + need + "[-]";
    }
    /// <summary>
    /// 点击神秒碗转生图标显示物品tip
    /// </summary>
    public void shenmiaowanInfo()
    {
        // Shows the tip for the first parsed item id. Nothing happens if no items were parsed.
        if (ItemID.Count>0)
        {
            Global.mUIReceive.GetComponent<UIMsgReceive>().itemTipPanel.Init(null, ItemID[0],string.Empty, true, true, -1);
        }
    }

    /// <summary>
    /// 点击转生丹图标显示物品tip
    /// </summary>
    public void zhuanshengdanInfo()
    {
        // Uses the second parsed item id, so the message needs at least two items.
        if (ItemID.Count > 1)
        {
            Global.mUIReceive.GetComponent<UIMsgReceive>().itemTipPanel.Init(null, ItemID[1],string.Empty, true, true, -1);
        }
    }
}
