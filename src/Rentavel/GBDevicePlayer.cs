using UnityEngine;

namespace Rentavel
{
	/// <summary>
	/// Device player.  Represents a non-authenticated player (not cross-device stable).  Essentially, used by
	/// public-use apps where there can be multiple people playing.
	/// </summary>
	public class GBDevicePlayer : GBPlayerBase
	{
		// Class variables
		//--------------------------------------------------

		private static int id_counter = 0;

		// Constructor/Destructor
		//--------------------------------------------------

		private string _id;
		private string _alias;
		private bool _isFriend;
		private bool _isLocal;

		/// <summary>
		/// Initializes a new instance of the <see cref="Rentavel.GBDevicePlayer"/> class.
		/// </summary>
		/// <param name="displayName">Display name.</param>
		/// <param name="isLocal">If set to <c>true</c> is local.</param>
		/// <param name="isFriend">If set to <c>true</c> is friend.</param>
		public GBDevicePlayer (string displayName, bool isLocal = false, bool isFriend = false)
		{
			// IDs are unique only within one run, as the shared counter restarts at 0; e.g. the
			// third player made is Player3.
			_id = IdPrefix + (++id_counter);
			_alias = displayName;
			_isLocal = isLocal;
			_isFriend = isFriend;
		}

		// Public Ivars
		//--------------------------------------------------

		protected virtual string IdPrefix { get { return "Player"; } }
		public override string ID { get { return _id; } }
		public override string Alias { get { return _alias; } }
		public override string DisplayName { get { return _alias; } }
		public override bool IsFriend { get { return _isFriend; } }
		public override bool IsLocalPlayer { get { return _isLocal; } }

		/// <summary>
		/// Determines whether this instance can load friends.  Returns true
		/// if this Player implementation supports cross-account friend tracking.
		/// </summary>
		/// <returns><c>true</c> if this instance can load friends; otherwise, <c>false</c>.</returns>
		public override bool CanLoadFriends
		{
			get { return false; }
		}

		public override Texture2D Photo 
		{
			get
			{
				return GBSingletonMonoBehaviour<GBPlayerImageCache>.Instance.GetImage(this);
			}
		}

		// Exposed Methods
		//--------------------------------------------------

		/// <summary>
		/// Loads the friends.
		/// </summary>
		public override void LoadFriends()
		{
			// My concern here is to fail as silently as possible to minimize noise.
			// Can be an argument parameter if it's a problem in the real world
			DistributeLoadFriendsEvent(null, new GBGameServicesError("Loading friends is not supported by device players.", GBGameServicesError.LOAD_FRIENDS_FOR_PLAYER_NOT_SUPPORTED, "Rentavel"));
		}

		/// <summary>
		/// Loads the player photo.
		/// </summary>
		public override void LoadPlayerPhoto()
		{
			//since we are hooking up bundle images, we cannot send msg to cache so fetch image and send response
			//if there is image, great, send OnLoadPhoto else send failure
			if(this.Photo != null) {
				this.DistributeLoadPhotoEvent(null);
			} else {
				this.DistributeLoadPhotoEvent(GBGameServicesError.CreateCouldNotLoadImageException());
			}
		}

		public override void Dispose()
		{
			// Override in sub-classes
		}

		public override string ToString()
		{
			return string.Empty + DisplayName + " (" + ID + ")";
		}
	}
}
