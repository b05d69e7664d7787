/*
 * One clickable row in a list: Init parses a content string into label text, a star count, two
 * flags and a link payload. OnGoTo passes that payload to XmlDataParse.ParseLinkText when the row
 * allows it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class IWantBeStrongRow : MonoBehaviour {
    public UILabel labelText;
    public List<GameObject> starList;
    public UIDragScrollView drag;
    string eventStr;
	bool canGoTo = false;
	bool isOpenWindow = false;
	XmlDataParse xmlDataParse;

    void Start() {
		xmlDataParse = Global.mGameReceive.GetComponent<XmlDataParse>();
    }

    public void SetScrollView(UIScrollView view) {
        drag.scrollView = view;
    }

    /// <summary>
    /// Fields 0–3 from SplitString on '_' give the text, the star count, the go-to flag and the
    /// reopen flag. The payload runs from the first '&lt;' to the end, with its first and last
    /// characters dropped: "&lt;abc&gt;" gives abc.
    /// </summary>
    public void Init(string content) {
        int beginIndex = content.IndexOf("<");
        string str1 = content.Substring(beginIndex);
        eventStr = str1.Substring(1, str1.Length-2);
        string[] strs = Global.SplitString(content, '_');
        labelText.text = strs[0];
        SetStar(int.Parse(strs[1]));
		SetFlag(strs[2]);
		SetOpenWindowFlag(strs[3]);
    }

    void SetStar(int number) {
        for (int i = 0; i < starList.Count; i++) {
            // Shows the first number stars and hides the rest; a number of zero or less hides all
            // of them.
            starList[i].SetActive(i < number);
        }
    }

	void SetFlag(string flag){
		switch(flag) {
		// Flags "1", "3" and "4" enable OnGoTo; any other value disables it.
		case "1":
		case "3":
		case "4":
			canGoTo = true;
			break;
		default:
			canGoTo = false;
			break;
		}
	}

	void SetOpenWindowFlag(string flag) 
	{
		isOpenWindow = flag.Equals("1") ? true : false;
	}

    public void OnGoTo() {
		if(!canGoTo) {
            return;
        }
		if(isOpenWindow)
		{
			// When the row's fourth field is "1", the receiver's reopen flag is set to 2 before
			// the link is followed.
			Global.uiMsgReceive.isNeedToReOpenIWantBeStrongFlag = 2;
		}
		xmlDataParse.ParseLinkText(eventStr, string.Empty, false, 0);
    }
}
