using UnityEngine;

/// <summary>
/// One raw material of the fusion tab; a click selects it.
/// </summary>
public class HeChengRaw : MonoBehaviour
{
    public int mTypeID;
    public GameObject mSelected;

    public void ItemClick()
    {
        mSelected.SetActive(true);
    }
}
