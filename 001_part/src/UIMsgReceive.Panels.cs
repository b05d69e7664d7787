using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// What the item, reward and forge panels read on the UI root.
/// </summary>
public partial class UIMsgReceive : MonoBehaviour
{
    /// <summary>
    /// The loading indicator shown while a panel's bundle or data is on its way.
    /// </summary>
    public GameObject JiaZai;
    public UIAtlas Res_ItemEffect;
    public ItemTipPanel itemTipPanel;
    public ChatMessage _ChatMessage;
    public LittleMap littleMap;

    /// <summary>
    /// Seconds a frame of the selection highlight stays.
    /// </summary>
    public float SelectedEffectTime = 0.2f;

    /// <summary>
    /// Badge counts of the recharge-activity tabs, by tab id.
    /// </summary>
    [NonSerialized]
    public Dictionary<int, int> mActivityNum = new Dictionary<int, int>();
    [NonSerialized]
    public RechargeActivity rechargeActivity;
}
