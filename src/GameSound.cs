using System;
using UnityEngine;

/// <summary>
/// Plays the game's sounds by id on the object's AudioSource; each clip is named by its sound id.
/// </summary>
public class GameSound : MonoBehaviour
{
    public AudioClip[] mClips;

    public void PlaySound(int id)
    {
        GetComponent<AudioSource>().PlayOneShot(Array.Find(mClips, c => c != null && c.name == id.ToString()));
    }
}
