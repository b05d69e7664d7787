using UnityEngine;

public class MedalEffect : MonoBehaviour {
    public UISprite mMedalSprite;

    private int mMedalFrame = 0;
    private float mMedalTime = 0;

    public float mUpdateTime = 0.02f;
    /// <summary>
    /// Each row is an offset pair for one of the 13 animation frames. This array is never read.
    /// </summary>
    private int[,] mMedalEffectOffset = new int[13, 2] {{10,12},{4,1},{2,0},{ 4, 4},{ 8, 7},
 {1,1},{2,2},{1,2},{0,2},{2,1},{10,1},{39,17},{50,47}};

	// Use this for initialization
	void OnEnable () {
        PlayEffect();
	}
	public void PlayEffect()
    {
        mMedalFrame = 0;
        mMedalTime = mUpdateTime;
        mMedalSprite.spriteName = "0000";
        gameObject.SetActive(true);
    }
	// Update is called once per frame
	void Update () {
        // Unscaled time, so the animation runs at its own pace whatever the timeScale.
        mMedalTime += Time.unscaledDeltaTime;
        if (mMedalTime > mUpdateTime)
        {
            mMedalTime = 0;
            // Frames go "0000" to "00012". Frame 12 is shown and then the object is disabled.
            mMedalSprite.spriteName = "000" + mMedalFrame;
            mMedalFrame += 1;
            if (mMedalFrame > 12)
            {
                gameObject.SetActive(false);
            }
        }


	}
}
