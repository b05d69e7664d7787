/// <summary>
/// The heroes' voices.
/// </summary>
public class mHeroSound : GameSound
{
}
