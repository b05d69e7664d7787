/*
 * Plain holder for hegemony status: the conquest flag, worship count, time left, guild name, six
 * title holders' names and four event strings.
 */
using UnityEngine;

public class IHState  {
	public bool isConquer = false;
	public string worshipNum;
	public int leftTime = 0;
	public string conquerDay;
	public string guildName;
	public string chengzhuName;
	public string chengzhuFurenName;
	public string zuohufaName;
	public string youhufaName;
	public string dajiangjunName;
	public string yuanshuaiName;
	public string mbczEvent;
	public string czflEvent;
	public string ghjlEvent;
	public string sqgcEvent;
}
