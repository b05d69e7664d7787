using UnityEngine;

/// <summary>
/// The minimap, with the button that leaves a dungeon and its confirmation.
/// </summary>
public class LittleMap : MonoBehaviour
{
    public GameObject mLeaveButton;
    public GameObject mLeaveTips;

    /// <summary>
    /// The confirmation's OK: the dungeon's leave controls go away.
    /// </summary>
    public void SureLeaveFB()
    {
        mLeaveTips.SetActive(false);
        mLeaveButton.SetActive(false);
    }
}
