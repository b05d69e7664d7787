using UnityEngine;

/// <summary>
/// The Smelter's enchant tab (the panel of the zbfumopanel bundle).
/// </summary>
public class ZBFuMo : MonoBehaviour
{
}
