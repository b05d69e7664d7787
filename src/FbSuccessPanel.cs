/*
 * Shows the panel for leaving an instance. init parses a '@'-separated message into one or two
 * buttons, an optional gold amount and reward items, then starts an 11-second countdown. When the
 * countdown ends or the first button is pressed, OnClickSure reports m_Event and calls DestoryObj
 * repeatedly to clear the spawned reward items. The second button reports m_EventTwo and does not
 * run that cleanup.
 */
using UnityEngine;
using System.Collections;

public class FbSuccessPanel : MonoBehaviour {

	public GameObject BtnSure;
	public string m_Event;
	public string m_EventTwo;
	public GameObject rewarmPref;
	public UILabel time;
	public UILabel OneBtn;
	public UILabel TwoBtn;
	public UILabel GlodNum;
	GameObject rewObj;

	public void init(string msg)
	{
		// arr[0] holds the button spec and arr[1] the rewards. The two-button form reads
		// 'evt_label#evt_label@gold#rewards'.
		string[]arr = msg.Split(new char[]{'@'}, System.StringSplitOptions.RemoveEmptyEntries);
		string[] item;
		if(arr[0].Contains("#"))//判断按钮是一个还是两个
		{
			string[]buttons = arr[0].Split(new char[]{'#'}, System.StringSplitOptions.RemoveEmptyEntries);
			string[] s1 = buttons[0].Split(new char[]{'_'}, System.StringSplitOptions.RemoveEmptyEntries);
			OneBtn.text = s1[1];
			OneBtn.transform.localPosition = new Vector3(206f,-206f,0f);
	        m_Event = s1[0];
			string[] s2 = buttons[1].Split(new char[]{'_'}, System.StringSplitOptions.RemoveEmptyEntries);
			TwoBtn.text = s2[1];
	        m_EventTwo = s2[0];
			TwoBtn.gameObject.SetActive(true);

			string[] rewardParts = arr[1].Split(new char[]{'#'}, System.StringSplitOptions.RemoveEmptyEntries);
			GlodNum.gameObject.SetActive(true);
			GlodNum.text = rewardParts[0];
			// Reward entries are separated by '_', and each is 'NxName', so '3xabc_1xdef' gives
			// two items.
			item = rewardParts[1].Split(new char[]{'_'}, System.StringSplitOptions.RemoveEmptyEntries);
			time.transform.localPosition = new Vector3(-206f,-269f,0f);
		}
		else
		{
		    item = arr[0].Split(new char[]{'_'}, System.StringSplitOptions.RemoveEmptyEntries);//退出副本的按钮
		    OneBtn.text = item[1];
			OneBtn.transform.localPosition = new Vector3(0f,-206f,0f);
	        m_Event = item[0];
			TwoBtn.gameObject.SetActive(false);
			time.transform.localPosition = new Vector3(0f,-269f,0f);
	        // In the single-button form, the whole reward text minus its last four characters
	        // becomes one entry.
	        item = new string[] { arr[1].Substring(0, arr[1].Length - 4) };
		}

        for (int i = 0; i < item.Length; i++)
        {
            // rewObj keeps only the last instance made; DestoryObj takes every instance off.
            rewObj = Instantiate(rewarmPref);
            rewObj.transform.parent = transform;
            rewObj.transform.localScale = Vector3.one;
            // Items run leftward 170 apart, starting at x = -48: i=0 sits at -48 and i=1 at -218.
            rewObj.transform.localPosition = new Vector3(-1 * 170 * i - 48, -55f, 0f);
            string[] text = item[i].Split(new char[]{'x'}, System.StringSplitOptions.RemoveEmptyEntries);
            int shuliang = 0;
            // A count that fails to parse stays 0.
            int.TryParse(text[0], out shuliang);
            rewObj.GetComponent<RewardItem>().AutoSetData(shuliang, text[1]);
        }
        StartCoroutine(Waitfortime(11));
	}
	
	public void OnClickSure()
	{
		// Stops the countdown so it cannot call OnClickSure a second time.
		StopAllCoroutines();
		Global.uiMsgReceive.littleMap.SureLeaveFB();
		Global.mInterClient.IconTalk("UndercityAward",string.Empty, m_Event);
		// Cleanup starts 0.2 s later and repeats every 0.1 s until DestoryObj cancels it.
		InvokeRepeating("DestoryObj",0.2f,0.1f);
	}

	void DestoryObj()
	{
		// In Unity a destroyed object compares equal to null, so once rewObj is gone the next tick
		// cancels the repeat.
		if(rewObj!=null)
		{
		    time.text = string.Empty;
		    foreach (RewardItem item in gameObject.GetComponentsInChildren<RewardItem>(true))
		        if (item.gameObject != rewarmPref) GameObject.Destroy(item.gameObject);
		    Resources.UnloadUnusedAssets();
		    System.GC.Collect();
		}
		else
			CancelInvoke("DestoryObj");
	}
	
	public void OnClickTwo()
	{
		StopAllCoroutines();
		Global.uiMsgReceive.littleMap.SureLeaveFB();
		Global.mInterClient.IconTalk("UndercityAward",string.Empty, m_EventTwo);
	}

	IEnumerator Waitfortime(int seconds) 
	{
		// Each step waits one second, shows the remaining count and starts a fresh coroutine.
		// Starting from 11, the label reads 10s down to 0s, and the call with 0 then confirms
		// automatically about 11 s after init.
		if(seconds>0)
		{
			yield return new WaitForSeconds(1);
			seconds--;
			time.gameObject.SetActive(true);
			time.text = seconds + "s";
	        StartCoroutine(Waitfortime(seconds));
		}
		else
		{
	        OnClickSure();
		}
	}
}
