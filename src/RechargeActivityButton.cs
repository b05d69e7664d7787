/*
 * Drives one tab button of the recharge-activity window. A click passes ButtonID to
 * RechargeActivity.Click_TagButton, and SetNumPoint shows or hides a count badge. A label wider
 * than the button scrolls back and forth: Start launches Init, which waits for the label's font
 * before measuring it, and then Update moves the label one unit every 0.05 s.
 */
using UnityEngine;
using System.Collections;

public class RechargeActivityButton : MonoBehaviour 
{
    [System.NonSerialized]
    public RechargeActivity _RechargeActivity;
    public int ButtonID;
    public UILabel ButtonName;
    public UISprite ButtonBg;
    public UIPanel mLabelMask;
    public UILabel XSHDNum;
    public GameObject mPoint;

    private bool mMoveLabel;
    private float mMoveTime;
    private float mMoveMax;
    private bool moveleft;
    private bool moveright;
    /// <summary>
    /// Seconds between scroll steps.
    /// </summary>
    private float mMoveOut = 0.05f;
    /// <summary>
    /// Step size; it is negative, so adding it moves the label left.
    /// </summary>
    private int mMoveCont = -1;
    void Start () 
    {
        StartCoroutine(Init());
    }

    /// <summary>
    /// A positive count shows the badge with the number; zero or a negative count clears and hides
    /// it.
    /// </summary>
    public void SetNumPoint(int count)
    {
        if (count > 0)
        {
            XSHDNum.text = count.ToString();
            mPoint.SetActive(true);
        }
        else
        {
            XSHDNum.text = string.Empty;
            mPoint.SetActive(false);
        }
    }

    /// <summary>
    /// Retries every 0.1 s, each time in a new coroutine, until the label has a bitmap font,
    /// because only then is its width read. A label wider than 182 scrolls over half the excess
    /// each way: width 222 gives mMoveMax 20 and a start at x 20.
    /// </summary>
    IEnumerator Init(float wait = 0.0f)
    {
        
        yield return new WaitForSeconds(wait);
        if (ButtonName.bitmapFont == null)
        {
            StartCoroutine(Init(0.1f));
        }
        else
        {
            ButtonName.UpdateNGUIText();
            if (ButtonName.width > 182)
            {
                mMoveLabel = true;
                moveleft = true;
                moveright = false;
                mMoveMax = (ButtonName.width - 182)/2;
                ButtonName.transform.localPosition = new Vector3(mMoveMax, 0, 0);
            }
           
        }
    }

    public void OnClick()
    {
        _RechargeActivity.Click_TagButton(ButtonID);
    }

    void Update()
    {
        if (mMoveLabel)
        {
            mMoveTime += Time.deltaTime;
            if (mMoveTime > mMoveOut)
            {
                mMoveTime = 0;
                if (moveleft)
                {
                    ButtonName.transform.localPosition += new Vector3(mMoveCont, 0, 0);
                    // Turns around only once past -mMoveMax, so the label can overshoot by up to
                    // one unit.
                    if (ButtonName.transform.localPosition.x < -mMoveMax)
                    {
                        moveleft = false;
                        moveright = true;
                    }
                }
                else if (moveright)
                {
                    ButtonName.transform.localPosition -= new Vector3(mMoveCont, 0, 0);
                    if (ButtonName.transform.localPosition.x > mMoveMax)
                    {
                        moveright = false;
                        moveleft = true;
                    }
                }
            }
        }
    }
}
