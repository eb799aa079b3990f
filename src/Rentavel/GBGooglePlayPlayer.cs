using UnityEngine;
using System.Collections.Generic;
using System;

namespace Rentavel
{
    /// <summary>
    /// Google play player.  A wrapper around the Google Play Games Player class which exposes all of their fields in our
    /// own standard interface.
    /// </summary>
    public class GBGooglePlayPlayer : GBPlayerBase
    {
        private List<GBGooglePlayPlayer> friendsCache = new List<GBGooglePlayPlayer>();
        private bool _isFriend;
        private bool _isLocalPlayer;
        private GooglePlayerTemplate _peer;

        public GBGooglePlayPlayer(GooglePlayerTemplate player, bool isFriend, bool isLocalPlayer = false)
            : base()
        {
            this._peer = player;
            this._isFriend = isFriend;
            this._isLocalPlayer = isLocalPlayer;
        }

        public override string ID
        {
            get
            {
                return _peer.playerId;
            }
        }

        public override string Alias
        {
            get
            {
                return _peer.name;
            }
        }

        public override string DisplayName
        {
            get
            {
                // Alias and DisplayName both come from the same native name.
                return _peer.name;
            }
        }

        public override bool IsFriend
        {
            get
            {
                return this._isFriend;
            }
        }

        public override bool IsLocalPlayer
        {
            get
            {
                return this._isLocalPlayer;
            }
        }

        public override bool CanLoadFriends
        {
            get
            {
                return IsLocalPlayer;
            }
        }

        public override Texture2D Photo
        {
            get
            {
                // The photo is read from the shared cache each time, so it is null until
                // LoadPlayerPhoto has cached it.
                return GBSingletonMonoBehaviour<GBPlayerImageCache>.Instance.GetImage(this);
            }
        }

        public override void LoadFriends()
        {
            if (IsLocalPlayer)
            {
                // Declared before it is assigned so the handler can unsubscribe itself.
                Action<GooglePlayResult> friendsListCallback = default(Action<GooglePlayResult>);
                friendsListCallback = delegate(GooglePlayResult responseA)
                {
                    // Unsubscribes first, so each LoadFriends call is answered at most once.
                    GooglePlayManager.ActionFriendsListLoaded -= friendsListCallback;
                    if (responseA.isFailure)
                    {
                        DistributeLoadFriendsEvent(null, new GBGameServicesError("Loading friends ids error: " + responseA.message + "; " + responseA.response, GBGameServicesError.LOAD_FRIENDS_ERROR, "Google", (int)responseA.response));
                    }
                    else
                    {
                        throw new Exception("LoadFriends NOT FULLY IMPLEMENTED FOR GOOGLE PLAY");
                    }
                };
                GooglePlayManager.ActionFriendsListLoaded += friendsListCallback;
                SA_Singleton<GooglePlayManager>.instance.LoadConnectedPlayers();
            }
            else
            {
                DistributeLoadFriendsEvent(null, new GBGameServicesError("Loading friends is not supported by the non-local player.", GBGameServicesError.LOAD_FRIENDS_FOR_PLAYER_NOT_SUPPORTED));
            }
        }

        public override void LoadPlayerPhoto()
        {
            // Either the hires or icon image URL can be null, depending on the game's configuration in Google Play.  So
            // we need to gracefully fall back to the icon image URL.
            string imageUrl = this._peer.hasHiResImage ? this._peer.hiResImageUrl : null;
            imageUrl = imageUrl != null ? imageUrl : this._peer.hasIconImage ? this._peer.iconImageUrl : null;
            if (imageUrl != null)
            {
                GBPlayerUtilities.LoadPlayerPhotoFromURL(imageUrl, this, delegate(GBGameServicesError errorOrNull)
                {
                    DistributeLoadPhotoEvent(errorOrNull);
                });
            }
            else
            {
                DistributeLoadPhotoEvent(GBGameServicesError.CreateCouldNotLoadImageException());
            }
        }

        public override void Dispose()
        {
        }

        /// <summary>
        /// Determines whether the specified id is my friend.
        /// </summary>
        /// <returns><c>true</c> if is my friend; otherwise, <c>false</c>.</returns>
        /// <param name="id">Identifier.</param>
        public bool IsMyFriend(string id) {
            if (this.friendsCache != null) {
                for (int i = 0; i < this.friendsCache.Count; i++) {
                    if (this.friendsCache[i].MatchesGooglePlayPlayerID(id)) {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Matches the game service specific ID.
        /// </summary>
        /// <returns><c>true</c>, if game service specific I was matchesed, <c>false</c> otherwise.</returns>
        /// <param name="id">Identifier.</param>
        public bool MatchesGooglePlayPlayerID(string id) {
            // A null ID never matches, even when this player's own ID is null.
            if (id == null) {
                return false;
            }
            return this.ID == id;
        }

        /// <summary>
        /// This is the string that is usually used when logging the player in some way.
        /// </summary>
        /// <returns>The string.</returns>
        public override string ToString()
        {
            return "" + this.DisplayName + " (" + this.ID + ")";
        }
    }
}
