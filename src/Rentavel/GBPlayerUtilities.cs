using UnityEngine;
using System;

namespace Rentavel
{
    /// <summary>
    /// Utilities for player stuff.
    /// </summary>
    public static class GBPlayerUtilities
    {
        /// <summary>
        /// Completes at once if the player already has a photo or a cache entry; otherwise it loads
        /// asynchronously.
        /// </summary>
        public static void LoadPlayerPhotoFromURL(string ImageUrl, IGBPlayer player, GBGameServicesCallback callback)
        {
            // With iOS 4 Game Center, we need to do an async image load, see if it exists.  Keep trucking if not
            // Even though Google Play gets the image immediately, we still need to load it via the image loader
            // because we need the network call for the URL to do this call at all.
            if (player.Photo != null)
            {
                if (callback != null)
                {
                    callback(null);
                }
            }
            else if (GBPlayerImageCache.Instance.ContainsImage(player))
            {
                if (callback != null)
                {
                    callback(null);
                }
            }
            else
            {
                GBDebug.Log("LOADING: " + ImageUrl);
                // The callback may fire after another load for the same player, so it checks the
                // cache again.
                GBImageLoader.Instance.LoadImage(ImageUrl, delegate(Texture2D image, string url, Exception e)
                {
                    if (e != null)
                    {
                        if (callback != null)
                        {
                            callback(GBGameServicesError.CreateCouldNotLoadImageException(e));
                        }
                    }
                    else
                    {
                        // We need to keep track of the image.
                        if (GBPlayerImageCache.Instance.ContainsImage(player))
                        {
                            GBDebug.LogWarning("player image already cached; destroying duplicate");
                            // The duplicate texture is freed because only the cached copy is ever
                            // returned.
                            UnityEngine.Object.Destroy(image);
                        }
                        else
                        {
                            GBPlayerImageCache.Instance.AddToCache(player, image);
                        }
                        if (callback != null)
                        {
                            callback(null);
                        }
                    }
                });
            }
        }
    }
}
