/*
 * Applies a sorting layer and render queue to this object's Renderer at Start. It applies them
 * again whenever mUpdate is set true, and Update clears the flag after one re-apply.
 */
using UnityEngine;

public class SortingLayerController : MonoBehaviour 
{
	public bool mUpdate = false;
	public string mLayer = "default";
	public int mRenderQueue = 3000;
	
	public bool mInitData = true;
	void Start()
	{
		if(mInitData)
			Init();
	}
	
	void Update()
	{
		if(mUpdate)
		{
			mUpdate = false;
			Init();
		}
	}

	void Init()
	{		
		GetComponent<Renderer>().sortingLayerName = mLayer;
		GetComponent<Renderer>().material.renderQueue = mRenderQueue;
	}
	
	public void SetRenderQueue(int renderQueue)
	{
		GetComponent<Renderer>().material.renderQueue = renderQueue;
	}
	
	public void SetRenderLayer(string layer)
	{
		GetComponent<Renderer>().sortingLayerName = layer;
	}
}
