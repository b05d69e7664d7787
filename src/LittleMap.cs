using UnityEngine;

/// <summary>
/// The minimap with its activity corner: the dungeon's leave button and confirmation, the offline
/// hang-up time, the marketer (私活) button, the lottery icons and the kill-streak time.
/// </summary>
public class LittleMap : MonoBehaviour
{
    /// <summary>
    /// The offline hang-up time the server gave at login, less the time already spent; 0 until
    /// known.
    /// </summary>
    public static int OffDeadTime = 0;

    public GameObject mLeaveButton;
    public GameObject mLeaveTips;
    public UILabel mOffLineTime;
    public GameObject mSiHuoButton;
    public UITexture mChouJiangTex;
    public UITexture mFufeiChouJiangTex;
    public UILabel mXSHDTime;

    /// <summary>
    /// The marketer's state as UIMsgReceive keeps it (2: asked, 3: asking again) and the tries.
    /// </summary>
    public int mGetSiHuo = 0;
    public int mGetSiHuoNum = 0;

    public bool StartCheckMap = false;

    /// <summary>
    /// The confirmation's OK: the dungeon's leave controls go away.
    /// </summary>
    public void SureLeaveFB()
    {
        mLeaveTips.SetActive(false);
        mLeaveButton.SetActive(false);
    }

    public void SetActivityParam()
    {
        mOffLineTime.text = OffDeadTime.ToString();
    }

    /// <summary>
    /// id 0 hides the button.
    /// </summary>
    public void SetSiHuoButton(int id)
    {
        mSiHuoButton.SetActive(id > 0);
    }

    public void SetXSHDTime(int count)
    {
        mXSHDTime.text = count.ToString();
        mXSHDTime.gameObject.SetActive(true);
    }

    /// <summary>
    /// url: the lottery's icon on the web server (netload type 20484).
    /// </summary>
    public void SetChouJiangTexture(string url)
    {
        LoadChouJiangTextureDone(url);
    }

    public void LoadChouJiangTextureDone(string url)
    {
        PanelText.Icon(mChouJiangTex, url, 20484);
    }

    /// <summary>
    /// url: the paid lottery's icon (netload type 24579).
    /// </summary>
    public void SetFufeiChouJiangTexture(string url)
    {
        LoadFufeiChouJiangTexture(url);
    }

    public void LoadFufeiChouJiangTexture(string url)
    {
        PanelText.Icon(mFufeiChouJiangTex, url, 24579);
    }
}
