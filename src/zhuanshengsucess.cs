/*
 * Plays a one-shot success effect and then removes itself. Start picks the caption sprite, shows
 * and scales the level title after 0.2 seconds, and a tween callback then moves the title away.
 * After mDestroyTime seconds the particles fade out, and then the whole object is destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using InterMsg;
/// <summary>
/// 转生成功特效
/// </summary>
public class zhuanshengsucess : MonoBehaviour {
	/// <summary>
	/// 文字Sprite
	/// </summary>
	public UISprite FontSprite;
	/// <summary>
	/// 文字等级组
	/// </summary>
	public GameObject mLevelTitle;
	/// <summary>
	/// 特效粒子时间
	/// </summary>
	public float mDestroyTime = 3.0f;
    /// <summary>
    /// 粒子对象链表
    /// </summary>
    public List<GameObject> mParticle = new List<GameObject>();

    /// <summary>
    /// 开始(侏儒类型 飞升改为 恭喜你!)
    /// </summary>
	void Start () {
        // A rebirth level above 3 selects the alternate caption sprite.
        if (Global.mInterClient.mMainCharacter.mRebornLevel > 3)
        {
            FontSprite.spriteName = "gongxinifs";
        }
        else
        {
            FontSprite.spriteName = "gongxini";
        }
		FontSprite.MakePixelPerfect();
		StartCoroutine(DelayDestroy());
		// Invoke calls the method by name, so renaming delay would break it silently.
		Invoke("delay",0.2f);
	}
    /// <summary>
    /// 延时启动动画
    /// </summary>
	private void delay(){
		mLevelTitle.SetActive(true);
		// When the scale tween finishes, iTween calls RemoveLevelTitle on this object.
		iTween.ScaleTo(mLevelTitle,iTween.Hash("scale",Vector3.one,"time",0.4f,"islocal",true,"EaseType",iTween.EaseType.easeOutBack,"oncomplete","RemoveLevelTitle" ,"oncompleteTarget",gameObject));
	}
    /// <summary>
    /// 延时销毁
    /// </summary>
    /// <returns></returns>
    private IEnumerator DelayDestroy()
    {
        yield return new WaitForSeconds(mDestroyTime);
        StartCoroutine(FadeParticles());
    }
    /// <summary>
    /// 粒子渐隐后销毁
    /// </summary>
    /// <returns></returns>
    private IEnumerator FadeParticles()
    {
        bool fading = true;
        float offset = 0.05f;
        while (fading)
        {
            fading = false;
            for (int i = 0; i < mParticle.Count; i++)
            {
                // Each frame lowers every visible particle's _TintColor alpha by 0.05, so a fully
                // opaque particle needs about 20 frames. The loop ends once no particle has alpha
                // above zero.
                if (mParticle[i].GetComponent<Renderer>().material.GetColor("_TintColor").a > 0)
                {
                    Color _color = mParticle[i].GetComponent<Renderer>().material.GetColor("_TintColor") - new Color(0f, 0f, 0f, offset);
                    mParticle[i].GetComponent<Renderer>().material.SetColor("_TintColor", _color);
                    if (mParticle[i].GetComponent<Renderer>().material.GetColor("_TintColor").a > 0)
                    {
                        fading = true;
                    }
                }  
            }
            yield return null;
        }
        // With an empty particle list, the object is destroyed after a single frame.
        Destroy(gameObject);
    }
    /// <summary>
    /// 移出文字标题
    /// </summary>
    private void RemoveLevelTitle()
    {
        // After a 1 second delay, the title moves linearly to local position (-22, 900) over 0.6
        // seconds.
        iTween.MoveTo(mLevelTitle, iTween.Hash("position", new Vector3(-22f, 900f, 0f), "time", 0.6f, "islocal", true, "EaseType", iTween.EaseType.linear, "delay", 1f));
    }
}
