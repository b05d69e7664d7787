/*
 * Configures one dialog button from the values passed to init: the atlas and sprite of its image,
 * the background sprite and size, the label text, and an optional guide hint. A guide hint adds a
 * cloned yellow label, a bouncing arrow and a pulsing highlight. The arrow and the highlight each
 * run on a pair of iTween callbacks that restart each other. On click the button may play a fly
 * effect, passes its event link to the handler, then stops the guide tweens.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Xml.XPath;


public class NewDialogButton : MonoBehaviour {
	public DialogEventHandler handler;
	public UILabel mlabel;
	public UISprite mTextImg;
	public UISprite mBg;
	private String event_link;
	private String spname;
	private String text;
	private int width;
	private int height;
	private String alname;
	private String bgname;
	private int fontsize;
    private String guide;

	public UIAtlas GameUI;
	public UIAtlas GameUI2;
	public UIAtlas GameUI3;
	public UISprite mGuideTex;
	public UISprite mGuideArrow;
	private XmlDataParse _xmlDataParse;
	
	/// <summary>
	/// Call this before any click, because it also finds the XmlDataParse used by PlayFlyEffect on
	/// an object named "Game". guide defaults to "false", which means no hint.
	/// </summary>
	public void init(DialogEventHandler handler, String event_link, int width, int height, String spname, String text, String alname, String bgname, int fontsize, string guide = "false")
	{
		this.handler = handler;
		this.event_link = event_link;
		this.spname = spname;
		this.text = text;
		this.width = width;
		this.height = height;
		this.alname = alname;
		this.bgname = bgname;
		this.fontsize = fontsize;
        this.guide = guide;

		ButtonInit();
		_xmlDataParse = GameObject.Find("Game").GetComponent<XmlDataParse>();
	}
	
    private static Dictionary<string, int> ob;

	private void ButtonInit()
	{
		// An unknown alname leaves the image's atlas unchanged.
		switch(alname)
		{
		
		case "GameUI":
			mTextImg.atlas = GameUI;
			break;
		case "GameUI2":
			mTextImg.atlas = GameUI2;
			break;
		case "GameUI3":
			mTextImg.atlas = GameUI3;
			break;

		}
		if(!string.IsNullOrEmpty(spname))
		{
			mTextImg.spriteName = spname;
			mTextImg.MakePixelPerfect();
			mTextImg.gameObject.SetActive(true);
		}
		
		if(!string.IsNullOrEmpty(bgname))
		{
			mBg.spriteName = bgname;
		}
		
		if(!string.IsNullOrEmpty(text))
		{
			mlabel.text = text;
			mlabel.fontSize = fontsize;
			mlabel.gameObject.SetActive(true);
		}
		
		// A size of 100 x 100 means use the background sprite's native size; any other pair is
		// applied as given.
		if(width == 100 && height == 100)
		{
			
			mBg.MakePixelPerfect();
		}
		else
		{
			mBg.width = width;
			mBg.height = height;
		}

        // Any guide value other than empty or "false" is shown as hint text.
        if(!string.IsNullOrEmpty(guide) && guide != "false")
        {
            //按钮提示文字
            UILabel tempLabel = Instantiate(mlabel);
			tempLabel.bitmapFont = Global.mFont14;
            tempLabel.transform.parent = transform;
            tempLabel.transform.localScale = Vector3.one;
            // The hint sits 60 units above the main label, and the arrow below is placed 170 above
            // it.
            tempLabel.transform.localPosition = new Vector3(mlabel.transform.localPosition.x, mlabel.transform.localPosition.y + 60, mlabel.transform.localPosition.z);

			UIMsgReceive ui=Global.mUIReceive.GetComponent<UIMsgReceive>();
			
			if(ui != null && ui._dialogControllerSpecial != null)
			{
				//字体测试控制器
				FontTest testfont = ui._dialogControllerSpecial.GetComponent<FontTest>();
				
				if(testfont!=null && testfont.mLabelList!=null)
				{
					// Removes null or destroyed entries before adding the new label. The i-- keeps
					// the index on the element that slid into the removed slot.
					for(int i=0;i<testfont.mLabelList.Count;i++)
					{
						if(testfont.mLabelList[i]==null)
						{
							testfont.mLabelList.RemoveAt(i);
							i--;
						}
					}
					testfont.mLabelList.Add(tempLabel);
				}
			}
			
			tempLabel.fontSize = 30;
			tempLabel.color = Color.yellow;
			tempLabel.effectStyle = UILabel.Effect.Outline;
			tempLabel.effectColor = new Color(0.6156863f, 0, 0.10980392f);
			tempLabel.spacingX = -2;
            tempLabel.text = guide;

            mGuideArrow.gameObject.SetActive(true);
            mGuideArrow.transform.localPosition = new Vector3(mlabel.transform.localPosition.x, mlabel.transform.localPosition.y + 170, mlabel.transform.localPosition.z);
            mGuideArrow.transform.localEulerAngles = new Vector3(0, -180, -180);
            mGuideArrow.width = 50;
            mGuideArrow.height = 70;

            SetGuideAnim();

        }
        
    }
	
    void SetGuideAnim()
    {
        if(mGuideTex != null)
        {
            mGuideTex.gameObject.SetActive(true);
            mGuideTex.transform.localScale = Vector3.one;
            // The highlight is 10 wider and 25 taller than the background, so a 200x80 background
            // gives 210x105.
            mGuideTex.width = mBg.width + 10;
            mGuideTex.height = mBg.height + 25;
            ScaleGuideUp();
        }
        
        if(mGuideArrow != null)
        {
            // Both loops keep running until OnDestroy stops them.
            MoveArrowDown();
        }
    }

    void MoveArrowUp()
    {
        // The target is taken from the current position, so moving up 20 after down 20 returns to
        // the start. Each leg takes 0.3 s and hands off to the other through oncomplete.
        iTween.MoveTo(mGuideArrow.gameObject, iTween.Hash("position"  , new Vector3(mGuideArrow.transform.localPosition.x , mGuideArrow.transform.localPosition.y + 20, mGuideArrow.transform.localPosition.z),
                                                         "time"      , 0.3f,
                                                         "easeType"  , iTween.EaseType.linear,
                                                         "islocal"   , true,
                                                         "oncomplete", "MoveArrowDown",
                                                         "oncompletetarget", this.gameObject));
    }

    void MoveArrowDown()
    {
        iTween.MoveTo(mGuideArrow.gameObject, iTween.Hash("position"  , new Vector3(mGuideArrow.transform.localPosition.x , mGuideArrow.transform.localPosition.y - 20, mGuideArrow.transform.localPosition.z),
                                                         "time"      , 0.3f,
                                                         "easeType"  , iTween.EaseType.linear,
                                                         "islocal"   , true,
                                                         "oncomplete", "MoveArrowUp",
                                                         "oncompletetarget", this.gameObject));
    }
    
    void ScaleGuideUp()
    {
        // Pulses between scale 1.5 and 1, taking 0.3 s each way, with ScaleGuideDown calling back
        // here.
        iTween.ScaleTo(mGuideTex.gameObject, iTween.Hash("scale"     , new Vector3(1.5f ,1.5f, 1),
                                                         "time"      , 0.3f,
                                                         "easeType"  , iTween.EaseType.linear,
                                                         "islocal"   , true,
                                                         "oncomplete", "ScaleGuideDown",
                                                         "oncompletetarget", this.gameObject));
    }

    void ScaleGuideDown()
    {
        iTween.ScaleTo(mGuideTex.gameObject, iTween.Hash("scale"     , Vector3.one,
                                                         "time"      , 0.3f,
                                                         "easeType"  , iTween.EaseType.linear,
                                                         "islocal"   , true,
                                                         "oncomplete", "ScaleGuideUp",
                                                         "oncompletetarget", this.gameObject));
    }
	
    /// <summary>
    /// Replaces the link sent on the next click.
    /// </summary>
    public void receiveEvent(String event_link)
	{
		this.event_link = event_link;
	}
	
	public void OnClick()
	{      
        
		// This must run before handle, because it may shorten the event_link field that handle
		// then receives.
		PlayFlyEffect(event_link);
		handler.handle(event_link, this);
		// Called directly so the guide tweens stop as soon as the button is clicked.
		OnDestroy();
	}

	#region 特殊事件处理
	private void PlayFlyEffect(string event_link)
	{
		// A link such as 'open_FlyEffect' plays the effect and is cut to 'open'. Anything after
		// the marker is dropped as well.
		int index = event_link.IndexOf("_FlyEffect");
		if( index >= 0 )
		{
			_xmlDataParse.PlayFlyEffect();
			this.event_link = event_link.Substring(0,index);
		}
		else return;
	}
	#endregion

    void OnDestroy()
    {
        // Runs both from OnClick and when Unity destroys the object. The activeSelf check skips a
        // second stop once the highlight has been hidden.
        if(mGuideTex != null && mGuideArrow != null && !string.IsNullOrEmpty(guide)
            && mGuideTex.gameObject.activeSelf)
        {
            iTween.Stop(mGuideTex.gameObject);
            iTween.Stop(mGuideArrow.gameObject);
            mGuideTex.gameObject.SetActive(false);
        }
    }

}
