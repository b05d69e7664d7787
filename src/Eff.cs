/// <summary>
/// The parameters of a skill effect: the skill, its effect resource, the caster and the target (an object, or a tile),
/// and the light codes a status tints a character with.
/// </summary>
public class Eff
{
    public const int mlight_null = 0;
    public const int mlight_green = 1;
    public const int mlight_red = 2;
    public const int mlight_blue = 3;
    public const int mlight_gurple = 4;

    public int skill_type;
    public int resID;
    public bool local;
    public uint ownerID;
    public int paramID;
    public int paramX;
    public int paramY;

    public Eff Clone()
    {
        return (Eff)MemberwiseClone();
    }
}
