// Stand-in for the Amazon GameCircle leftovers that GBGooglePlayServices still names: the
// achievement client's event (never raised here) and its response types.
using System;

public class AGSRequestResponse
{
	public string error;

	public bool IsError() { return !string.IsNullOrEmpty(error); }
}

public class AGSUpdateAchievementResponse : AGSRequestResponse { }

public static class AGSAchievementsClient
{
	/// <summary>Never raised: GameCircle is not on this device.</summary>
	public static event Action<AGSUpdateAchievementResponse> UpdateAchievementCompleted { add { } remove { } }
}
