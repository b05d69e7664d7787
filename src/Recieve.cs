using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The asset-job receiver on the root object AF_Recieve: jobs come by SendMessage("AddAssetJobs"),
/// one is loaded a frame, and its callback gets the bundle's main asset.
/// </summary>
public class Recieve : MonoBehaviour
{
    private Queue<AssetInfo> mJobs = new Queue<AssetInfo>();

    /// <summary>
    /// The player has entered the game; no job waits for it.
    /// </summary>
    public void OnEnterGame()
    {
    }

    void AddAssetJobs(AssetInfo job)
    {
        mJobs.Enqueue(job);
    }

    void Update()
    {
        if (mJobs.Count == 0)
            return;
        AssetInfo job = mJobs.Dequeue();
        AssetBundle bundle = AssetBundle.LoadFromFile(job.url);
        Object asset = bundle.mainAsset;
        bundle.Unload(false);
        job.cbfunc(asset, job.param);
    }
}
