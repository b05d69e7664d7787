using UnityEngine;

/// <summary>
/// The screen's fixed panels over the map.
/// </summary>
public class DisplayGround : MonoBehaviour
{
    public LeftTopController _LeftTopController;
}
