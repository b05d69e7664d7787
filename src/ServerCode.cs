/// <summary>
/// How the server marks a hit (the flags of a hp change): a critical hit, the highest hit, a miss, damage reflected.
/// </summary>
public enum ServerCode
{
    SERVER_NOTIFY_POWERHIT = 302,
    SERVER_NOTIFY_HIGHESTHIT = 303,
    SERVER_NOTIFY_ENERGYHURT = 304,
    SR_MISS = 704,
}
