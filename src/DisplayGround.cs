using UnityEngine;

/// <summary>
/// The main screen's fixed parts: the top-left player box, and the auto-task switch.
/// </summary>
public class DisplayGround : MonoBehaviour
{
    public LeftTopController _LeftTopController;
    public bool AutoDoTask;
}
