using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The chat area's part in the better-item notices: the items waiting to be offered, and the
/// button that shows there are some.
/// </summary>
public class ChatMessage : MonoBehaviour
{
    /// <summary>
    /// Set while a better-item notice (ChangItemTips) is open.
    /// </summary>
    public static bool isChangItem;

    /// <summary>
    /// Better items waiting to be offered: bag slot to item type id.
    /// </summary>
    [NonSerialized]
    public Dictionary<int, int> ItemList = new Dictionary<int, int>();
    public GameObject mItemChangeButton;

    public void ShowItemChangePanel()
    {
        mItemChangeButton.SetActive(ItemList.Count > 0);
    }

    void Start()
    {
        UIEventListener.Get(mItemChangeButton).onClick = ItemChange_Click;
    }

    /// <summary>
    /// The item-change button offers the first better item waiting.
    /// </summary>
    void ItemChange_Click(GameObject go)
    {
        foreach (KeyValuePair<int, int> waiting in ItemList)
        {
            Global.uiMsgReceive.ShowChangItemTip(waiting.Key, waiting.Value);
            break;
        }
    }

    public GameObject newFunctionPanel;
    public UITexture mRoleTex;

    public void Update_RoleIcon(string url)
    {
        PanelText.Icon(mRoleTex, url, 1029);
    }
}
