using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Stacks what is shown over a character's head: above the name, the hp bar and hp text, then the guild name, title,
/// YuanShen level, first-combat badge and the special title, one row each that is shown; the medal sits left of the
/// name and the star right of it.
/// </summary>
public class TitleSorter
{
    const float ROW = 16f;
    static readonly string[] HEADGEAR = { "gangsName", "title", "YuanShenLevel", "firstCombatEffect" };

    public static void AdjustTitle(DisplayObjectPlayer p, uint id)
    {
        Vector3 namePos = p.mTextName.transform.localPosition;
        List<GameObject> rows = new List<GameObject>(p.HpText);
        foreach (string key in HEADGEAR)
        {
            if (p.headgearText.ContainsKey(key))
            {
                rows.Add(p.headgearText[key]);
            }
        }
        rows.Add(p.mZhanShenSpecialTitle);
        float y = namePos.y;
        foreach (GameObject row in rows)
        {
            if (row != null && row.activeSelf)
            {
                y += ROW;
                row.transform.localPosition = new Vector3(p.mPlayerTitlePos.x, y, p.mPlayerTitlePos.z);
            }
        }
        p.MedalSprite.transform.localPosition = new Vector3(namePos.x - 3 * ROW, namePos.y, namePos.z);
        p.setStar.transform.localPosition = new Vector3(namePos.x + 3 * ROW, namePos.y, namePos.z);
    }
}
