#region Namespaces
using UnityEngine;
using System.Collections.Generic;
#endregion



namespace Rentavel
{
	/// <summary>
	/// GB game services callback.
	/// </summary>
	public delegate void GBGameServicesCallback(GBGameServicesError errorOrNull);

	/// <summary>
	/// GB game services leaderboard callback.
	/// </summary>
	public delegate void GBGameServicesLeaderboardCallback(IGBLeaderboardResults leaderboard, GBGameServicesError errorOrNull);
	
	/// <summary>
	/// GB game services load friends callback.
	/// </summary>
	public delegate void GBGameServicesLoadFriendsCallback(List<IGBPlayer> friends, GBGameServicesError errorOrNull);
	
	/// <summary>
	/// GB game services load player photo callback.
	/// </summary>
	public delegate void GBGameServicesLoadPlayerPhotoCallback(IGBPlayer player, GBGameServicesError errorOrNull);
}
