using UnityEngine;

/// <summary>
/// The top-left player box: portrait and combat power.
/// </summary>
public class LeftTopController : MonoBehaviour
{
    public GameObject Portrait;
    public UILabel mPower;
}
