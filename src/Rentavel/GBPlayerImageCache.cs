/*
 * Keeps downloaded player photos in a dictionary keyed by player ID, as an auto-created singleton
 * component that destroys its textures when it is destroyed.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace Rentavel
{
    public class GBPlayerImageCache : GBSingletonMonoBehaviour<GBPlayerImageCache>, IGBAutoCreateSingleton
    {
        private Dictionary<string, Texture2D> cache;

        public bool DebugInEditor = true;

        public GBPlayerImageCache()
        {
        }

        public void Awake()
        {
            // The dictionary exists only after Awake runs; until then the field is null.
            this.cache = new Dictionary<string, Texture2D>();
        }

        void OnDestroy()
        {
            Dispose();
        }

        public void AddToCache(IGBPlayer player, Texture2D image)
        {
            // Dictionary.Add throws if the ID is already a key; GBPlayerUtilities checks
            // ContainsImage before adding.
            this.cache.Add(player.ID, image);
        }

        public Texture2D GetImage(IGBPlayer player)
        {
            return cache.Get(player.ID, null);
        }

        public bool ContainsImage(IGBPlayer player)
        {
            return this.cache.ContainsKey(player.ID);
        }

        public void DisposeImage(IGBPlayer player)
        {
            DisposeImage(player.ID);
        }

        public void DisposeImage(string id)
        {
            Texture2D image = cache.Get(id, null);
            if (image != null)
            {
                // Destroy is used at play time and in builds; in the editor outside play mode
                // DestroyImmediate is used, since Unity does not allow Destroy there.
                if (!Application.isEditor || Application.isPlaying)
                {
                    UnityEngine.Object.Destroy(image);
                }
                else
                {
                    UnityEngine.Object.DestroyImmediate(image);
                }
                // The key goes too, so the photo is loaded again when next asked for.
                cache.Remove(id);
            }
        }

        public void Dispose()
        {
            // Keys are copied first because DisposeImage removes entries, and a dictionary cannot
            // change while its keys are being enumerated.
            List<String> keys = new List<string>(cache.Keys);
            for (int i = 0; i < keys.Count; i++)
            {
                DisposeImage(keys[i]);
            }
            // Clears any keys whose texture was null, which DisposeImage leaves in place.
            cache.Clear();
        }

        public string SingletonName()
        {
            return "_GB Player Image Cache";
        }

        public HideFlags SingletonHideFlags()
        {
            return HideFlags.None;
        }

        public bool DontDestroyOnLoad()
        {
            return false;
        }
    }
}
