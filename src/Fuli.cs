using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The welfare panel (eMsg_UI_Event_3): level gifts (State 0) or online-time gifts (State 2), the
/// tab named by the opening message's param.
/// </summary>
public class Fuli : MonoBehaviour
{
    public GameObject ItemPrefab;
    public UIGrid mGrid;

    [NonSerialized]
    public int State = 0;

    [NonSerialized]
    public bool GetData = false;

    [NonSerialized]
    public List<GameObject> mObjList = new List<GameObject>();

    /// <summary>
    /// The first row whose gift can be claimed, else null.
    /// </summary>
    [NonSerialized]
    public Fuliobj HasCouldLQ;

    /// <summary>
    /// msg: one row a '?'-separated entry "title#state#reward icon id" (state as in
    /// Fuliobj.mState).
    /// </summary>
    public void LevelData(string msg)
    {
        for (int i = 0; i < mObjList.Count; i++)
        {
            Destroy(mObjList[i]);
        }
        mObjList.Clear();
        HasCouldLQ = null;
        foreach (string row in msg.Split(new char[] { '?' }, StringSplitOptions.RemoveEmptyEntries))
        {
            string[] data = row.Split('#');
            GameObject obj = NGUITools.AddChild(mGrid.gameObject, ItemPrefab);
            Fuliobj item = obj.GetComponent<Fuliobj>();
            item.SetData(data[0], int.Parse(data[1]));
            item.SetIcon(int.Parse(data[2]));
            if (HasCouldLQ == null && item.mState == 1)
            {
                HasCouldLQ = item;
            }
            mObjList.Add(obj);
        }
        mGrid.Reposition();
        GetData = true;
    }

    public void OnLineData(string msg)
    {
        LevelData(msg);
    }

    /// <summary>
    /// msg: "title#state", the new state of that row after a claim.
    /// </summary>
    public void SetLevelButton(string msg)
    {
        string[] data = msg.Split('#');
        for (int i = 0; i < mObjList.Count; i++)
        {
            Fuliobj item = mObjList[i].GetComponent<Fuliobj>();
            if (item.mTitle.text == data[0])
            {
                item.SetData(data[0], int.Parse(data[1]));
            }
        }
    }

    public void SetOnLineButton(string msg)
    {
        SetLevelButton(msg);
    }
}
