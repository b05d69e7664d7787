using UnityEngine;

/// <summary>
/// The altar panel: its score label (server window 64).
/// </summary>
public class Altar : MonoBehaviour
{
    public UILabel JiFenNumLabel;
}
