using UnityEngine;

/// <summary>
/// One gift row of the welfare panel: a level or online-time gift and its claim button.
/// </summary>
public class Fuliobj : MonoBehaviour
{
    public UILabel mTitle;
    public GameObject LQButtonBG;
    public GameObject YLQ;

    /// <summary>
    /// 0: not reached yet, 1: can be claimed, 2: claimed.
    /// </summary>
    public int mState;

    public void SetData(string title, int state)
    {
        mTitle.text = title;
        mState = state;
        LQButtonBG.transform.parent.gameObject.SetActive(state == 1);
        YLQ.SetActive(state == 2);
    }

    public void LingQu()
    {
        SetData(mTitle.text, 2);
    }

    public void OnLineLinQu()
    {
        SetData(mTitle.text, 2);
    }
}
