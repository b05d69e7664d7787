using System.Collections.Generic;

/// <summary>
/// Called by TryAllUrls with every failed request, in order, when none succeeded.
/// </summary>
public delegate void AllFailedHandler(List<UnityEngine.WWW> failed);
