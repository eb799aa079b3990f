/*
 * Test player built on the device player that returns four canned friends and loads its photo from
 * an optional URL through the shared photo loader.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Rentavel
{
    public class GBTestPlayer : GBDevicePlayer
    {
        private string ImageUrl;

        /// <summary>
        /// Passes isLocal false to the base; the image URL may be null.
        /// </summary>
        public GBTestPlayer(string displayName, string imageUrl = null, bool isFriend = false)
            : base(displayName, isLocal: false, isFriend: isFriend)
        {
            this.ImageUrl = imageUrl;
        }

        protected override string IdPrefix
        {
            get
            {
                return "GBTestPlayer";
            }
        }

        public override bool CanLoadFriends
        {
            get
            {
                return IsLocalPlayer;
            }
        }

        public override void LoadFriends()
        {
            List<IGBPlayer> friends = new List<IGBPlayer>();
            // Each friend shares this player's image URL and is marked as a friend; the list is
            // sent synchronously through the base event with no error.
            friends.Add(new GBTestPlayer("Friend 1", ImageUrl, isFriend: true));
            friends.Add(new GBTestPlayer("Friend 2", ImageUrl, isFriend: true));
            friends.Add(new GBTestPlayer("Friend 3", ImageUrl, isFriend: true));
            friends.Add(new GBTestPlayer("Friend 4", ImageUrl, isFriend: true));
            DistributeLoadFriendsEvent(friends, null);
        }

        public override void LoadPlayerPhoto()
        {
            // The loader's result, error or null, is forwarded unchanged to
            // LoadPlayerPhotoFinished with this player as the sender.
            GBPlayerUtilities.LoadPlayerPhotoFromURL(ImageUrl, this, delegate(GBGameServicesError errorOrNull)
            {
                DistributeLoadPhotoEvent(errorOrNull);
            });
        }
    }
}
