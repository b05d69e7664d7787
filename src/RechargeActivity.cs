/*
 * Builds and refreshes a recharge-activity window from '?', '$', '#', '*', '&' and '|' delimited
 * strings. Init with talk id 0 creates one tab button per activity and selects the first one.
 * Click_TagButton pools the current tiers and items, hides the content and requests that tab; data
 * passed to Init with any other id then goes to InitTagData, which lays out each reward tier and
 * its items. Icons and item descriptions that are not yet available are queued for
 * Update_rechargeIcon or the UpdataItemDef coroutine. The Back* handlers patch single tiers by
 * mID, LoadingBuffer reveals the content, and Update spins the loading indicator meanwhile.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RechargeActivity : MonoBehaviour 
{
    /// <summary>
    /// Set from outside this class; Init reads its pending tab counts from it, and InitTagData
    /// hands it to every item it builds.
    /// </summary>
    [System.NonSerialized]
    public UIMsgReceive _UiMsgReceive;

    public GameObject Res_ButtonItem;
    public GameObject Res_Tag;
    public GameObject Res_Item;
    public UILabel Label_Title;
    public UILabel Label_Explanation;
    public BoxCollider Box_Explanation;
    public UIPanel UIPanel_Explanation;
    public UIScrollView UIDraggable_Explanation;
    /// <summary>
    /// Each icon that loads gets its own new Material built on this shader.
    /// </summary>
    public Shader Item_Shader;

    /// <summary>
    /// mItemTip is a single shared object: Click_Item parents it under the clicked item, and
    /// Click_TagButton moves it back under this window.
    /// </summary>
    public ItemTipPanel mItemTipPanel;
    public Transform mItemTip;

    public UIGrid ButtonItemsGrid;
    public UIGrid TagsItemGrid;
    public GameObject mButtonListSlider;

    public Transform SetButton;

    private UIPanel TagsItemPanel;

    public GameObject mContent;
    public Transform mLoading;
    public List<UISprite> mItemSprite = new List<UISprite>();

    /// <summary>
    /// Unscaled seconds gathered since the spinner last turned; reset to 0 after each step.
    /// </summary>
    float LoadingTime;

    /// <summary>
    /// Last raw tab reply kept per tab id; it is written in Init and nothing in this class reads it
    /// back.
    /// </summary>
    private Dictionary<int, string> TagData = new Dictionary<int, string>();
    /// <summary>
    /// Inactive tier objects kept for reuse; Click_TagButton fills it and InitTagData takes from
    /// the front.
    /// </summary>
    private List<GameObject> TagItemsPoor = new List<GameObject>();
    /// <summary>
    /// Inactive item objects kept for reuse; Click_TagButton adds to the end and InitTagData takes
    /// from the front.
    /// </summary>
    private List<GameObject> ItemsPoor = new List<GameObject>(); 
    [System.NonSerialized]
    public List<RechargeActivityButton> ButtonItemArr = new List<RechargeActivityButton>();
    /// <summary>
    /// Tiers shown for the current tab, in creation order; the Back* handlers search it by mID, and
    /// SetLQSuccessButton indexes it by tier number minus one.
    /// </summary>
    private List<RechargeActivityTagItems> TagItemsArr = new List<RechargeActivityTagItems>();
    private List<RechargeActivityItem> ItemsArr = new List<RechargeActivityItem>();
    /// <summary>
    /// Items whose description is known but whose icon bytes were not yet loadable;
    /// Update_rechargeIcon applies the texture once the matching url is reported.
    /// </summary>
    private List<RechargeActivityItem> UpdataIconArr = new List<RechargeActivityItem>();
    /// <summary>
    /// Items still waiting for their description; UpdataItemDef polls this list.
    /// </summary>
    private List<RechargeActivityItem> UpdataItemDefArr = new List<RechargeActivityItem>();
    /// <summary>
    /// Items of the tier being built, used to place exchange tiers by hand; cleared after each
    /// tier.
    /// </summary>
    private List<RechargeActivityItem> Itemslist = new List<RechargeActivityItem>();
    /// <summary>
    /// Id of the selected tab, set on click and used as the TagData key.
    /// </summary>
    private int NowTag;
    /// <summary>
    /// Set by the first talk-id-0 call so the tab buttons are built only once.
    /// </summary>
    private bool InitData;
    /// <summary>
    /// Tab requests sent minus replies received; Init handles a reply only when this drops to zero
    /// or below.
    /// </summary>
    private int WaitDataNum;
    /// <summary>
    /// Input item count of the current exchange tier, or 0 for other tiers; it decides hand
    /// placement and whether the arrow shows.
    /// </summary>
    private int Sprilt;
    /// <summary>
    /// Points each assigned sprite in mItemSprite at the shared item atlas; null entries are
    /// skipped.
    /// </summary>
    void Start()
    {
        foreach (UISprite sprite in mItemSprite)
        {
            if (sprite != null)
            {
                sprite.atlas = Global.ItemAtlas;
            }
        }
    }

    /// <summary>
    /// Turns the loading indicator while mContent is hidden and hides it once the content shows, so
    /// Click_TagButton and LoadingBuffer control the spinner only through mContent.
    /// </summary>
    void Update()
    {
        if (mLoading != null)
        {
            if (mContent.activeSelf == false)
            {
                // Unscaled time keeps the spinner speed real-time when the game is slowed or paused.
                LoadingTime += Time.unscaledDeltaTime;
                // Steps at most once per frame, turning -8 degrees around z each time at least
                // 0.01 s has passed; at 60 frames a second that is 480 degrees a second.
                if (LoadingTime >= 0.01f)
                {
                    if (mLoading.gameObject.activeSelf == false)
                        mLoading.gameObject.SetActive(true);
                    LoadingTime = 0;
                    mLoading.Rotate(new Vector3(0, 0, -8));
                }
            }
            else
            {
                if (mLoading.gameObject.activeSelf == true)
                    mLoading.gameObject.SetActive(false);
            }
        }
        
    }

    /// <summary>
    /// Applies a finished icon download: every queued item whose icon path equals url gets a new
    /// material with the loaded texture and leaves the queue. Walking backward keeps RemoveAt from
    /// skipping the next entry. Items whose bytes or texture still fail to load stay queued for a
    /// later call.
    /// </summary>
    public void Update_rechargeIcon(string url)
    {
        string iconUrl = string.Empty;
        for (int i = UpdataIconArr.Count-1; i >= 0; i--)
        {
            iconUrl = "data/i/" + ToolsID2String.tran(UpdataIconArr[i].mIconID) + ".png";
            if (iconUrl == url)
            {
                byte[] Icon_byte = Global.netload.LoadData(iconUrl, 14850);
                if (Icon_byte != null)
                {
                    Texture Icon_png = Global.byte2texture(Icon_byte);
                    if (Icon_png != null)
                    {
                        Material mat = new Material(Item_Shader);
                        mat.mainTexture = Icon_png;
                        UpdataIconArr[i].mItem_Texture.material = mat;
                        Icon_png = null;
                        UpdataIconArr.RemoveAt(i);
                    }
                }
            }
        }

    }

    /// <summary>
    /// The id is whatever follows the first "lk" in the part before the first '?'. With fewer than
    /// three '?' parts, every tier with that mID hides its button and count and shows YLQ. With
    /// three or more, the id is parsed as a 1-based tier number and the second part becomes that
    /// tier's count text: "lk2?5?x" sets TagItemsArr[1] to "5".
    /// </summary>
    public void SetLQSuccessButton(string msg)
    {
        string[] SetButtonMsg = msg.Split('?');
        string setid = SetButtonMsg[0].Substring(SetButtonMsg[0].IndexOf("lk") + 2);

        if (SetButtonMsg.Length < 3)
        {
            for (int i = 0; i < TagItemsArr.Count; i++)
            {
                if (TagItemsArr[i].mID == setid)
                {
                    TagItemsArr[i].BtnLQ.SetActive(false);
                    TagItemsArr[i].YLQ.SetActive(true);
                    TagItemsArr[i].textNum.gameObject.SetActive(false);
                }
            }
        }
        else
        {
            int tierNumber = int.Parse(setid);
            TagItemsArr[tierNumber - 1].textNum.text = SetButtonMsg[1];
        }
    }

    /// <summary>
    /// Expects "id#text" before the first '?' and sets the count text of each tier whose mID equals
    /// id.
    /// </summary>
    public void BackBSc(string msg)
    {

        string[] SetMsg = msg.Split('?');
        string[] SetButtonMsg = SetMsg[0].Split('#');
        for (int i = 0; i < TagItemsArr.Count; i++)
        {
            if (TagItemsArr[i].mID == SetButtonMsg[0])
            {
                TagItemsArr[i].textNum.text = SetButtonMsg[1];
            }
        }
    }

    /// <summary>
    /// Expects "id#flag#text"; flag goes through bool.Parse, so it must read True or False in any
    /// letter case or the call throws.
    /// </summary>
    public void BackBottom(string msg)
    {

        string[] SetMsg = msg.Split('?');
        string[] SetButtonMsg = SetMsg[0].Split('#');
        for (int i = 0; i < TagItemsArr.Count; i++)
        {
            if (TagItemsArr[i].mID == SetButtonMsg[0])
            {
               TagItemsArr[i].BottomText.gameObject.SetActive(bool.Parse(SetButtonMsg[1]));
               TagItemsArr[i].BottomText.text = SetButtonMsg[2];
            }
        }
    }

    /// <summary>
    /// Expects "id#state#sprite". States D, E and O echo the matching cases in InitTagData, but E
    /// here only re-enables the button collider and O also sets YLQ's sprite to the third field.
    /// Any other state changes nothing.
    /// </summary>
    public void BackReshButton(string msg)
    {
        string[] SetMsg = msg.Split('?');
        string[] SetButtonMsg = SetMsg[0].Split('#');
        for (int i = 0; i < TagItemsArr.Count; i++)
        {
            if (TagItemsArr[i].mID == SetButtonMsg[0])
            {
                switch (SetButtonMsg[1])
                {
                    case "D":
                        TagItemsArr[i].BtnLQ.SetActive(true);
                        TagItemsArr[i].BtnLQ.GetComponent<UISprite>().spriteName = "lingqu_b";
                        TagItemsArr[i].Btnname.gameObject.SetActive(false);
                        TagItemsArr[i].BtnLQ.GetComponent<BoxCollider>().enabled = false;
                        TagItemsArr[i].YLQ.SetActive(false);
                        break;
                    case "E":
                        TagItemsArr[i].BtnLQ.GetComponent<BoxCollider>().enabled = true;
                        break;
                    case "O":
                        TagItemsArr[i].BtnLQ.SetActive(false);
                        TagItemsArr[i].YLQ.SetActive(true);
                        TagItemsArr[i].YLQ.GetComponent<UISprite>().spriteName = SetButtonMsg[2];
                        break;
                    default:
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Expects "id#event#label": hides the tier's count, stores the event string and relabels the
    /// tier's button.
    /// </summary>
    public void BackLQSuccessButton(string msg)
    {
        string[] SetMsg = msg.Split('?');
        string[] SetButtonMsg = SetMsg[0].Split('#');
        for (int i = 0; i < TagItemsArr.Count; i++)
        {
            if (TagItemsArr[i].mID == SetButtonMsg[0])
            {
                TagItemsArr[i].textNum.gameObject.SetActive(false);
                TagItemsArr[i].EventStr = SetButtonMsg[1];
                TagItemsArr[i].Btnname.text = SetButtonMsg[2];
            }
        }
    }

    /// <summary>
    /// Talk id 0 carries the tab list; any other id carries the content of the tab that was
    /// requested.
    /// </summary>
    public void Init(int talkid,string msg)
    {
        switch (talkid)
        {
            case 0:
                // Later id-0 messages are ignored so the tab buttons are not built twice.
                if (InitData)
                    return;
                InitData = true;
                int buttonCount = 0;
                // Expected format before the first '?' is "title$name|id#name|id...". For example
                // "Gifts$Daily|3#Weekly|5" yields the title Gifts and two buttons with ids 3 and
                // 5.
                string[] BackMsg = msg.Split(new char[] {'?'},System.StringSplitOptions.RemoveEmptyEntries);
                string[] UiData = BackMsg[0].Split(new char[]{'$'},System.StringSplitOptions.RemoveEmptyEntries);
                Label_Title.text = UiData[0];
                string[] buttonList = UiData[1].Split(new char[] { '#' }, System.StringSplitOptions.RemoveEmptyEntries);
                for(int i =0;i < buttonList.Length;i++)
                {
                    if(buttonList[i] == string.Empty)
                        continue;
                    string[] buttonData = buttonList[i].Split(new char[] { '|' },System.StringSplitOptions.RemoveEmptyEntries);
                    GameObject ObjButton = Object.Instantiate(Res_ButtonItem);
                    // Names run 80_ButtonItem, 81_ButtonItem and so on in message order.
                    ObjButton.name = (80 + buttonCount) + "_ButtonItem";
                    ObjButton.transform.parent = ButtonItemsGrid.transform;
                    ObjButton.transform.localScale = Vector3.one;
                    ObjButton.transform.localPosition = Vector3.zero;
                    RechargeActivityButton activityButton = ObjButton.GetComponent<RechargeActivityButton>();
                    activityButton._RechargeActivity = this;
                    activityButton.ButtonName.text = buttonData[0];
                    // A non-numeric id leaves ButtonID at 0.
                    int.TryParse(buttonData[1],out activityButton.ButtonID);
                    ButtonItemArr.Add(activityButton);
                    buttonCount++;
                }
                ButtonItemsGrid.Reposition();
                // The slider and the scroll view are enabled only with seven or more buttons.
                if (buttonCount > 6)
                {
                    mButtonListSlider.SetActive(true);
                    ButtonItemsGrid.gameObject.GetComponent<UIScrollView>().enabled = true;
                }
                else
                {
                    mButtonListSlider.SetActive(false);
                    ButtonItemsGrid.gameObject.GetComponent<UIScrollView>().enabled = false;
                }

                // Selecting the first tab sends its request right away, so content appears without
                // a click.
                if (ButtonItemArr.Count > 0)
                {
                    NowTag = ButtonItemArr[0].ButtonID;
                    Click_TagButton(ButtonItemArr[0].ButtonID);
                }

                // Copies the pending counts held by _UiMsgReceive onto the buttons with matching
                // ids in the list of _UiMsgReceive.rechargeActivity; ids with no button are
                // ignored.
                foreach (int buttonID in _UiMsgReceive.mActivityNum.Keys)
                {
                    for (int i = 0; i < _UiMsgReceive.rechargeActivity.ButtonItemArr.Count; i++)
                    {
                        if (_UiMsgReceive.rechargeActivity.ButtonItemArr[i].ButtonID == buttonID)
                        {
                            _UiMsgReceive.rechargeActivity.ButtonItemArr[i].SetNumPoint(_UiMsgReceive.mActivityNum[buttonID]);
                        }
                    }
                }
                break;
            default:
                {
                    // Each Click_TagButton raised WaitDataNum, so when several tabs were clicked
                    // before their replies came, all but the last reply to arrive stop here. Two
                    // clicks set it to 2; the first reply drops it to 1 and is skipped.
                    WaitDataNum--;
                    if (WaitDataNum > 0)
                    {
                        return;
                    }
                    // The copy is stored under NowTag, the tab last clicked, not under talkid.
                    if (TagData.ContainsKey(NowTag))
                    {
                        TagData[NowTag] = msg;
                    }
                    else
                    {
                        TagData.Add(NowTag, msg);
                    }
                    InitTagData(msg, talkid);
                    break;
                }
        }
    }

    /// <summary>
    /// Builds the tiers of one tab. Before the first '?', msg holds "explanation$tiers", where
    /// tiers are '#'-separated groups of '*'-separated title/items pairs. After it comes a
    /// '#'-separated list of button entries ending at "_|". Tier and item objects come from the
    /// pools before new ones are instantiated, and LoadingBuffer finishes the layout.
    /// </summary>
    void InitTagData(string msg, int id)
    {
        int result;
        string[] BackMsg = msg.Split(new char[] { '?' }, System.StringSplitOptions.RemoveEmptyEntries);
        // The cut stops at "_|"; the '#' just ahead of it leaves an empty entry that the split
        // removes. IndexOf returns -1 when "_|" is missing, and the Substring then throws.
        int int_start = BackMsg[1].IndexOf("_|");
        string Buttonstr = BackMsg[1].Substring(0, int_start);
        BackMsg = BackMsg[0].Split(new char[] {'$'},System.StringSplitOptions.RemoveEmptyEntries);
        string[] BackArr = Buttonstr.Split(new char[] {'#'},System.StringSplitOptions.RemoveEmptyEntries);
        Label_Explanation.text = BackMsg[0];
        // Removing any running SpringPanel keeps it from pulling the panel away from the position
        // and clip reset below.
        SpringPanel sp = UIPanel_Explanation.gameObject.GetComponent<SpringPanel>();
        Object.Destroy(sp);
        // The explanation view is reset to the same fixed clip rectangle and origin each time a
        // tab loads.
        UIPanel_Explanation.clipRange = new Vector4(113, 159, 808, 185);
        UIPanel_Explanation.clipOffset = Vector2.zero;
        UIPanel_Explanation.transform.localPosition = Vector3.zero;
        // The explanation's collider is on only when the label is at least 190 tall.
        if(Label_Explanation.height < 190)
        {
            Box_Explanation.enabled = false;
        }
        else
        {
            Box_Explanation.enabled = true;
        }
        // Dragging is enabled whenever tier data follows the explanation.
        if (BackMsg.Length > 1)
        {
            UIDraggable_Explanation.enabled = true;
        }
        else
        {
            UIDraggable_Explanation.enabled = false;
        }

        int TagNum = 0;
        // A reply with no '$' part has no tiers.
        BackMsg = BackMsg.Length > 1 ? BackMsg[1].Split(new char[] {'#'},System.StringSplitOptions.RemoveEmptyEntries) : new string[0];
        for (int i = 0; i < BackMsg.Length; i++)
        {
            if(BackMsg[i] == string.Empty)
                continue;
            string[] tagData = BackMsg[i].Split(new char[] {'*'},System.StringSplitOptions.RemoveEmptyEntries);
            // Pairs are title then items, so an odd trailing entry is dropped: "A*x|y*B*z" gives
            // two tiers.
            for (int j = 0; j < tagData.Length / 2; j++)
            {
                GameObject Tag;
                if (TagItemsPoor.Count == 0)
                {
                    Tag = Object.Instantiate(Res_Tag);
                }
                else
                {
                    Tag = TagItemsPoor[0];
                    TagItemsPoor.RemoveAt(0);
                }

                
                // The count runs across every group of this tab, starting at 0.
                Tag.name = TagNum + "_Tag";
                Tag.transform.parent = TagsItemGrid.transform;
                Tag.transform.localScale = Vector3.one;
                Tag.transform.localPosition = Vector3.zero;
                Tag.SetActive(true);
                RechargeActivityTagItems activityTagItems = Tag.GetComponent<RechargeActivityTagItems>();
                TagItemsArr.Add(activityTagItems);

                // Button entries line up with the tiers of all groups in order, so BackArr needs
                // at least as many entries as tiers.
                string[] buttonMsg = BackArr[TagNum++].Split(new char[] {'&'},System.StringSplitOptions.RemoveEmptyEntries);
                // Button entry fields are text (optionally "text_bottom"), mID, state, then an
                // optional count or event string. "Get&2&E&3/5" gives tier id 2, a clickable
                // button and the count 3/5.
                activityTagItems.mID = buttonMsg[1];
                activityTagItems.talkid = id;
                if (buttonMsg[0].Contains("_"))
                {
                    string[] str = buttonMsg[0].Split(new char[] {'_'},System.StringSplitOptions.RemoveEmptyEntries);
                    activityTagItems.Btnname.text = str[0];
                    activityTagItems.BottomText.gameObject.SetActive(true);
                    activityTagItems.BottomText.text = str[1];
                }
                else
                {
                    activityTagItems.BottomText.gameObject.SetActive(false);
                    activityTagItems.Btnname.text = buttonMsg[0];
                }

                // A fourth field containing "event" is stored as EventStr and the count is hidden;
                // any other fourth field is shown as the count.
                if (buttonMsg.Length > 3)
                {
                    if (buttonMsg[3].Contains("event") == false)
                    {
                        activityTagItems.textNum.gameObject.SetActive(true);
                        activityTagItems.textNum.text = buttonMsg[3];
                        activityTagItems.EventStr = string.Empty;
                    }
                    else
                    {
                        activityTagItems.textNum.gameObject.SetActive(false);
                        activityTagItems.EventStr = buttonMsg[3];
                    }
                }
                else
                {
                    activityTagItems.EventStr = string.Empty;
                    activityTagItems.textNum.gameObject.SetActive(false);
                }

                // D shows a disabled button, E an enabled one with its label, and O hides the
                // button and shows YLQ; any other state leaves a pooled object as it last looked.
                switch (buttonMsg[2])
                {
                    case "D":
                        activityTagItems.BtnLQ.SetActive(true);
                        activityTagItems.BtnLQ.GetComponent<UISprite>().spriteName = "lingqu_b";
                        activityTagItems.Btnname.gameObject.SetActive(false);
                        activityTagItems.BtnLQ.GetComponent<BoxCollider>().enabled = false;
                        activityTagItems.YLQ.SetActive(false);
                        break;
                    case "E":
                        activityTagItems.BtnLQ.SetActive(true);
                        activityTagItems.BtnLQ.GetComponent<BoxCollider>().enabled = true;
                        activityTagItems.BtnLQ.GetComponent<UISprite>().spriteName = "anniu_a";
                        activityTagItems.Btnname.gameObject.SetActive(true);
                        activityTagItems.YLQ.SetActive(false);
                        break;
                    case "O":
                        activityTagItems.BtnLQ.SetActive(false);
                        activityTagItems.YLQ.SetActive(true);
                        activityTagItems.textNum.gameObject.SetActive(false);
                        break;
                    default:
                        break;
                }
               
                activityTagItems.mTitle.text = tagData[j * 2];

                string[] ItemData;

                // Exchange tiers read their items as "inputs%outputs", each side '|'-separated,
                // and the outputs may end in "_text", which becomes the tier count. The input
                // count goes to Sprilt, and inputs and outputs are merged into one list so the
                // loop below handles them alike.
                if (buttonMsg[0].Contains("兑换"))
                {
                    ItemData = tagData[j * 2 + 1].Split(new char[] {'%'},System.StringSplitOptions.RemoveEmptyEntries);
                    List<string> list = new List<string>();
                    if (ItemData[0].Contains("|"))
                    {
                        string[] DhStr = ItemData[0].Split(new char[] {'|'},System.StringSplitOptions.RemoveEmptyEntries);
                        for (int n = 0; n < DhStr.Length; n++)
                        {
                            list.Add(DhStr[n]);
                        }
                    }
                    else
                    {
                        list.Add(ItemData[0]);
                    }
                    Sprilt = 0;
                    Sprilt = list.Count;
                    if (ItemData[1].Contains("_"))
                    {
                        string[] outputParts = ItemData[1].Split(new char[] {'_'},System.StringSplitOptions.RemoveEmptyEntries);
                        if (outputParts[0].Contains("|"))
                        {
                            string[] outputItems = outputParts[0].Split(new char[] {'|'},System.StringSplitOptions.RemoveEmptyEntries);
                            for (int k = 0; k < outputItems.Length; k++)
                            {
                                list.Add(outputItems[k]);
                            }
                        }
                        else if (outputParts[0].Contains("|"))
                        {
                            list.Add(outputParts[0].Substring(0,outputParts[0].Length - 1));
                        }
                        else
                        {
                            list.Add(outputParts[0]);
                        }
                        activityTagItems.textNum.gameObject.SetActive(true);
                        activityTagItems.textNum.text = outputParts[1].Substring(0);
                    }
                    else
                    {
                        // Without "_", the output part loses its last character before it is
                        // added.
                        list.Add(ItemData[1].Substring(0,ItemData[1].Length - 1));
                    }
                    ItemData = list.ToArray();
                }
                else
                {
                    // Other tiers read a plain '|'-separated list and are placed by the grid.
                    Sprilt = 0;
                    ItemData = tagData[j * 2 + 1].Split(new char[] {'|'},System.StringSplitOptions.RemoveEmptyEntries);
                }
                for (int n = 0; n < ItemData.Length; n++)
                {
                    // Each item is "itemId&count", where count may be "count_text"; that text
                    // replaces the tier count.
                    string[] ItemMsg = ItemData[n].Split(new char[] {'&'},System.StringSplitOptions.RemoveEmptyEntries);
                    GameObject ObjItem;
                    RechargeActivityItem activityItem;
                    // Pooled items are used first; either way each one is tracked in ItemsArr so
                    // Click_TagButton can reset and pool it.
                    if (ItemsPoor.Count == 0)
                    {
                       ObjItem = Object.Instantiate(Res_Item);
                       activityItem = ObjItem.GetComponent<RechargeActivityItem>();
                       ItemsArr.Add(activityItem);
                    }
                    else
                    {
                        ObjItem = ItemsPoor[0];
                        ItemsPoor.RemoveAt(0);
                        activityItem = ObjItem.GetComponent<RechargeActivityItem>();
                        ItemsArr.Add(activityItem);
                    }

                    // More than eight items wrap into two rows: 9 items gives 5 per line.
                    if (ItemData.Length > 8)
                    {
                        ObjItem.transform.localScale = Vector3.one;
                        activityTagItems.mItemsTransform.cellWidth = 100;
                        activityTagItems.mItemsTransform.cellHeight = 110;
                        activityTagItems.mItemsTransform.maxPerLine = (ItemData.Length + 1) / 2;
                        activityTagItems.mCenter.height = 290;
                        activityTagItems.mCenter.transform.localPosition = new Vector3(90, -60, 0);
                        activityTagItems.mCenter.GetComponent<BoxCollider>().size = new Vector3(790, 290, 0);
                    }
                    else
                    {
                        ObjItem.transform.localScale = Vector3.one;
                        activityTagItems.mItemsTransform.cellWidth = 100;
                        activityTagItems.mItemsTransform.cellHeight = 110;
                        // A maxPerLine of 0 lets all the items run on one line.
                        activityTagItems.mItemsTransform.maxPerLine = 0;
                        activityTagItems.mCenter.height = 160;
                        activityTagItems.mCenter.transform.localPosition = new Vector3(90, 0, 0);
                        activityTagItems.mCenter.GetComponent<BoxCollider>().size = new Vector3(810, 180, 0);
                    }


                    ObjItem.name = n + "_Item";
                    ObjItem.transform.parent = activityTagItems.mItemsTransform.transform;
                    ObjItem.transform.localScale = Vector3.one;
                    ObjItem.transform.localPosition = new Vector3(0, 0, -2);
                    ObjItem.SetActive(true);
                    if (activityItem.transform.gameObject.activeSelf)
                    {
                        Itemslist.Add(activityItem);
                    }
                    activityItem._UiMsgReceive = _UiMsgReceive;
                    activityItem._RechargeActivity = this;
                    if (ItemMsg[1].Contains("_"))
                    {
                        string[] Numstr = ItemMsg[1].Split(new char[] {'_'},System.StringSplitOptions.RemoveEmptyEntries);
                        activityItem.Init_ItemNum(Numstr[0]);
                        activityTagItems.textNum.gameObject.SetActive(true);
                        activityTagItems.textNum.text = Numstr[1];
                    } 
                    else
                    {
                        activityItem.Init_ItemNum(ItemMsg[1]);
                    }

                    // An unparsable id leaves result, and so mItemID, at 0.
                    int.TryParse(ItemMsg[0], out result);
                    activityItem.mItemID = result;
                    // With the description already known, the effect and icon are set now, and a
                    // missing icon file queues the item for Update_rechargeIcon.
                    if (Global.mInterClient.mItemDesp2.ContainsKey(result))
                    {
                        SetItemEffect(activityItem);
                        string szIconUrl;
                        // The icon id and path are read under a lock on the shared description
                        // table.
                        lock (Global.mInterClient.mItemDesp2)
                        {
                            activityItem.mIconID = Global.mInterClient.mItemDesp2[result].mIconID;
                            szIconUrl = "data/i/" + ToolsID2String.tran(activityItem.mIconID) + ".png";
                        }

                        byte[] Icon_byte = Global.netload.LoadData(szIconUrl, 14850);
                        if (Icon_byte != null)
                        {
                            Texture Icon_png = Global.byte2texture(Icon_byte);
                            if (Icon_png != null)
                            {
                                Material _material = new Material(Item_Shader);
                                _material.mainTexture = Icon_png;
                                activityItem.mItem_Texture.material = _material;
                                Icon_png = null;
                            }
                        }
                        else
                        {
                            UpdataIconArr.Add(activityItem);
                        }
                    }
                    else
                    {
                        // Otherwise the description is requested and the item is queued. The
                        // poller starts only when the queue goes from empty to one entry, so a
                        // single UpdataItemDef runs at a time.
                        Global.mInterClient.GetItemDesp(activityItem.mItemID,string.Empty);
                        UpdataItemDefArr.Add(activityItem);
                        if (UpdataItemDefArr.Count == 1)
                        {
                            StartCoroutine("UpdataItemDef");
                        }
                    }
                }

                // Exchange tiers are placed by hand 100 apart, with one empty cell after the
                // inputs; 2 inputs and 1 output sit at x 0, 100 and 300.
                if (Sprilt != 0)
                {
                    for (int n = 0; n < Itemslist.Count; n++)
                    {
                        if (n < Sprilt)
                        {
                            Itemslist[n].transform.localPosition = new Vector3(n * 100, 0, 0);
                        }
                        else
                        {
                            Itemslist[n].transform.localPosition = new Vector3((n + 1) *100, 0, 0);
                        }
                    }
                }
                // The arrow shows only on exchange tiers, and LoadingBuffer skips grid layout for
                // those tiers.
                activityTagItems.jiantou.SetActive(Sprilt != 0);
                Itemslist.Clear();
            }
        }
        // Restarting cancels a pending reveal from an earlier reply, so only one LoadingBuffer
        // runs.
        StopCoroutine("LoadingBuffer");
        StartCoroutine("LoadingBuffer");
    }

    /// <summary>
    /// Waits 0.2 s of scaled time, then shows the content, which also makes Update hide the
    /// spinner, and then lays out the tiers.
    /// </summary>
    IEnumerator LoadingBuffer()
    {
        yield return new WaitForSeconds(0.2f);
        mContent.SetActive(true);
        Label_Explanation.ResizeCollider();
        // InitTagData shows the arrow of each exchange tier, whose items it placed by hand; the
        // grid lays out the other tiers.
        for (int i = 0; i < TagItemsArr.Count; i++)
        {
            if (TagItemsArr[i].jiantou.activeSelf == false)
            {
                TagItemsArr[i].mItemsTransform.Reposition();
            }
        }

        // As with the explanation panel, a leftover SpringPanel is removed so it cannot move the
        // grid after the grid's position and clip are reset.
        SpringPanel sp = TagsItemGrid.gameObject.GetComponent<SpringPanel>();
        if (sp != null)
            Object.Destroy(sp);
        // Position and clip get the same fixed values for every tab.
        TagsItemGrid.transform.localPosition = new Vector3(30, -59, 0);


        TagsItemPanel = TagsItemGrid.gameObject.GetComponent<UIPanel>();
        TagsItemPanel.clipRange = new Vector4(90, -44, 772.8f, 304);
        TagsItemPanel.clipOffset = Vector2.zero;
        TagsItemGrid.Reposition();
    }

    /// <summary>
    /// Turns the effect on with a random effect id from 0 to 3 and picks the color from the item's
    /// quality. Qualities 1 to 5 map to Blue, Purple, Yellow, Orange and Red when DisplayMap's flag
    /// for that quality is set; otherwise the color is empty and the effect stays on. Any other
    /// quality turns the effect off. The description must already be in mItemDesp2, or the lookup
    /// throws.
    /// </summary>
    private void SetItemEffect(RechargeActivityItem activityItem)
    {
        activityItem.OpenEffect = true;
        activityItem.mEffectID = Random.Range(0, 4);
        switch (Global.mInterClient.mItemDesp2[activityItem.mItemID].mQuality)
        {
            case 1:
                if (DisplayMap.mBlueEffectFlag)
                {
                    activityItem.EffectColor = "Blue";
                }
                else
                {
                    activityItem.EffectColor = string.Empty;
                }
                break;
            case 2:
                if (DisplayMap.mPurpleEffectFlag)
                {
                    activityItem.EffectColor = "Purple";
                }
                else
                {
                    activityItem.EffectColor = string.Empty;
                }
                break;
            case 3:
                if (DisplayMap.mGoldenEffectFlag)
                {
                    activityItem.EffectColor = "Yellow";
                }
                else
                {
                    activityItem.EffectColor = string.Empty;
                }
                break;
            case 4:
                if (DisplayMap.mOrangeEffectFlag)
                {
                    activityItem.EffectColor = "Orange";
                }
                else
                {
                    activityItem.EffectColor = string.Empty;
                }
                break;
            case 5:
                if (DisplayMap.mRedEffectFlag)
                {
                    activityItem.EffectColor = "Red";
                }
                else
                {
                    activityItem.EffectColor = string.Empty;
                }
                break;
            default:
                activityItem.OpenEffect = false;
                break;
        }
    }

    /// <summary>
    /// Checks the waiting items once a second and sets the effect and icon of each item whose
    /// description has arrived. An item leaves the queue only once its texture is applied, and
    /// walking backward keeps RemoveAt from skipping entries. The loop ends when the queue is
    /// empty.
    /// </summary>
    IEnumerator UpdataItemDef()
    {
        bool _check = true;
        while (_check)
        {
            for (int i = UpdataItemDefArr.Count - 1; i >= 0; i--)
            {
                if (Global.mInterClient.mItemDesp2.ContainsKey(UpdataItemDefArr[i].mItemID))
                {
                    SetItemEffect(UpdataItemDefArr[i]);
                    string szIconUrl;
                    lock (Global.mInterClient.mItemDesp2)
                    {
                        UpdataItemDefArr[i].mIconID = Global.mInterClient.mItemDesp2[UpdataItemDefArr[i].mItemID].mIconID;
                        szIconUrl = "data/i/" + ToolsID2String.tran(UpdataItemDefArr[i].mIconID) + ".png";
                    }

                    byte[] Icon_byte = Global.netload.LoadData(szIconUrl, 14850);
                    if (Icon_byte != null)
                    {
                        Texture Icon_png = Global.byte2texture(Icon_byte);
                        if (Icon_png != null)
                        {
                            Material _material = new Material(Item_Shader);
                            _material.mainTexture = Icon_png;
                            UpdataItemDefArr[i].mItem_Texture.material = _material;
                            UpdataItemDefArr.RemoveAt(i);
                            Icon_png = null;
                        }
                    }
                    else
                    {
                        UpdataIconArr.Add(UpdataItemDefArr[i]);
                    }
                }
            }
            if (UpdataItemDefArr.Count <= 0)
            {
                _check = false;
                yield return false;
            }
            else
            {
                yield return new WaitForSeconds(1.0f);
            }
        }

    }

    /// <summary>
    /// Switches tabs in several steps. The tip is hidden and moved back under this object so it is
    /// not pooled with an item. The content is hidden so that Update shows the spinner. Every tier
    /// and item returns to its pool. Then the tab's data is requested with id + "Win". Replies are
    /// matched only through WaitDataNum and NowTag.
    /// </summary>
    public void Click_TagButton(int id)
    {
        mItemTip.gameObject.SetActive(false);
        mItemTip.parent = transform;
        mContent.SetActive(false);
        for (int i = 0; i < TagItemsArr.Count; i++)
        {
            TagItemsArr[i].gameObject.SetActive(false);
            // Each tier is inserted at its mID minus 1, so mID must parse as a whole number from 1
            // up to the pool's current size plus one, or the call throws.
            TagItemsPoor.Insert(int.Parse(TagItemsArr[i].mID) - 1, TagItemsArr[i].gameObject);
        }
        TagItemsArr.Clear();
        for (int i = 0; i < ItemsArr.Count; i++)
        {
            // Items are reset to empty values so a reused one shows nothing from its previous
            // tier.
            ItemsArr[i].mItemID = 0;
            ItemsArr[i].mIconID = 0;
            ItemsArr[i].Init_ItemNum("0");
            ItemsArr[i].mItem_Texture.material = null;
            ItemsArr[i].OpenEffect = false;
            ItemsArr[i].EffectColor = string.Empty;
            ItemsArr[i].mEffectID = 0;
            ItemsArr[i].gameObject.SetActive(false);
            ItemsPoor.Add(ItemsArr[i].gameObject);
        }
        ItemsArr.Clear();
        NowTag = id;
        TagButtonBgChange(NowTag);
        WaitDataNum++;
        Global.mInterClient.IconTalk("czhd",string.Empty,id + "Win");
    }

    /// <summary>
    /// Fills the shared tip for item type TypeID and parents it to the clicked item at that item's
    /// origin, so the tip appears there.
    /// </summary>
    public void Click_Item(int TypeID,Transform itemTransform)
    {
        mItemTipPanel.Init(null,TypeID,string.Empty,true,true);
        mItemTip.parent = itemTransform;
        mItemTip.localPosition = Vector3.zero;
        mItemTipPanel.mTargetTip = mItemTip.gameObject;
        mItemTip.gameObject.SetActive(true);
    }

    /// <summary>
    /// Moves the SetButton marker onto the tab with the given id and gives that tab the selected
    /// background; every other tab gets the normal one. If no tab has the id, the marker stays
    /// where it was.
    /// </summary>
    private void TagButtonBgChange(int ButtonID)
    {
        for (int i = 0; i < ButtonItemArr.Count; i++)
        {
            if (ButtonItemArr[i].ButtonID == ButtonID)
            {
                SetButton.transform.parent = ButtonItemArr[i].transform;
                SetButton.transform.localPosition = new Vector3(7,0.3f,0);
                SetButton.transform.localScale = new Vector3(0.95f,0.95f,1);
                SetButton.gameObject.SetActive(true);
                ButtonItemArr[i].ButtonBg.spriteName = "kaianniu_a";
            }
            else
            {
                ButtonItemArr[i].ButtonBg.spriteName = "kaianniu_b";
            }
        }
    }

    /// <summary>
    /// Sends a UIMSG_OPEN_CHONGZHI message to the uiToui method on Global.mUIReceive through
    /// Unity's SendMessage.
    /// </summary>
    public void Click_Recharge()
    {
        InterSource.Msgparam m = new InterSource.Msgparam();
        m.msgType = UiMsgType.UIMSG_OPEN_CHONGZHI;
        Global.mUIReceive.SendMessage("uiToui", m);
    }
    public void Click_Mall()
    {
        Global.mInterClient.VcoinShopList(0, 0);
    }

    public void ClickSound()
    {
        Global.OpenCloseSound();
    }
}
