using System.Collections;
using InterMsg;
using UnityEngine;

/// <summary>
/// One reward: its count and name; its type id is found from the name among the item
/// definitions, which are asked for by name when missing. A click on BG shows its tip.
/// </summary>
public class RewardItem : MonoBehaviour
{
    public GameObject BG;
    public UILabel mNumLabel;
    public UILabel mNameLabel;
    public int mTypeID;

    public void AutoSetData(int count, string name)
    {
        mNumLabel.text = count.ToString();
        mNameLabel.text = name;
        if (!FindTypeID())
        {
            Global.mInterClient.GetItemDesp(0, name, 1);
            StartCoroutine(WaitItemDef());
        }
    }

    private bool FindTypeID()
    {
        lock (Global.mInterClient.mItemDesp2)
        {
            foreach (InterItemDef def in Global.mInterClient.mItemDesp2.Values)
            {
                if (def.mName == mNameLabel.text)
                {
                    mTypeID = def.mTypeID;
                    return true;
                }
            }
        }
        return false;
    }

    private IEnumerator WaitItemDef()
    {
        while (!FindTypeID())
        {
            yield return new WaitForSeconds(0.5f);
        }
    }

    public void ShowTips()
    {
        Global.uiMsgReceive.itemTipPanel.Init(null, mTypeID, mNameLabel.text, true, true, -1);
    }
}
