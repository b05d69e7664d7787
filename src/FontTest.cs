using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the hint labels the special NPC dialog's buttons create.
/// </summary>
public class FontTest : MonoBehaviour
{
    [NonSerialized]
    public List<UILabel> mLabelList = new List<UILabel>();
}
