/// <summary>
/// Called by TryAllUrls with the first request that finished without error.
/// </summary>
public delegate void OneSuccessedHandler(UnityEngine.WWW www);
