using UnityEngine;

/// <summary>
/// One reward tier of a recharge-activity tab: title, items, claim button and counters, filled by
/// RechargeActivity.
/// </summary>
public class RechargeActivityTagItems : MonoBehaviour
{
    public string mID;
    public int talkid;
    public GameObject BtnLQ;
    public GameObject YLQ;
    public UILabel textNum;
    public UILabel BottomText;
    public UILabel Btnname;
    public UILabel mTitle;
    public string EventStr;
    public UIGrid mItemsTransform;
    public UIWidget mCenter;
    public GameObject jiantou;
}
