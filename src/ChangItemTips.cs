/*
 * Offers to equip a bag item and equips it by itself after a countdown. AddChangItemTip builds a
 * slot from ItemPrefab and finds the bag item from the message's position and type ID. It fills in
 * the name, combat value, colour and icon from the item definition, then starts the countdown that
 * FixedUpdate drives. If the definition is not loaded yet, it requests it, and a coroutine retries
 * through RefreshItemDef every 0.5 s. Equipping, whether by click or on timeout, sends the use
 * request and then CloseChange. CloseChange posts the close message, removes the position from
 * ChatMessage.ItemList and clears ChatMessage.isChangItem, which Start sets.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using InterMsg;
using InterSource;

public class ChangItemTips : MonoBehaviour {

    public UISprite XuanZhong;
    public UILabel ZHANDOULI;
    public UILabel NAME;
    public UILabel TIME;
    public Shader Item_Shader;
	public GameObject ItemPrefab;
	[NonSerialized]
	public UIMsgReceive _UIMsgReceive;
	public int position;
	public int typeID;
	private InterItem It;
	/// <summary>
	/// Countdown state: the flag turns it on, cTime gathers real seconds within the current step,
	/// and TimeCount counts the finished steps.
	/// </summary>
	private bool StartCountTime = false;
	private SevenDayItem Items;
	private float cTime=0;
    private float mTime;
	private int TimeCount = 0;

    /// <summary>
    /// One material per icon path, shared by every slot that this tip loads.
    /// </summary>
    Dictionary<string, Material> ItemMat = new Dictionary<string, Material>();
    /// <summary>
    /// The highlight frame index, cycled from 1 to 4.
    /// </summary>
    private int ShinePicState = 1;
    public List<UISprite> mItemSprite = new List<UISprite>(); // 须修改的 UISprite 对象

    private void Start()
    {
        // Null entries in the list are skipped.
        foreach (UISprite a in mItemSprite)
        {
            if (a != null)
            {
                a.atlas = Global.ItemAtlas;
            }
        }

        ChatMessage.isChangItem = true;
    }

    private void FixedUpdate()
	{
        // Inside FixedUpdate, deltaTime is the fixed step. Dividing it by timeScale turns it into
        // real seconds, so slow motion does not stretch the animation.
        mTime += Time.deltaTime / Time.timeScale;
        if (mTime >= 0.2f)
        {
            mTime = 0;
            ShinePicState++;
            // The frame runs 1, 2, 3, 4, 1, which selects the sprite names "0001" to "0004", one
            // every 0.2 s.
            if (ShinePicState > 4) { ShinePicState = 1; }
            if (XuanZhong != null)
            {
                XuanZhong.spriteName = "000" + ShinePicState;
            }
        }
		if(StartCountTime == true)
		{
			cTime+=Time.deltaTime/Time.timeScale;
			// Each full second adds one step. Steps 1 to 5 show 4 down to 0, and step 6 clears the
			// text and equips the item, so equipping comes about six seconds after
			// AddChangItemTip. Step 6 also resets TimeCount and turns the countdown off, so it
			// fires only once.
			if(TimeCount < 6 && cTime>= 1)
			{
				cTime = 0;
				TimeCount += 1;
				switch(TimeCount)
				{
				    case 1:
					     TIME.text = "[00ff00]4[-] 秒后自动装备";
						break;
					case 2:
						TIME.text = "[00ff00]3[-] 秒后自动装备";
						break;
					case 3:
						TIME.text = "[00ff00]2[-] 秒后自动装备";
						break;
					case 4:
						TIME.text = "[00ff00]1[-] 秒后自动装备";
						break;
					case 5:
						TIME.text = "[00ff00]0[-] 秒后自动装备";
						break;
					case 6:
						TIME.text = "";
						TimeCount = 0;
						StartCountTime = false;
						ChangeItem_Click();
						break;
				}
			}
		}
	}

    public void AddChangItemTip(object msg)
	{
		// Each call makes a new slot as a child of this object, at a fixed local position.
		GameObject item=GameObject.Instantiate(ItemPrefab);
		item.transform.parent = this.gameObject.transform;
        	item.transform.localScale = Vector3.one;
		item.transform.localPosition = new Vector3(-185,0,-1);
		SevenDayItem _SevenDayItem=item.GetComponent<SevenDayItem>();
		
		_SevenDayItem.init(this.gameObject);
		
		// msg must be a Msgparam whose param is a boxed int holding the bag position. Its
		// msgDirection carries the type ID.
		position=(int)((InterSource.Msgparam)msg).param;
		typeID = ((InterSource.Msgparam)msg).msgDirection;
        lock (Global.mInterClient.mMainCharacter.mItems)
        {
            foreach (object value in Global.mInterClient.mMainCharacter.mItems.Values)
            {
                InterItem item1 = value as InterItem;
                // When no item matches both values, It keeps its earlier value, which is null
                // after CloseChange. Item_Click then skips the tip panel.
                if (item1.mTypeID == typeID && item1.mPosition == position)
                {
                    It = item1;
                    break;
                }
            }
        }
		
		// The countdown starts even when the definition is still missing.
		StartCountTime = true;
		
		bool isLoadDef=false;
	   	lock(Global.mInterClient.mItemDesp2)
		{	
			if(Global.mInterClient.mItemDesp2.ContainsKey(typeID))
			{
				isLoadDef=true;
				_SevenDayItem.Pos=typeID;
				Items=_SevenDayItem;
				
				Texture2D t = null;
				NAME.text = Global.mInterClient.mItemDesp2[typeID].mName;
				ZHANDOULI.text = "+" + Global.mInterClient.mItemDesp2[typeID].mComatEffectiveness;

                string TexPath = ToolsID2String.tran(Global.mInterClient.mItemDesp2[typeID].mIconID); 

				_SevenDayItem.ItemEffect.atlas = _UIMsgReceive.Res_ItemEffect;
				_SevenDayItem.OpenEffect = true;
				_SevenDayItem.StartLoading = true;
				// The int overload of Random.Range excludes the upper bound, so the effect ID is 0
				// to 3.
				_SevenDayItem.mEffectID = UnityEngine.Random.Range(0,4);
                // Qualities 1 to 5 each set a name colour, and they set an effect colour only when
                // that colour's DisplayMap flag is on. Any other quality turns the effect off and
                // leaves the name white.
                switch (Global.mInterClient.mItemDesp2[typeID].mQuality)
                {
					case 1:
						if(DisplayMap.mBlueEffectFlag)
						{
							_SevenDayItem.EffectColor  = "Blue";
						}
						else
						{
							_SevenDayItem.EffectColor = "";
						}
						NAME.color = new Color(0.0f/255.0f,177.0f/255.0f,255.0f/255.0f);
						break;
					case 2:
						if(DisplayMap.mPurpleEffectFlag)
						{
							_SevenDayItem.EffectColor  = "Purple";
						}
						else
						{
							_SevenDayItem.EffectColor = "";
						}
						NAME.color = new Color(192.0f/255.0f,0.0f/255.0f,255.0f/255.0f);
						break;
					case 3:
						if(DisplayMap.mGoldenEffectFlag)
						{
							_SevenDayItem.EffectColor  = "Yellow";
						}
						else
						{
							_SevenDayItem.EffectColor = "";
						}
						NAME.color = new Color(255.0f/255.0f,250.0f/255.0f,0.0f/255.0f);
						break;
					case 4:
						if(DisplayMap.mOrangeEffectFlag)
						{
							_SevenDayItem.EffectColor  = "Orange";
						}
						else
						{
							_SevenDayItem.EffectColor = "";
						}
						NAME.color = new Color(255.0f/255.0f,132.0f/255.0f,0.0f/255.0f);
						break;
					case 5:
						if(DisplayMap.mRedEffectFlag)
						{
							_SevenDayItem.EffectColor  = "Red";
						}
						else
						{
							_SevenDayItem.EffectColor = "";
						}
						NAME.color = new Color(255.0f/255.0f,0.0f/255.0f,0.0f/255.0f);
						break;
					default:
						_SevenDayItem.OpenEffect = false;
						NAME.color = new Color(255.0f/255.0f,255.0f/255.0f,255.0f/255.0f);
						break;
				}
				string url = "data/i/"+TexPath+".png";
				byte[] data;
				data = Global.netload.LoadData(url, 1032);
				if(data != null){
					t =	Global.byte2texture(data);
					if(t != null){
						// When the material is cached, the texture just decoded is not needed, so
						// it is destroyed.
						if(ItemMat.ContainsKey(TexPath))
						{
						    _SevenDayItem.ItemTex.material = ItemMat[TexPath];
						    Destroy(t);
						}
						else
						{
						    Material ItemMaterial=new Material (Item_Shader);
						    ItemMaterial.mainTexture = t;
						    _SevenDayItem.ItemTex.material = ItemMaterial;
						    ItemMat[TexPath]=ItemMaterial;						
					    }
					    t = null;
					}
					data = null;
				}
				
			}
			
			if(!isLoadDef)
			{
				// The definition is requested, and the coroutine checks again after 0.5 s.
				Global.mInterClient.GetItemDesp(typeID,"");				
				
				Dictionary<string, object> param=new Dictionary<string, object>();
				param.Add("typeid",typeID);
				param.Add("mItem",_SevenDayItem);				
				// Starting the coroutine by name lets it carry one argument: the type ID and slot
				// packed in a dictionary.
				StartCoroutine("UpdataInterDef",param);	//开启协同
			}
		}
	}
	
	public void Update_RoleIcon(string url) 
	{
		Texture2D t = null;
		byte[] data;
		string iconURL;
		lock(Global.mInterClient.mItemDesp2)
		{
			// Items is set only after a definition has loaded, by AddChangItemTip or
			// RefreshItemDef. This method relies on that having happened.
			InterItemDef ItemDef=Global.mInterClient.mItemDesp2[Items.Pos];
            iconURL = ToolsID2String.tran(ItemDef.mIconID);
            string popData = "data/i/"+iconURL+".png";
            // Other downloads are ignored. Only the icon for the current definition is applied.
            if (url == popData)
            {
                data = Global.netload.LoadData(popData, 1032);
                if (data != null)
                {
                    t = Global.byte2texture(data);
                    if (t != null)
                    {
                        // Uses the same cache rule as AddChangItemTip, keyed by the icon path
                        // without folder or extension.
                        if (ItemMat.ContainsKey(iconURL))
                        {
                            Items.ItemTex.material = ItemMat[iconURL];
                            Destroy(t);
                        }
                        else
                        {
                            Material ItemMaterial = new Material(Item_Shader);
                            ItemMaterial.mainTexture = t;
                            Items.ItemTex.material = ItemMaterial;
                            ItemMat[iconURL] = ItemMaterial;
                        }
                        t = null;
                    }
                    data = null;
                }
            }
		}
	}
	
	private IEnumerator UpdataInterDef(object param)
	{
		// WaitForSeconds uses scaled time, unlike the countdown, so a timeScale of 0 holds the
		// retry back.
		yield return new WaitForSeconds(0.5f);
		RefreshItemDef(param);
	}
	
	private void RefreshItemDef(object tmp)
	{
		// tmp must be the dictionary built with "typeid" as an int and "mItem" as a SevenDayItem.
		Dictionary<string, object> param=(Dictionary<string, object>)tmp;	
		int typeid=(int)param["typeid"];
		SevenDayItem _SevenDayItem=(SevenDayItem)param["mItem"];	
		bool isLoadDef=false;
		
		lock(Global.mInterClient.mItemDesp2)
		{			
			// This fills the slot exactly as AddChangItemTip does once the definition exists.
			if(Global.mInterClient.mItemDesp2.ContainsKey(typeid))
			{
				isLoadDef=true;
				_SevenDayItem.Pos=typeid;
				Items=_SevenDayItem;
				
				Texture2D t = null;
				
				NAME.text = Global.mInterClient.mItemDesp2[typeid].mName;
				ZHANDOULI.text = "+" + Global.mInterClient.mItemDesp2[typeid].mComatEffectiveness;

				string TexPath = ToolsID2String.tran(Global.mInterClient.mItemDesp2[typeid].mIconID);

				_SevenDayItem.ItemEffect.atlas = _UIMsgReceive.Res_ItemEffect;
				_SevenDayItem.OpenEffect = true;
				_SevenDayItem.StartLoading = true;
				_SevenDayItem.mEffectID = UnityEngine.Random.Range(0,4);
				switch (Global.mInterClient.mItemDesp2[typeid].mQuality)
				{
					case 1:
						if(DisplayMap.mBlueEffectFlag)
						{
							_SevenDayItem.EffectColor  = "Blue";
						}
						else
						{
							_SevenDayItem.EffectColor = "";
						}
						NAME.color = new Color(0.0f/255.0f,177.0f/255.0f,255.0f/255.0f);
						break;
					case 2:
						if(DisplayMap.mPurpleEffectFlag)
						{
							_SevenDayItem.EffectColor  = "Purple";
						}
						else
						{
							_SevenDayItem.EffectColor = "";
						}
						NAME.color = new Color(192.0f/255.0f,0.0f/255.0f,255.0f/255.0f);
						break;
					case 3:
						if(DisplayMap.mGoldenEffectFlag)
						{
							_SevenDayItem.EffectColor  = "Yellow";
						}
						else
						{
							_SevenDayItem.EffectColor = "";
						}
						NAME.color = new Color(255.0f/255.0f,250.0f/255.0f,0.0f/255.0f);
						break;
					case 4:
						if(DisplayMap.mOrangeEffectFlag)
						{
							_SevenDayItem.EffectColor  = "Orange";
						}
						else
						{
							_SevenDayItem.EffectColor = "";
						}
						NAME.color = new Color(255.0f/255.0f,132.0f/255.0f,0.0f/255.0f);
						break;
					case 5:
						if(DisplayMap.mRedEffectFlag)
						{
							_SevenDayItem.EffectColor  = "Red";
						}
						else
						{
							_SevenDayItem.EffectColor = "";
						}
						NAME.color = new Color(255.0f/255.0f,0.0f/255.0f,0.0f/255.0f);
						break;
					default:
						_SevenDayItem.OpenEffect = false;
						NAME.color = new Color(255.0f/255.0f,255.0f/255.0f,255.0f/255.0f);
						break;
				}
				string url = "data/i/"+TexPath+".png";
				byte[] data;
				data = Global.netload.LoadData(url, 1032);
				if(data != null){
					t =	Global.byte2texture(data);
					if(t != null){
						
						if(ItemMat.ContainsKey(TexPath))
						{
						    _SevenDayItem.ItemTex.material = ItemMat[TexPath];
						    Destroy(t);
						}
						else
						{
						    Material ItemMaterial=new Material (Item_Shader);
						    ItemMaterial.mainTexture = t;
						    _SevenDayItem.ItemTex.material = ItemMaterial;
						    ItemMat[TexPath]=ItemMaterial;						
					    }
					    t = null;
					}
					data = null;
				}
				
			}
			// No new request is sent here. The same check is simply scheduled again every 0.5 s
			// until the definition appears.
			if(!isLoadDef)
			{
				Dictionary<string, object> param2=new Dictionary<string, object>();
				param2.Add("typeid",typeid);
				param2.Add("mItem",_SevenDayItem);				
				StartCoroutine("UpdataInterDef",param2);	//开启协同
			}
		}
	}

    void Item_Click(GameObject obj)
    {
        SevenDayItem a = obj.GetComponent<SevenDayItem>();
        // The item tip opens only when a bag item was found. The highlight is shown either way.
        if (It != null)
            _UIMsgReceive.itemTipPanel.Init(It, 0, "", true, true, -1);
		// The highlight sprite becomes the tip panel's target and is switched on.
		_UIMsgReceive.itemTipPanel.mTargetTip = XuanZhong.gameObject ;
		XuanZhong.gameObject.SetActive(true);
    }

    public void ChangeItem_Click()
    {
        // Uses one item at the stored position and type ID, then closes the tip.
        Global.mInterClient.BagUseItem(position,typeID,1);
        CloseChange();
    }
	
	private void Close()
	{
		CloseChange();
		// The item-change panel is shown only after this tip has posted its close message.
		_UIMsgReceive._ChatMessage.ShowItemChangePanel();
		
	}

    public void CloseChange(bool gc_clean = true)
    {
        Msgparam mClose=new Msgparam();
        mClose.msgType = 4869;
		mClose.param = gc_clean;
        Global.mUIReceive.SendMessage("uiToui",mClose);
        // Clears this position's entry so that the chat side no longer holds it.
        if(_UIMsgReceive._ChatMessage.ItemList.ContainsKey(position))
        {
            _UIMsgReceive._ChatMessage.ItemList.Remove(position);
        }
        // Clears the flag that Start set, and drops the reference to the bag item.
        ChatMessage.isChangItem = false;
		It = null;
    }

    private void ButtonSound()
    {
        Global.OpenCloseSound();
    }
}
