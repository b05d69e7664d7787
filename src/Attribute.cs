using System.Collections.Generic;
using InterMsg;
using UnityEngine;

/// <summary>
/// The character attribute panel: the equipped items (one entry a slot), the spirit data and the
/// role icon.
/// </summary>
public class Attribute : MonoBehaviour
{
    public UILabel[] mSpiritLabels;
    public UITexture mIcon;
    public Dictionary<int, InterItem> mEquips = new Dictionary<int, InterItem>();

    public void SpiritSetData(string msg)
    {
        PanelText.Show(mSpiritLabels, msg);
    }

    public void Update_RoleIcon(string url)
    {
        PanelText.Icon(mIcon, url, 770);
    }

    /// <summary>
    /// Redraws one slot from the bag table.
    /// </summary>
    public void ChangeItem(int pos)
    {
        Dictionary<int, InterItem> items = Global.mInterClient.mMainCharacter.mItems;
        lock (items)
        {
            if (items.ContainsKey(pos))
            {
                mEquips[pos] = items[pos];
            }
            else
            {
                mEquips.Remove(pos);
            }
        }
    }
}
