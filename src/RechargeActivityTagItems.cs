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

    void Start()
    {
        UIEventListener.Get(BtnLQ).onClick = LingQu_Click;
    }

    /// <summary>
    /// The claim button sends the tier's event, or "&lt;talkid&gt;lk&lt;mID&gt;" when it has none;
    /// the claim reply (talkid 101) names the tier the same way.
    /// </summary>
    void LingQu_Click(GameObject go)
    {
        Global.mInterClient.IconTalk("czhd", string.Empty, string.IsNullOrEmpty(EventStr) ? talkid + "lk" + mID : EventStr);
    }
}
