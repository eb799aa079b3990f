using UnityEngine;

namespace Rentavel
{
	public interface IGBPlayer
	{
		event GBGameServicesLoadFriendsCallback LoadFriendsFinished;
		event GBGameServicesLoadPlayerPhotoCallback LoadPlayerPhotoFinished;

		string ID { get; }
		string Alias { get; }
		string DisplayName { get; }

		bool IsFriend { get; }

		bool IsLocalPlayer { get; }

		bool CanLoadFriends { get; }

		Texture2D Photo { get; }

		/// <summary>
		/// Results arrive through LoadFriendsFinished, not a return value.
		/// </summary>
		void LoadFriends();

		// Loads the users player photo into Photo if Photo is null
		void LoadPlayerPhoto ();

		void Dispose();
	}
}
