using UnityEngine;

/// <summary>
/// The NPC dialog window: shows the dialog XmlDataParse built, and its reward picture once
/// downloaded.
/// </summary>
public class DialogController : MonoBehaviour
{
    public UILabel mText;
    public GameObject mRewardImg;

    public void StartInsertData(string html)
    {
        gameObject.SetActive(true);
        mText.text = html;
    }

    public void ShowRewardImg()
    {
        mRewardImg.SetActive(true);
    }
}
