using UnityEngine;

/// <summary>
/// The skills' sounds; _10217 is the fire wall's loop.
/// </summary>
public class SkillSound : GameSound
{
    public AudioClip _10217;
}
