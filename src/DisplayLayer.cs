using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A layer of the map and the objects in it by id; each frame it runs their logic ticks and draws them.
/// </summary>
public class DisplayLayer : MonoBehaviour
{
    Dictionary<uint, DisplayPixesObject> mObjects = new Dictionary<uint, DisplayPixesObject>();

    public DisplayPixesObject find_object(uint id)
    {
        DisplayPixesObject obj;
        mObjects.TryGetValue(id, out obj);
        return obj;
    }

    public void add_object(DisplayPixesObject obj)
    {
        mObjects[obj.mParam] = obj;
        obj.transform.parent = transform;
        obj.set_owner(this);
    }

    public void remove_object(DisplayPixesObject obj)
    {
        if (find_object(obj.mParam) == obj)
        {
            mObjects.Remove(obj.mParam);
        }
    }

    /// <summary>
    /// tick: the map's clock in milliseconds.
    /// </summary>
    public void TheUpdate(int tick)
    {
        foreach (DisplayPixesObject obj in new List<DisplayPixesObject>(mObjects.Values))
        {
            DisplayObjectPlayer player = obj as DisplayObjectPlayer;
            if (obj.mNeedUpdate && player != null)
            {
                player.ObjUpdate(tick);
            }
            obj.render();
            if (obj.mNeedPostRender)
            {
                obj.postRender(0);
            }
        }
    }
}
