using System.Collections;
using System.Collections.Generic;
using System.Linq;
using InterMsg;
using UnityEngine;

/// <summary>
/// The item tooltip: the sections InterClient.ItemTip builds for an item, or for a type id alone,
/// and the item's icon. A definition not yet known is asked for and waited on.
/// </summary>
public class ItemTipPanel : MonoBehaviour
{
    public UILabel mTipLabel;
    public UITexture mIcon;
    public Shader Item_Shader;

    /// <summary>
    /// The object that marks what the tip is shown for; it is hidden with the tip.
    /// </summary>
    [System.NonSerialized]
    public GameObject mTargetTip;
    private string mIconUrl;

    public void Init(InterItem item, int typeId, string itemName, bool ChangeColor, bool strong, int targetID = -1)
    {
        gameObject.SetActive(true);
        StopAllCoroutines();
        mTipLabel.text = itemName;
        mIcon.material = null;
        mIconUrl = null;
        StartCoroutine(ShowTip(item, item != null ? item.mTypeID : typeId, itemName, ChangeColor, strong, targetID));
    }

    /// <summary>
    /// A type id of 0 names the item by its name alone (a reward whose definition has not come).
    /// </summary>
    private IEnumerator ShowTip(InterItem item, int typeId, string itemName, bool ChangeColor, bool strong, int targetID)
    {
        InterItemDef def = FindDef(typeId, itemName);
        if (def == null)
        {
            Global.mInterClient.GetItemDesp(typeId, typeId != 0 ? string.Empty : itemName, typeId != 0 ? 0 : 1);
            while ((def = FindDef(typeId, itemName)) == null)
            {
                yield return new WaitForSeconds(0.5f);
            }
        }
        Dictionary<string, string> tips = Global.mInterClient.ItemTip(item, def, null, null, ChangeColor, false, strong, targetID);
        string text = tips == null ? def.mName : string.Join("<br>", tips.Values.Where(s => s.Length > 0));
        mTipLabel.text = text.Replace("<br>", "\n").TrimEnd('\n');
        mIconUrl = "data/i/" + ToolsID2String.tran(def.mIconID) + ".png";
        UpdataTipIcon(mIconUrl);
    }

    private static InterItemDef FindDef(int typeId, string itemName)
    {
        InterItemDef def;
        lock (Global.mInterClient.mItemDesp2)
        {
            if (typeId == 0)
            {
                return Global.mInterClient.mItemDesp2.Values.FirstOrDefault(d => d.mName == itemName);
            }
            Global.mInterClient.mItemDesp2.TryGetValue(typeId, out def);
        }
        return def;
    }

    public void UpdataTipIcon(string url)
    {
        byte[] data = url == mIconUrl ? Global.netload.LoadData(url, 14080) : null;
        if (data != null)
        {
            Material mat = new Material(Item_Shader);
            mat.mainTexture = Global.byte2texture(data);
            mIcon.material = mat;
        }
    }

    public void CloseTip()
    {
        gameObject.SetActive(false);
        if (mTargetTip != null)
        {
            mTargetTip.SetActive(false);
        }
    }
}
