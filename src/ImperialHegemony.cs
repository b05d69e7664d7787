using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The imperial-hegemony (城主) screen: six officer seats (IHCharacter, in CharType order).
/// </summary>
public class ImperialHegemony : MonoBehaviour
{
    public GameObject helpPanel;
    public Texture nakedMan;
    public Texture nakedWomen;
    public List<IHCharacter> mCharacters = new List<IHCharacter>();

    string[] mNames = new string[0];

    /// <summary>
    /// msg: the six office holders' names, '?'-separated, empty for a vacant seat. A filled seat is
    /// drawn when that player's data arrives (UpdatePlayerShow).
    /// </summary>
    public void UpdateMainUI(string msg)
    {
        mNames = msg.Split('?');
        for (int i = 0; i < mCharacters.Count; i++)
        {
            if (i >= mNames.Length || mNames[i] == string.Empty)
            {
                mCharacters[i].SetEmptyCharater();
            }
        }
    }

    public string GetLordName()
    {
        return mNames.Length > 0 && mNames[0] != string.Empty ? mNames[0] : null;
    }

    public void UpdatePlayerShow(string name, uint playerId)
    {
        for (int i = 0; i < mCharacters.Count && i < mNames.Length; i++)
        {
            if (mNames[i] == name)
            {
                mCharacters[i].LoadCharacter(name, playerId);
            }
        }
    }

    public void UpdateImageShow(string url)
    {
        for (int i = 0; i < mCharacters.Count; i++)
        {
            mCharacters[i].UpdateIconShow(url);
        }
    }
}
