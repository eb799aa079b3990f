/*
 * Abstract player base that leaves identity, photo and friend loading to subclasses and supplies
 * the two completion events they raise.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Rentavel
{
    /// <summary>
    /// Abstract base class for players.
    /// </summary>
    public abstract class GBPlayerBase : IGBPlayer
    {
        public abstract string ID { get; }
        public abstract string Alias { get; }
        public abstract string DisplayName { get; }
        public abstract bool IsFriend { get; }
        public abstract bool IsLocalPlayer { get; }
        public abstract bool CanLoadFriends { get; }
        public abstract Texture2D Photo { get; }
        public abstract void LoadFriends();
        public abstract void LoadPlayerPhoto();
        public abstract void Dispose();

        #region Events

        public event GBGameServicesLoadFriendsCallback LoadFriendsFinished;
        public event GBGameServicesLoadPlayerPhotoCallback LoadPlayerPhotoFinished;

        /// <summary>
        /// Subclasses call this when friend loading ends; with no subscribers nothing happens, and
        /// data may be null on error, as in the Google Play player.
        /// </summary>
        protected void DistributeLoadFriendsEvent(List<IGBPlayer> data, GBGameServicesError error)
        {
            if (this.LoadFriendsFinished != null)
            {
                LoadFriendsFinished(data, error);
            }
        }

        /// <summary>
        /// Passes this player as the sender, so one handler can serve several players' photo loads.
        /// </summary>
        protected void DistributeLoadPhotoEvent(GBGameServicesError error)
        {
            if (this.LoadPlayerPhotoFinished != null)
            {
                LoadPlayerPhotoFinished(this, error);
            }
        }

        #endregion
    }
}
