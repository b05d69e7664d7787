// PENDING: stand-ins for other issues' classes until they land on main; this file is deleted then.
using System.Collections.Generic;
using UnityEngine;

public class NetLoaderMaster
{
    Dictionary<string, byte[]> mCache = new Dictionary<string, byte[]>();
    public byte[] LoadData(string url, int type)
    {
        lock (mCache)
        {
            if (mCache.ContainsKey(url)) return mCache[url];
            mCache[url] = null;
        }
        WWW www = new WWW("http://" + Global.GetBestIP() + "/" + url);
        System.Threading.Tasks.Task.Run(() => { while (!www.isDone) System.Threading.Thread.Sleep(5); lock (mCache) mCache[url] = www.error == null ? www.bytes : null; });
        return null;
    }
}

public class config { public static bool SongShen; }

public class XmlDataParse : MonoBehaviour { public string mDialogHtml; public int mCurNpcID; }

public class LittleMap : MonoBehaviour { public int mLeaveCount; public void SureLeaveFB() { mLeaveCount++; } }

public class DisplayMap
{
    public static bool mBlueEffectFlag = true, mPurpleEffectFlag = true, mGoldenEffectFlag = true, mOrangeEffectFlag = true, mRedEffectFlag = true;
    public static DisplayLayer mLayerMid = new DisplayLayer();
    public static DisplayObjectPlayer mTarget;
}

public class DisplayLayer
{
    public Dictionary<uint, DisplayPixesObject> mObjs = new Dictionary<uint, DisplayPixesObject>();
    public DisplayPixesObject find_object(uint id) { DisplayPixesObject o; mObjs.TryGetValue(id, out o); return o; }
}

public class DisplayPixesObject : MonoBehaviour { public int mLogicPositionX, mLogicPositionY; }

public class DisplayObjectPlayer : DisplayPixesObject { }
