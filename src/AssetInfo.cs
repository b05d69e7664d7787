/// <summary>
/// One asset job for Recieve: the asset bundle's path, and the callback that gets its main asset
/// and the job's param once it is loaded.
/// </summary>
public class AssetInfo
{
    public delegate void loadAssetBundleComplete(UnityEngine.Object asset, object param);

    public string url;
    public loadAssetBundleComplete cbfunc;
    public object param;
    public TaskType tasktype;

    public AssetInfo(string url, loadAssetBundleComplete cbfunc, object param)
    {
        this.url = url;
        this.cbfunc = cbfunc;
        this.param = param;
    }
}
