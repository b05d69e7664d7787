using UnityEngine;

/// <summary>
/// The login screen; shown again when the connection is lost before a map exists.
/// </summary>
public class LoginController : MonoBehaviour
{
    /// <summary>
    /// Set while the login camera zooms; the disconnect handling clears it.
    /// </summary>
    public static bool startChange;
}
