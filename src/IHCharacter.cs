/*
 * Shows one character slot of the ImperialHegemony panel: a name label plus cloth, weapon, hat and
 * animated wing layers built from a player's equipped items. The public LoadCharacter overloads
 * take a name with either a ghost or an ID, which GetPlayer copies from the map's mini-ghost
 * table. The private overload then scans the items and starts a load for each layer. Each layer's
 * state field is -1 when not worn, 0 when pending and 1 when shown, and CloseLoadingIfDone hides
 * the spinning loading icon once none is pending. UpdateIconShow retries pending icons, and Update
 * spins the loader and steps the wing animation.
 */
using UnityEngine;
using InterMsg;
using InterSource;


public class IHCharacter : MonoBehaviour {
	public enum CharType {
		Chengzhu,
		ChengzhuFuren,
		ZuoHufa,
		YouHufa,
		Dajiangjun,
		Dayuanshuai		
	}

	/// <summary>
	/// charType sets the spaces around the empty-slot label and which side the weapon sits on:
	/// Chengzhu, ZuoHufa and Dajiangjun get a negative x, the others a positive one.
	/// </summary>
	public CharType charType = 0;
	public GameObject name;
	public GameObject emptyCharacter;
	public GameObject wing;
	public GameObject weapon;
	public GameObject cloth;
	public GameObject loading;
	public GameObject hat;
	public ImperialHegemony imperialHegemony;
	
	float loadingTime = 0f;
	public InterGhost player = null;
	/// <summary>
	/// Set from the start of a scan until CloseLoadingIfDone finds nothing pending; while set, the
	/// public LoadCharacter calls are dropped, and UpdateIconShow acts only while it is set.
	/// </summary>
	bool startLoad = false;
	/// <summary>
	/// True during the item scan, so a Set* call that succeeds mid-scan cannot close the loader
	/// before later layers are registered.
	/// </summary>
	bool scanning = false;
	string weaponIconPath = null;
	string clothIconPath = null;
	string hatIconPath = null;
	/// <summary>
	/// Layer states are -1 for not worn, 0 for requested but not yet shown, and 1 for applied;
	/// WingInfo becomes 0 only when the wing icon ID changes.
	/// </summary>
	int WeaponInfo = -1;
	int ClothInfo = -1;
	int HatInfo = -1;
	int WingInfo = -1;
	bool LoadWing = false;
	bool ReLoadWing = false;
	/// <summary>
	/// Not reset between loads, so re-showing the same wing icon skips reloading its animation.
	/// </summary>
	int WingIconID;
	DisplayAnim WingAnim;
	/// <summary>
	/// Sp_time accumulates elapsed time and mTick advances by mGap per animation step, so at 0.11
	/// the wing steps about nine times a second through frames 0 to 3.
	/// </summary>
	float Sp_time;
	int WingmFrame = 0;
	float mGap = 0.11f;
	float mTick = 0f;
	string targetName = null;
	int lastRenderQueue = 0;

	void Start () {
		name.GetComponent<UILabel>().text = string.Empty;
		UIEventListener.Get(this.gameObject).onClick = OnCharacterClick;
	}

	void Update () {
		if(loading.activeSelf) {
			loadingTime += Time.deltaTime;
			// At 60 fps deltaTime is about 0.0167, which is above 0.01, so the icon turns 8
			// degrees every frame, about 480 degrees a second, and the speed follows frame rate.
			if(loadingTime >= 0.01f) {
				loadingTime = 0f;
				loading.transform.Rotate(new Vector3(0f, 0f, -8f));			
			}
		}
		
		drawWing();
	}

	void OnCharacterClick(GameObject obj) {
		// Clicks are ignored while the help panel is open.
		if(imperialHegemony.helpPanel.activeSelf) {
			return;
		}

		// targetName is set by the public LoadCharacter overloads and cleared by SetEmptyCharater,
		// so a non-null value means the slot shows a player.
		if(targetName != null) {
			Global.OpenCloseSound();
			Msgparam param = new Msgparam();
			param.msgType = (int)UIMessageDef.UI_OPEN_IMPERIALHEGEMONYPLAYER;
			param.msgDirection = (int)MsgDirectionType.Def_MsgDirectionType_Client;
			param.param = targetName;
			Global.mUIReceive.SendMessage("uiToui", param);
		} 
		else {
			string lordName = imperialHegemony.GetLordName();
			// An empty slot opens the reward window only when the lord's name equals the local
			// main character's name.
			if(lordName != null && lordName == Global.mInterClient.mMainCharacter.mName)
			{
				Global.OpenCloseSound();
				Msgparam param = new Msgparam();
				param.msgType = (int)UIMessageDef.UI_OPEN_RIGHTAWARDWINDOW;
				param.param = "FromIH";
				Global.mUIReceive.SendMessage("uiToui", param);				
			}
		}
	}

	/// <summary>
	/// Returns null when the map, the table or the ID is missing; otherwise it copies selected
	/// fields into a new InterGhost while holding the table's lock.
	/// </summary>
	public InterGhost GetPlayer(uint targetID) {
		if(Global.mInterClient.mMap == null ||
			Global.mInterClient.mMap.mMiniGhosts == null) {
			return null;
		}
		
		InterGhost ghost = null;
		lock(Global.mInterClient.mMap.mMiniGhosts) {
			if(!Global.mInterClient.mMap.mMiniGhosts.ContainsKey(targetID)) {
				return null;
			}
			
			ghost = new InterGhost();
			ghost.mLevel = Global.mInterClient.mMap.mMiniGhosts[targetID].mLevel;
			ghost.mRebornLevel = Global.mInterClient.mMap.mMiniGhosts[targetID].mRebornLevel;
			ghost.mName = Global.mInterClient.mMap.mMiniGhosts[targetID].mName;
			ghost.yuanshenlevel = Global.mInterClient.mMap.mMiniGhosts[targetID].yuanshenlevel;
			ghost.mAllce = Global.mInterClient.mMap.mMiniGhosts[targetID].mAllce;
			ghost.mGhostJob = Global.mInterClient.mMap.mMiniGhosts[targetID].mGhostJob;
			ghost.mInfoMounts = Global.mInterClient.mMap.mMiniGhosts[targetID].mInfoMounts;
			ghost.mGhostGender = Global.mInterClient.mMap.mMiniGhosts[targetID].mGhostGender;
			ghost.mGemStone = Global.mInterClient.mMap.mMiniGhosts[targetID].mGemStone;
			ghost.mUpgradeCount = Global.mInterClient.mMap.mMiniGhosts[targetID].mUpgradeCount;			
			
			// Items are re-keyed by mPosition, so a later item with the same position replaces an
			// earlier one.
			foreach(object value in Global.mInterClient.mMap.mMiniGhosts[targetID].mInfoItems.Values) {
				InterItem item = (InterItem)value;
				ghost.mInfoItems[item.mPosition] = item;
			}
		}
		return ghost;
	}

	string GetName(object player) {
		InterGhost ghost = player as InterGhost;
		if(ghost != null) {
			return ghost.mName;
		}
		return null;
	}

	public void LoadCharacter(string playerName, InterGhost interGhost) {
		// A call made while a load is still pending is dropped entirely, including the label
		// update.
		if(startLoad) {
			return;
		}
		
		// Unlike the ID overload, this one rejects an empty name; there, a null from GetPlayer
		// leaves the label set but loads nothing.
		if(string.IsNullOrEmpty(playerName) || interGhost == null) {
			return;
		}
		this.targetName = playerName;
		name.GetComponent<UILabel>().text = playerName;
		
		LoadCharacter(interGhost, null);
	}

	public void LoadCharacter(string playerName, uint targetID) {
		if(startLoad) {
			return;
		}
		this.targetName = playerName;
		name.GetComponent<UILabel>().text = playerName;

		LoadCharacter(GetPlayer(targetID), null);
	}

	public void SetEmptyCharater() {
		if(charType == CharType.Chengzhu) {
			name.GetComponent<UILabel>().text = "虚位以待  ";
		}
		else if(charType == CharType.ChengzhuFuren) {
			// Chengzhu gets two trailing spaces, ChengzhuFuren two leading spaces, and the others
			// none.
			name.GetComponent<UILabel>().text = "  虚位以待";
		}
		else {
			name.GetComponent<UILabel>().text = "虚位以待";
		}

		emptyCharacter.SetActive(true);
		loading.SetActive(false);
		// Clearing the name sends later clicks to the lord and reward-window branch.
		targetName = null;
	}

	/// <summary>
	/// Resets every layer state before scanning, so layers the new player does not wear stay at -1
	/// and cannot block CloseLoadingIfDone, and takes the previous player's weapon, hat and wing off.
	/// </summary>
	void LoadCharacter(object player, System.Action charLoadCompleted) {
		InterGhost ghost = player as InterGhost;
		if(ghost == null) {
			return;
		}
		startLoad = true;
		WeaponInfo = -1;
		ClothInfo = -1;
		HatInfo = -1;
		WingInfo = -1;
		LoadWing = false;
		// The wing stays hidden unless an EQUIP_WING item is found; the cloth texture is not
		// cleared, but is replaced by a load or by the naked texture below.
		wing.SetActive(false);
		weapon.GetComponent<UITexture>().mainTexture = null;
		hat.GetComponent<UITexture>().mainTexture = null;
		
		loading.SetActive(true);
		emptyCharacter.SetActive(false);
		
		string path = null;
		string path1 = null;
		// The hat's x is reset to 0 here and moved to -2 only when no cloth is worn.
		hat.transform.localPosition = new Vector3 (0, hat.transform.localPosition.y, hat.transform.localPosition.z);
		// Gender 200 uses the larger offset; for example, Chengzhu with gender 200 puts the weapon
		// at (-90.9, -119.4, -1).
		if(ghost.mGhostGender==200)
		{
			if(charType == CharType.Chengzhu || charType == CharType.ZuoHufa || charType == CharType.Dajiangjun) {
				weapon.transform.localPosition = new Vector3(-90.9f, -119.4f, -1f);
			}
			else {
				weapon.transform.localPosition = new Vector3(90.9f, -119.4f, -1f);
			}
		}
		else{
			if(charType == CharType.Chengzhu || charType == CharType.ZuoHufa || charType == CharType.Dajiangjun) {
				weapon.transform.localPosition = new Vector3(-86.2f, -113.1f, -1f);
			}
			else {
				weapon.transform.localPosition = new Vector3(86.2f, -113.1f, -1f);
			}
		}
		
		// These flags set priorities: cloth at -100004 beats -6, and weapon -100002 beats -100000,
		// which beats -4. A lower item seen first is loaded and then overwritten; one seen after
		// the higher is skipped.
		bool isFindPos100004 = false;
		bool isFindPos100000 = false;
		bool isFindPos100002 = false;

		scanning = true;
		lock(Global.mInterClient.mItemDesp2) {
			foreach(object value in ghost.mInfoItems.Values) {
				InterItem itemObject = (InterItem)value;
				
				switch(itemObject.mPosition) {
				case -6:
					if(!isFindPos100004) {
						// Cloth and weapon paths use mInnerID, while hats use mIconID, each
						// converted by ToolsID2String.tran and wrapped as data/in/<id>.png.
						path1 = ToolsID2String.tran(Global.mInterClient.mItemDesp2[itemObject.mTypeID].mInnerID);
						path = "data/in/"+path1+".png";						
						LoadCloth(path);
					}
					break;
				case -100004:
					isFindPos100004 = true;
					path1 = ToolsID2String.tran(Global.mInterClient.mItemDesp2[itemObject.mTypeID].mInnerID);
					path = "data/in/"+path1+".png";					
					LoadCloth(path);
					break;
				case -4:
					if(!isFindPos100000 && !isFindPos100002) {
						path1 = ToolsID2String.tran(Global.mInterClient.mItemDesp2[itemObject.mTypeID].mInnerID);
						path = "data/in/"+path1+".png";						
						LoadWeapon(path);
					}
					break;
				case -100000:
					isFindPos100000 = true;
					if(!isFindPos100002) {
						path1 = ToolsID2String.tran(Global.mInterClient.mItemDesp2[itemObject.mTypeID].mInnerID);
						path = "data/in/"+path1+".png";						
						LoadWeapon(path);
					}
					break;
				case -100002:
					isFindPos100002 = true;
					path1 = ToolsID2String.tran(Global.mInterClient.mItemDesp2[itemObject.mTypeID].mInnerID);
					path = "data/in/"+path1+".png";			
					LoadWeapon(path);
					break;
				case -8:
					path1 = ToolsID2String.tran(Global.mInterClient.mItemDesp2[itemObject.mTypeID].mIconID);
					path = "data/in/"+path1+".png";					
					LoadHat(path);
					break;	
				// The wing animation reloads only on an icon ID change, setting WingInfo to 0 so
				// the loader waits for drawWing. The scale is 140 for 310001–310002, 130 for
				// 310003–310006 and 120 otherwise.
				case (int)PropertyCode.EQUIP_WING:
					LoadWing = true;
					wing.SetActive(true);
					if(WingIconID != Global.mInterClient.mItemDesp2[itemObject.mTypeID].mIconID)
					{
						ReLoadWing = true;
						WingInfo = 0;	
						WingIconID = Global.mInterClient.mItemDesp2[itemObject.mTypeID].mIconID;
					}
					switch(WingIconID)
					{
					case 310001:
					case 310002: 
						wing.transform.localScale = new Vector3(140f,140f,1f); 
						break;
					case 310003:
					case 310004:
					case 310005:
					case 310006: 
						wing.transform.localScale = new Vector3(130f,130f,1f); 
						break;
					default: 
						wing.transform.localScale = new Vector3(120f,120f,1f);
						break;
					}
					break;					
				}
			}
		}
		// After the scan, one check closes the loader if every requested layer loaded
		// synchronously.
		scanning = false;
		CloseLoadingIfDone();
		
		// With no cloth item, the naked texture is chosen by gender and the hat shifts to x -2.
		if(ClothInfo == -1)
		{
			if(ghost.mGhostGender==200)
				cloth.GetComponent<UITexture>().mainTexture = imperialHegemony.nakedMan;
			else
				cloth.GetComponent<UITexture>().mainTexture = imperialHegemony.nakedWomen;
			hat.transform.localPosition = new Vector3 (-2, hat.transform.localPosition.y, hat.transform.localPosition.z);
			cloth.GetComponent<UITexture>().MakePixelPerfect();		
		}
	}

	
	/// <summary>
	/// Catches up to elapsed time one mGap step at a time; after 0.25 s from mTick 0, the loop runs
	/// at ticks 0, 0.11 and 0.22, giving three frame advances.
	/// </summary>
	void drawWing() {
		if(!LoadWing)
			return;	
			
		Sp_time += Time.deltaTime;
		
		while (mTick < Sp_time) {

		if(ReLoadWing)
		{
			// Runs only on the first loop pass after an icon change, because the flag is cleared
			// at once.
			string name = "in/"+WingIconID;
			ReLoadWing = false;
			WingAnim = DisplayMap.mAnimLoader.LoadAnim(name, false);
			switch(WingIconID)
			{
			case 310001:
			case 310002: 
				wing.transform.localScale = new Vector3(140f,140f,1f); 
				break;
			case 310003:
			case 310004:
			case 310005:
			case 310006: 
				wing.transform.localScale = new Vector3(130f,130f,1f); 
				break;
			default: 
				wing.transform.localScale = new Vector3(120f,120f,1f);
				break;
			}
		}
		
		if(WingAnim != null)
		{	
			tk2dSpriteCollectionData _spriteCollection = WingAnim.GetGameObject();
			tk2dSprite _sprite = wing.GetComponent<tk2dSprite>();
				if(_spriteCollection!=null)
				{
				// The first time this collection is applied, the wing counts as loaded.
				if(_sprite.Collection != _spriteCollection) {
                        WingInfo = 1;
                        CloseLoadingIfDone();
                    }		
					_sprite.SetSprite(_spriteCollection, WingmFrame.ToString());	
                    SortingLayerController sortingLayerCtrl = _sprite.GetComponent<SortingLayerController>();
                    if(sortingLayerCtrl != null) {
                        // One above the panel's starting render queue, applied only when it
                        // changes.
                        int renderQueue = imperialHegemony.GetComponent<UIPanel>().startingRenderQueue + 1;
                        if(renderQueue != lastRenderQueue) {
                            sortingLayerCtrl.SetRenderQueue(renderQueue);
                            lastRenderQueue = renderQueue;
                        }
                    }			
				WingmFrame ++;
				if(WingmFrame > 3)
					WingmFrame = 0;
				}
			}
				// Advances even when WingAnim is null, so the loop still ends.
				mTick += mGap;
		}	
	}

	/// <summary>
	/// Marks the layer pending before loading, and SetHat marks it done only if data arrives.
	/// </summary>
	void LoadHat(string path) {
		if(string.IsNullOrEmpty(path)) {
			return;
		}
		
		HatInfo = 0;
		SetHat(path);
	}

	void LoadWeapon(string path) {
		if(string.IsNullOrEmpty(path)) {
			return;
		}
		WeaponInfo = 0;
		SetWeapon(path);
	}

	void LoadCloth(string path) {
		if(string.IsNullOrEmpty(path)) {
			return;
		}
		ClothInfo = 0;
		SetCloth(path);
	}

	void SetCloth(string path) {
		this.clothIconPath = path;
		// When LoadData yields null, the layer stays at 0 and the stored path lets UpdateIconShow
		// retry.
		byte[] bytesIcon = Global.netload.LoadData(path, (int)FILETYPE.TYPE_ICON);
		if(bytesIcon != null) {
			Texture2D texture = Global.byte2texture(bytesIcon);
			UITexture	clothTexture = cloth.GetComponent<UITexture>();
			clothTexture.mainTexture = texture;
			clothTexture.MakePixelPerfect();
			cloth.SetActive(true);
			emptyCharacter.SetActive(false);
			
			ClothInfo = 1;
			CloseLoadingIfDone();
		}
	}

	void SetHat(string path) {
		this.hatIconPath = path;
		
		byte[] bytesIcon = Global.netload.LoadData(path, (int)FILETYPE.TYPE_ICON);
		if(bytesIcon != null) {
			Texture2D texture = Global.byte2texture(bytesIcon);
			UITexture hatTexture = hat.GetComponent<UITexture>();
			hatTexture.mainTexture = texture;
			hatTexture.MakePixelPerfect();
			HatInfo = 1;
			CloseLoadingIfDone();
		}
	}

	void SetWeapon(string path) {
		this.weaponIconPath = path;
		
		byte[] bytesIcon = Global.netload.LoadData(path, (int)FILETYPE.TYPE_ICON);
		if(bytesIcon != null) {
			Texture2D texture = Global.byte2texture(bytesIcon);
			UITexture weaponTexture = weapon.GetComponent<UITexture>();
			weaponTexture.mainTexture = texture;
			weaponTexture.MakePixelPerfect();
			WeaponInfo = 1;
			CloseLoadingIfDone();
		}
	}

	/// <summary>
	/// Retries each pending layer whose stored path equals iconPath; it does nothing unless a load
	/// is active and the slot has a target.
	/// </summary>
	public void UpdateIconShow(string iconPath) {
		if(!startLoad) {
			return;
		}

		if(targetName == null) {
			return;
		}

		if(ClothInfo == 0 && iconPath == clothIconPath) {
			SetCloth(iconPath);
		}
		if(WeaponInfo == 0 && iconPath == weaponIconPath) {
			SetWeapon(iconPath);
		}
		if(HatInfo == 0 && iconPath == hatIconPath) {
			SetHat(iconPath);
		}
		CloseLoadingIfDone();
	}

	void CloseLoadingIfDone() {
		bool isCloseLoading = true;
		// Both -1 and 1 count as settled; any 0, or a scan still running, keeps the loader
		// visible.
		if(scanning || WeaponInfo == 0 || ClothInfo == 0 || HatInfo == 0 || WingInfo == 0) {
			isCloseLoading = false;
		}

		if(isCloseLoading) {
			startLoad = false;
			loading.SetActive(false);
		}
	}
}
