/*
 * Builds a row of selectable reward items from a message string and lets the player confirm one.
 * init parses Msg, spawns one RewardItem per entry 140 units apart centred on zero, then selects
 * the first item. Each click moves the XuanZhong highlight onto the clicked item and records its
 * position. FixedUpdate cycles the highlight through four sprite frames. Confirming sends the
 * parsed Script number and the function name at the recorded index to
 * Global.mInterClient.ItemTalk, then destroys the panel.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class SelectItemPanel : MonoBehaviour {

    	public GameObject ItemPre;

	public  GameObject BtnSure;

	public UISprite XuanZhong;
	
	public GameObject BtnClose;
	
	public Transform ItemTrList;

 	string Script;

	int id;

	string[] FuntionNameArr;

    private List<RewardItem> xuanzhongList=new List<RewardItem>();

	void Awake () {
		UIEventListener.Get(BtnSure).onClick = OnClickSure;
		UIEventListener.Get(BtnClose).onClick = OnClickClose;
	}
	
	public void init(string Msg)
	{
		// Only the text before the first '?' is read for items. Its part before '&' holds
		// '#'-separated "typeId*data" entries, and the part after holds '#'-separated function
		// names. For example, "1*a#2*b&f1#f2?..." gives two items and the names f1 and f2.
		string[] temp = Msg.Split(new char[] { '?' },StringSplitOptions.RemoveEmptyEntries);

		temp=temp[0].Split(new char[] { '&' },StringSplitOptions.RemoveEmptyEntries);

						FuntionNameArr=temp[1].Split(new char[] { '#' },StringSplitOptions.RemoveEmptyEntries);

		temp=temp[0].Split(new char[] { '#' },StringSplitOptions.RemoveEmptyEntries);
		
		id = 0;
		
		// Empty segments are removed, so this takes the second non-empty '|' segment, which
		// OnClickSure parses as an int. For example, "x||42" yields "42".
		Script = Msg.Split(new char[] { '|', '|' }, StringSplitOptions.RemoveEmptyEntries)[1];

		// size is half the row's span. Three items give size 140 and x positions -140, 0 and 140.
		float size = 140*(temp.Length - 1) * 0.5f;
		
		for (int i = 0; i < temp.Length; i++)
		{
			GameObject go = GameObject.Instantiate(ItemPre);
			go.transform.parent = ItemTrList;
			go.transform.localScale = Vector3.one;
			go.transform.localPosition = new Vector3(-size + i * 140, 70.0f, 0.0f);
			go.SetActive(true);
			go.name = i.ToString();
			RewardItem item = go.GetComponent<RewardItem>();
			UIEventListener.Get(item.BG).onClick = OnClickPreItem;
					string[] tempitem=temp[i].Split(new char[] { '*' }, StringSplitOptions.RemoveEmptyEntries);
			// A missing '*' part or a non-numeric type id throws here.
			item.AutoSetData(int.Parse(tempitem[0]),tempitem[1]);
					xuanzhongList.Add(item);
		}

        // Because showTip is false, the initial selection closes any open tip instead of showing
        // one. Later clicks show the tip.
        showTip = false;

        OnClickPreItem(xuanzhongList[0].gameObject);			
	}

    float mTime = 0.0f;

    bool showTip = false;

    int ShinePicState = 1;

    int index = 0;
    void FixedUpdate()
    {
        if (XuanZhong.gameObject.activeSelf)
        {
            UpdateXuanZhong();
        }
    }

    void UpdateXuanZhong()
    {
        mTime += Time.deltaTime;
        // Each time the accumulated time reaches SelectedEffectTime, the frame advances. It cycles
        // 1 to 4, giving sprite names "0001" through "0004", and then wraps back to 1.
        if (mTime >= Global.uiMsgReceive.SelectedEffectTime)
        {
            mTime = 0;
            ShinePicState++;
            if (ShinePicState > 4) ShinePicState = 1;
            if (XuanZhong != null)
                XuanZhong.spriteName = "000" + ShinePicState;
        }
    }

	void OnClickClose(GameObject go) {
		Destroy(gameObject);
	}
	void OnClickSure(GameObject go) {

		Global.mInterClient.ItemTalk(int.Parse(Script), 0, FuntionNameArr[index]);

		OnClickClose(null);
	}
	
	void OnClickPreItem(GameObject go) {
		// The click arrives on item.BG, so the RewardItem is looked up from there upward.
		RewardItem Item = go.transform.GetComponentInParent<RewardItem>();
		id = Item.mTypeID;

                if (showTip)
                {
                    Item.ShowTips();
                }
                else
                {
                    Global.uiMsgReceive.itemTipPanel.CloseTip();
                }


                showTip = true;

                // index is the clicked item's place. OnClickSure uses it to pick the function name,
                // so names must follow item order.
                for (int i = 0; i < xuanzhongList.Count;i++ )
                {
                    if (Item == xuanzhongList[i])
                    { index = i;
                        // Parenting the highlight under the selected item at a fixed offset makes
                        // it follow that item.
                        XuanZhong.transform.parent = xuanzhongList[i].transform;
                        XuanZhong.transform.localPosition = new Vector3(48, -48, 0);
                        XuanZhong.gameObject.SetActive(true);
                    }
                }

	}


}
