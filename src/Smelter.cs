/*
 * Runs a tabbed forging window in which the previous tab's panel is destroyed before the next one
 * loads, with PanelState naming the tab in use. A tab switch goes through ChangeUI: it records the
 * page being left, PanelOut destroys that page's panel, the tab sprites and PanelState are
 * updated, and OpenPanel queues an asset-bundle job. That job's callback instantiates the panel
 * under this object. Each callback checks PanelState, and most check an is*Flag field, so a bundle
 * that arrives after the user has moved on is ignored. Two tabs first send a server request
 * through IconTalk instead of switching directly, and icon URLs are routed to whichever panel is
 * current.
 */
using UnityEngine;
using InterMsg;
using System;

public class Smelter : MonoBehaviour {
    /// <summary>
    /// Set before Start runs to pick a tab to open automatically; it is compared against the
    /// constants below, so the default -1 matches none and no tab is opened.
    /// </summary>
    public int AutoOpenState = -1;
    /// <summary>
    /// Tab codes 1 to 6 are shared by AutoOpenState, PanelState and the switches in OpenPanel,
    /// Update_RoleIcon and Update_ItemIcon, so changing one value means keeping all of those
    /// switches in step.
    /// </summary>
    public const int QIANGHUA = 1;
    public const int HECHENG = 2;
    public const int XIANGQIAN = 3;
    public const int XILIAN = 4;
    public const int BOLI = 5;
    public const int FUMO = 6;
    [NonSerialized]
    public UIMsgReceive mUIMsgReceive;
    /// <summary>
    /// Code of the tab that is current or being loaded; it starts at 0, which matches no tab, so
    /// the first Show* call gets past its same-tab guard.
    /// </summary>
    public int PanelState;
    /// <summary>
    /// Panel instances are created by the load callbacks and destroyed by PanelOut; each is null
    /// while its tab is not shown or its bundle is still loading.
    /// </summary>
    [NonSerialized]
    public GameObject ZBQHPanel;
    [NonSerialized]
    public GameObject ZBXLPanel;
    [NonSerialized]
    public GameObject DJHCPanel;
    [NonSerialized]
    public GameObject BSXQPanel;
    [NonSerialized]
    public GameObject ZBBLPanel;
    [NonSerialized]
    public GameObject FUMOPanel;
    /// <summary>
    /// Handed to the QiangHua component when that panel is instantiated, so it must be set before
    /// the bundle finishes loading.
    /// </summary>
    public string QiangHuaLevel = string.Empty;
    /// <summary>
    /// Copied into BoLi.BoLiData only when that panel is instantiated; a later change is not passed
    /// on to a panel that is already open.
    /// </summary>
    public string BoLiDate = string.Empty;
    public GameObject ZBQHButton;
    public GameObject ZBXLButton;
    public GameObject DJHCButton;
    public GameObject BSXQButton;
    public GameObject ZBBLButton;
    public GameObject ZBFMBtn;
    public UISprite ZBQHButtonBG;
    public UISprite ZBXLButtonBG;
    public UISprite DJHCButtonBG;
    public UISprite BSXQButtonBG;
    public UISprite ZBBLButtonBG;
    public UISprite ZBFMBtnBg;
    /// <summary>
    /// Scene object that receives asset jobs by SendMessage; it is looked up once in Awake, so a
    /// scene without an object named AF_Recieve leaves it null and loadAssetBundle then fails.
    /// </summary>
    private GameObject _AF_Recieve;
    /// <summary>
    /// currentSmelterPage is the tab ChangeUI last selected; lastSmelterPage is copied from it on
    /// each switch and tells PanelOut which panel to destroy.
    /// </summary>
    private SmelterUIIndex currentSmelterPage;
    private SmelterUIIndex lastSmelterPage;
    private bool isQiangHuaFlag = false;
    private bool isXiLianFlag = false;
    private bool isHeChengFlag = false;
    private bool isXiangQianFlag = false;
    private bool isBoLiFlag = false;

    private void Awake() {
        _AF_Recieve = GameObject.Find("AF_Recieve");
    }

    private void Start() {
        // Looked up in Start; its JiaZai object is the loading indicator that is shown before each
        // load and hidden by most callbacks.
        mUIMsgReceive = Global.mUIReceive.GetComponent<UIMsgReceive>();

        // Marks the first tab as current and highlighted up front; if AutoOpenState opens another
        // tab, ChangeUI moves both the page and the highlight. PanelState stays 0 here.
        currentSmelterPage = SmelterUIIndex.ZBQH;
        ZBQHButtonBG.spriteName = "biapqian_a";
        ZBQHButtonBG.gameObject.transform.localScale = Vector3.one;
        ZBQHButtonBG.MakePixelPerfect();
        // Example: AutoOpenState = 4 calls ShowZBXLPanel, which finds PanelState 0 and
        // isXiLianFlag false, so ChangeUI(ZBXL) runs at once; the values 1 and 5 only send a
        // request instead.
        switch (AutoOpenState) {
            case QIANGHUA:
                ShowZBQHPanel();
                break;
            case HECHENG:
                ShowDJHCPanel();
                break;
            case XIANGQIAN:
                ShowBSXQPanel();
                break;
            case XILIAN:
                ShowZBXLPanel();
                break;
            case BOLI:
                ShowZBBLPanel();
                break;
            case FUMO:
                ShowZBFMPanel();
                break;
        }
        // The ZBXL tab button is hidden when config.SongShen is set, but an AutoOpenState of 4
        // above has already opened that tab by this point.
        if(config.SongShen)
        {
            ZBXLButton.SetActive(false);
        }
    }
    /// <summary>
    /// Marks the named panel as requested and queues its bundle load, and cbfunc runs later with
    /// the loaded asset. Example: "djhcpanel" sets isHeChengFlag and loads Global.ASSERT_PATH +
    /// "djhcpanel.assetbundle". "zbfumopanel" matches no case, so no flag changes.
    /// </summary>
    public void loadAssetBundle(string objname, AssetInfo.loadAssetBundleComplete cbfunc) {
        switch (objname) {
            case "zbqhpanel":
                isQiangHuaFlag = true;
                break;
            case "zbxlpanel":
                isXiLianFlag = true;
                break;
            case "djhcpanel":
                isHeChengFlag = true;
                break;
            case "bsxqpanel":
                isXiangQianFlag = true;
                break;
            case "zbblpanel":
                isBoLiFlag = true;
                break;
        }

        AssetInfo _job = new AssetInfo(Global.ASSERT_PATH + objname + ".assetbundle", cbfunc, null);
        _job.tasktype = TaskType.PANEL;
        _AF_Recieve.SendMessage("AddAssetJobs", _job);
    }

    /// <summary>
    /// Shows the loading indicator and requests the bundle that matches PanelState, so ChangeUI
    /// must set PanelState before calling it; a PanelState that matches no tab only shows the
    /// indicator.
    /// </summary>
    private void OpenPanel() {
        mUIMsgReceive.JiaZai.SetActive(true);
        switch (PanelState) {
            case QIANGHUA:
                loadAssetBundle("zbqhpanel", loadZBQH);
                break;
            case XILIAN:
                loadAssetBundle("zbxlpanel", loadZBXL);
                break;
            case HECHENG:
                loadAssetBundle("djhcpanel", loadDJHC);
                break;
            case XIANGQIAN:
                loadAssetBundle("bsxqpanel", loadBSXQ);
                break;
            case BOLI:
                loadAssetBundle("zbblpanel", loadZBBL);
                break;
            case FUMO:
                loadAssetBundle("zbfumopanel", loadZBFM);
                break;
        }
    }
    /// <summary>
    /// Destroys the panel of lastSmelterPage, not the current one, and clears its flag, so ChangeUI
    /// must copy currentSmelterPage into lastSmelterPage first.
    /// </summary>
    public void PanelOut() {
        switch (lastSmelterPage) {
            case SmelterUIIndex.ZBQH:
                isQiangHuaFlag = false;
                if (ZBQHPanel != null) {
                    Destroy(ZBQHPanel);
                    ZBQHPanel = null;
                }
                break;
            case SmelterUIIndex.ZBXL:
                isXiLianFlag = false;
                if (ZBXLPanel != null) {
                    Destroy(ZBXLPanel);
                    ZBXLPanel = null;
                }
                break;
            case SmelterUIIndex.DJHC:
                isHeChengFlag = false;
                if (DJHCPanel != null) {
                    Destroy(DJHCPanel);
                    DJHCPanel = null;
                }
                break;
            case SmelterUIIndex.BSXQ:
                isXiangQianFlag = false;
                if (BSXQPanel != null) {
                    Destroy(BSXQPanel);
                    BSXQPanel = null;
                }
                break;
            case SmelterUIIndex.ZBBL:
                isBoLiFlag = false;
                if (ZBBLPanel != null) {
                    Destroy(ZBBLPanel);
                    ZBBLPanel = null;
                }
                break;
            case SmelterUIIndex.ZBFM:
                if (FUMOPanel != null) {
                    Destroy(FUMOPanel);
                    FUMOPanel = null;
                }
                break;
        }

        // Frees assets that are no longer referenced after the destroy and forces a collection;
        // this runs on every tab switch.
        Resources.UnloadUnusedAssets();
        System.GC.Collect();        
    }
    /// <summary>
    /// 装备强化(升级)
    /// </summary>
    public void ShowZBQHPanel() {
        // ShowZBQHPanel does not switch tabs itself: it shows the loading indicator and sends an
        // IconTalk request, and the tab is opened through OpenQiangHua, which calls ChangeUI.
        if (PanelState == QIANGHUA)
            return;

        mUIMsgReceive.JiaZai.SetActive(true);
        Global.mInterClient.IconTalk("UpgradeSystem", string.Empty, "up100");
    }
    /// <summary>
    /// Switches to the ZBQH tab unless its bundle has already been requested; there is no
    /// PanelState guard here, so isQiangHuaFlag alone prevents a reload.
    /// </summary>
    public void OpenQiangHua() {
        if (!isQiangHuaFlag)
            ChangeUI(SmelterUIIndex.ZBQH);
    }
    /// <summary>
    /// 装备洗炼(洗练属性)
    /// </summary>
    public void ShowZBXLPanel() {
        if (PanelState == XILIAN)
            return;

        if (!isXiLianFlag)
            ChangeUI(SmelterUIIndex.ZBXL);
    }
    /// <summary>
    /// 道具合成
    /// </summary>
    public void ShowDJHCPanel() {
        if (PanelState == HECHENG)
            return;

        if (!isHeChengFlag)
            ChangeUI(SmelterUIIndex.DJHC);
    }
    /// <summary>
    /// 宝石镶嵌
    /// </summary>
    public void ShowBSXQPanel() {
        if (PanelState == XIANGQIAN)
            return;

        if (!isXiangQianFlag)
            ChangeUI(SmelterUIIndex.BSXQ);
    }
    /// <summary>
    /// 装备铂炼
    /// </summary>
    public void ShowZBBLPanel() {
        if (PanelState == BOLI)
            return;

        // Like ShowZBQHPanel, this only shows the indicator and sends a request; OpenBoLi performs
        // the switch.
        mUIMsgReceive.JiaZai.SetActive(true);
        Global.mInterClient.IconTalk("UpgradeSystem", string.Empty, "100");
    }
    /// <summary>
    /// 装备附魔
    /// </summary>
    public void ShowZBFMPanel() {
        // The ZBFM tab opens only at reborn level 2 or above; below that an alert is shown and the
        // current tab is left untouched. No flag is checked, so only PanelState prevents a reload.
        if (Global.mInterClient.mMainCharacter.mRebornLevel >= 2) {
            if (PanelState == FUMO) return;
            ChangeUI(SmelterUIIndex.ZBFM);
        } else {
            Global.Alert("角色二转之后才可开启【装备附魔】！");
        }
    }

    public void OpenBoLi() {
        if (!isBoLiFlag)
            ChangeUI(SmelterUIIndex.ZBBL);
    }

    public void ChangeUI(SmelterUIIndex index) {
    
      Global.OpenCloseSound();      
        // The order matters: copying the page before PanelOut makes PanelOut destroy the tab being
        // left. Passing the tab that is already current destroys its panel and loads it again.
        lastSmelterPage = currentSmelterPage;
        PanelOut();

        // The chosen tab gets the "biapqian_a" sprite and every other tab gets "biapqian_b", along
        // with its PanelState code.
        switch (index) {
            case SmelterUIIndex.ZBQH:
                currentSmelterPage = SmelterUIIndex.ZBQH;
                ZBQHButtonBG.spriteName = "biapqian_a";

                ZBXLButtonBG.spriteName = "biapqian_b";
                DJHCButtonBG.spriteName = "biapqian_b";
                BSXQButtonBG.spriteName = "biapqian_b";
                ZBBLButtonBG.spriteName = "biapqian_b";
                ZBFMBtnBg.spriteName = "biapqian_b";
                PanelState = QIANGHUA;
                break;
            case SmelterUIIndex.DJHC:
                currentSmelterPage = SmelterUIIndex.DJHC;
                ZBQHButtonBG.spriteName = "biapqian_b";

                ZBXLButtonBG.spriteName = "biapqian_b";
                DJHCButtonBG.spriteName = "biapqian_a";
                BSXQButtonBG.spriteName = "biapqian_b";
                ZBBLButtonBG.spriteName = "biapqian_b";
                ZBFMBtnBg.spriteName = "biapqian_b";
                PanelState = HECHENG;
                break;
            case SmelterUIIndex.BSXQ:
                currentSmelterPage = SmelterUIIndex.BSXQ;
                ZBQHButtonBG.spriteName = "biapqian_b";

                ZBXLButtonBG.spriteName = "biapqian_b";
                DJHCButtonBG.spriteName = "biapqian_b";
                BSXQButtonBG.spriteName = "biapqian_a";
                ZBBLButtonBG.spriteName = "biapqian_b";
                ZBFMBtnBg.spriteName = "biapqian_b";
                PanelState = XIANGQIAN;
                break;
            case SmelterUIIndex.ZBXL:
                currentSmelterPage = SmelterUIIndex.ZBXL;
                ZBQHButtonBG.spriteName = "biapqian_b";

                ZBXLButtonBG.spriteName = "biapqian_a";
                DJHCButtonBG.spriteName = "biapqian_b";
                BSXQButtonBG.spriteName = "biapqian_b";
                ZBBLButtonBG.spriteName = "biapqian_b";
                ZBFMBtnBg.spriteName = "biapqian_b";
                PanelState = XILIAN;
                break;
            case SmelterUIIndex.ZBBL:
                currentSmelterPage = SmelterUIIndex.ZBBL;
                ZBQHButtonBG.spriteName = "biapqian_b";

                ZBXLButtonBG.spriteName = "biapqian_b";
                DJHCButtonBG.spriteName = "biapqian_b";
                BSXQButtonBG.spriteName = "biapqian_b";
                ZBBLButtonBG.spriteName = "biapqian_a";
                ZBFMBtnBg.spriteName = "biapqian_b";
                PanelState = BOLI;
                break;
            case SmelterUIIndex.ZBFM:
                currentSmelterPage = SmelterUIIndex.ZBFM;
                ZBQHButtonBG.spriteName = "biapqian_b";

                ZBXLButtonBG.spriteName = "biapqian_b";
                DJHCButtonBG.spriteName = "biapqian_b";
                BSXQButtonBG.spriteName = "biapqian_b";
                ZBBLButtonBG.spriteName = "biapqian_b";
                ZBFMBtnBg.spriteName = "biapqian_a";
                PanelState = FUMO;
                break;

        }
        // Runs after PanelState is set, so the bundle for the new tab is the one requested.
        OpenPanel();
        // Resizes each tab sprite to the native size of its newly assigned sprite.
        ZBQHButtonBG.MakePixelPerfect();
        DJHCButtonBG.MakePixelPerfect();
        BSXQButtonBG.MakePixelPerfect();
        ZBXLButtonBG.MakePixelPerfect();
        ZBBLButtonBG.MakePixelPerfect();
        ZBFMBtnBg.MakePixelPerfect();
    }

    /// <summary>
    /// Load callback for the ZBQH tab, run by the asset job with the loaded prefab.
    /// </summary>
    private void loadZBQH(UnityEngine.Object asset, System.Object param) {
        // Unity reports a destroyed component as false here, so if this component was destroyed
        // before the bundle arrived, only PanelOut runs and nothing is instantiated.
        if (!this) {
            PanelOut();
            return;
        }
        // Both checks drop stale results. Example: request ZBQH, then switch to HECHENG before it
        // loads; PanelOut clears isQiangHuaFlag and PanelState becomes 2, so this callback does
        // nothing. The null check stops a second queued job from adding a duplicate.
        if (PanelState == QIANGHUA && isQiangHuaFlag) {
            if (ZBQHPanel == null) {
                ZBQHPanel = (GameObject)Instantiate(asset);
                ZBQHPanel.transform.parent = this.gameObject.transform;
                // Places the panel 40 units below this object's origin, as every tab does except
                // ZBFM.
                ZBQHPanel.transform.localPosition = new Vector3(0,-40,0);
                ZBQHPanel.transform.localScale = Vector3.one;
                mUIMsgReceive.JiaZai.SetActive(false);
                QiangHua qiang = ZBQHPanel.GetComponent<QiangHua>();
                qiang.RecLevelData( QiangHuaLevel );
            }
        }
    }
    private void loadZBXL(UnityEngine.Object asset, System.Object param) {
        if (!this) {
            PanelOut();
            return;
        }
        if (PanelState == XILIAN && isXiLianFlag) {
            if (ZBXLPanel == null) {
                ZBXLPanel = (GameObject)Instantiate(asset);
                ZBXLPanel.transform.parent = this.gameObject.transform;
                ZBXLPanel.transform.localPosition = new Vector3(0,-40,0);
                ZBXLPanel.transform.localScale = Vector3.one;
                // Once the panel exists, this tab sends its own IconTalk request.
                Global.mInterClient.IconTalk("UpgradeSystem", string.Empty, "pray100");
            }
        }
    }
    private void loadDJHC(UnityEngine.Object asset, System.Object param) {
        if (!this) {
            PanelOut();
            return;
        }
        if (PanelState == HECHENG && isHeChengFlag) {
            if (DJHCPanel == null) {
                DJHCPanel = (GameObject)Instantiate(asset);
                DJHCPanel.transform.parent = this.gameObject.transform;
                DJHCPanel.transform.localPosition = new Vector3(0,-40,0);
                DJHCPanel.transform.localScale = Vector3.one;
                // Sends a FusionSystem IconTalk request once the panel exists, then hides the
                // indicator.
                Global.mInterClient.IconTalk("FusionSystem", string.Empty, "100");
                mUIMsgReceive.JiaZai.SetActive(false);
            }
        }
    }

    private void loadBSXQ(UnityEngine.Object asset, System.Object param) {
        if (!this) {
            PanelOut();
            return;
        }
        if (PanelState == XIANGQIAN && isXiangQianFlag) {
            if (BSXQPanel == null) {
                BSXQPanel = (GameObject)Instantiate(asset);
                BSXQPanel.transform.parent = this.gameObject.transform;
                BSXQPanel.transform.localPosition = new Vector3(0,-40,0);
                BSXQPanel.transform.localScale = Vector3.one;
                mUIMsgReceive.JiaZai.SetActive(false);
            }
        }
    }
    private void loadZBBL(UnityEngine.Object asset, System.Object param) {
        if (!this) {
            PanelOut();
            return;
        }
        if (PanelState == BOLI && isBoLiFlag) {
            if (ZBBLPanel == null) {
                ZBBLPanel = (GameObject)Instantiate(asset);
                ZBBLPanel.transform.parent = this.gameObject.transform;
                ZBBLPanel.transform.localPosition = new Vector3(0,-40,0);
                ZBBLPanel.transform.localScale = Vector3.one;
                mUIMsgReceive.JiaZai.SetActive(false);
                BoLi boli = ZBBLPanel.GetComponent<BoLi>();
                boli.BoLiData = BoLiDate;
            }
        }
    }

    private void loadZBFM(UnityEngine.Object asset, System.Object param) {
        if (!this) {
            PanelOut();
            return;
        }

        // Only PanelState is checked because this tab has no flag; this panel sits 40 units above
        // the origin, unlike the others.
        if (PanelState == FUMO) {
            if (FUMOPanel == null) {
                FUMOPanel = (GameObject)Instantiate(asset);
                FUMOPanel.transform.parent = this.gameObject.transform;
                FUMOPanel.transform.localPosition = new Vector3(0, 40, 0);
                FUMOPanel.transform.localScale = Vector3.one;
                mUIMsgReceive.JiaZai.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Forwards an equipment icon to whichever panel is current; the combining tab ignores it, and
    /// nothing happens while the panel is still loading.
    /// </summary>
    public void Update_RoleIcon(string url) {
        switch (PanelState) {
            case QIANGHUA:
                if (ZBQHPanel != null) {
                    ZBQHPanel.GetComponent<QiangHua>().Update_EquipIcon(url);
                }
                break;
            case XILIAN:
                if (ZBXLPanel != null) {
                    ZBXLPanel.GetComponent<XiLian>().Update_EquipIcon(url);
                }
                break;
            case XIANGQIAN:
                if (BSXQPanel != null) {
                    BSXQPanel.GetComponent<XiangQian>().Update_EquipIcon(url);
                }
                break;
            case BOLI:
                if (ZBBLPanel != null) {
                    ZBBLPanel.GetComponent<BoLi>().Update_EquipIcon(url);
                }
                break;
            case FUMO:
                if (FUMOPanel != null) {
                    // The ZBFM panel takes the URL through SetTexture rather than
                    // Update_EquipIcon.
                    FUMOPanel.GetComponent<ZBFuMo>().SetTexture(url);
                }
                break;
        }

    }

    /// <summary>
    /// Routes an item icon URL only to the HECHENG or BOLI panel; for any other PanelState, or
    /// before the panel is instantiated, the URL is dropped.
    /// </summary>
    public void Update_ItemIcon(string url) {
        switch (PanelState) {
            case HECHENG:
                if (DJHCPanel != null) {
                    DJHCPanel.GetComponent<HeCheng>().Update_ItemIcon(url);
                }
                break;
            case BOLI:
                if (ZBBLPanel != null) {
                    ZBBLPanel.GetComponent<BoLi>().Update_ItemIcon(url);
                }
                break;
        }

    }

    /// <summary>
    /// Enables or disables the colliders of four tab buttons; ZBBLButton and ZBFMBtn keep their
    /// current collider state.
    /// </summary>
    public void SetButtonCollider(bool isActive) {
        ZBQHButton.GetComponent<Collider>().enabled = isActive;
        DJHCButton.GetComponent<Collider>().enabled = isActive;
        BSXQButton.GetComponent<Collider>().enabled = isActive;
        ZBXLButton.GetComponent<Collider>().enabled = isActive;
    }

}
