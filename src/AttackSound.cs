/// <summary>
/// The plain attacks' sounds.
/// </summary>
public class AttackSound : GameSound
{
}
