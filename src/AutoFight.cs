/// <summary>
/// The states of the local player's auto fight (DisplayMap.mAutoFightState); 0 is off.
/// </summary>
public class AutoFight
{
    public const int STATE_PREPARE = 1;
    public const int STATE_RUN = 2;
}
