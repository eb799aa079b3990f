using Rentavel;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Rentavel
{
	/// <summary>
	/// A singleton GB MonoBehaviour that provides a facility for loading Images from a web url.
	/// </summary>
	public class GBImageLoader : GBSingletonMonoBehaviour<GBImageLoader>, IGBAutoCreateSingleton
	{
		/// <summary>
		/// All of the textures created so far.  This is mostly for debugging purposes.
		/// </summary>
		public List<Texture2D> Images = new List<Texture2D>();

		public bool Debug = true;

		/// <summary>
		/// All of the requests that are currently in progress.  We can't do callbacks sometimes because the loads
		/// may take longer than when the callback was registered.
		/// </summary>
		private Dictionary<string, WWW> Requests = new Dictionary<string, WWW>();
		
		/// <summary>
		/// An in-memory cache of all of the textures this loader has loaded.  Because Unity has a hard time releasing
		/// unused textures (which happens a lot if you are downloading from a server), we need to cache a reference so
		/// that we don't Destroy / Nullify the texture ourselves.
		/// </summary>
		private Dictionary<string, Texture2D> ImageCache = new Dictionary<string, Texture2D>();
		
		/// <summary>
		/// The different callbacks that should be called when an image is done being loaded.  (It's possible to have
		/// registered multiple callbacks for a given url, each loading in a different part of the game).
		/// </summary>
		private Dictionary<string, List<GBImageLoaderCallback>> Callbacks = new Dictionary<string, List<GBImageLoaderCallback>>();
		
		void OnDestroy()
		{
			this.CancelAllImageLoads();
			this.DisposeAllCachedImages();
		}

		/// <summary>
		/// Loads an Image and returns it wrapped in a <see cref="Texture2D"/>.
		/// </summary>
		/// <param name='url'>
		/// The location on the server where the Image exists.
		/// </param>
		/// <param name='callback'>
		/// Callback called when the request loads or fails.
		/// </param>
		public void LoadImage(string url, GBImageLoaderCallback callback)
		{
			// The coroutine runs on this component. Deactivating or destroying its GameObject
			// stops the load, and its callbacks never fire.
			this.StartCoroutine(p_LoadImageFromUrl(url, callback));
		}

		/// <summary>
		/// Cancels a load if it is in progress.
		/// </summary>
		/// <param name='url'>
		/// Fully qualified url to search for in the in-progress requests.
		/// </param>
		public bool CancelImageLoad(string url)
		{
			WWW www = Requests.Get(url, null);
			if(www != null)
			{
				// Turns out that unless part of the file is copied from the cache, you can't cancel an in-progress
				// request.  Looking at the source for WWW.Dispose(), though, it does cancel the request, so there's
				// that, that we can do.
				www.Dispose();
				// The key goes, so a later load of this url starts a new request.
				Requests.Remove(url);
				return true;
			}
			
			// There was nothing in progress that we could cancel.
			return false;
		}
		
		/// <summary>
		/// Cancels all in progress loads.
		/// </summary>
		public void CancelAllImageLoads()
		{
			// Keys are copied first because CancelImageLoad removes from Requests, which would
			// break a live enumeration.
			List<string> keys = new List<string>(Requests.Keys);
			
			for(int i = 0; i < keys.Count; i++)
			{
				this.CancelImageLoad(keys[i]);
			}
		}
		
		/// <summary>
		/// Disposes of a texture that has been cached.
		/// </summary>
		/// <param name='url'>
		/// The url of the Image to dispose.	
		/// </param>
		public void DisposeCachedImage(string url)
		{
			Texture2D image = ImageCache.Get(url, null);
			if(image != null)
			{
				// Remove it from the collection
				this.Images.Remove(image);
				
				// Make sure Unity knows that it's dead, and set the ImageCache value to null (rather than removing) so that
				// no additional requests will be made.
				UnityEngine.Object.Destroy(image);
				ImageCache[url] = null;
			}
		}
		
		/// <summary>
		/// Disposes all cached images.
		/// </summary>
		public void DisposeAllCachedImages()
		{
			// Copied for the same reason: DisposeCachedImage assigns into ImageCache.
			List<string> keys = new List<string>(ImageCache.Keys);
			
			for(int i = 0; i < keys.Count; i++)
			{
				this.DisposeCachedImage(keys[i]);
			}
		}
		
		private IEnumerator p_LoadImageFromUrl(string url, GBImageLoaderCallback callback)
		{
			// First check the cache to see if we've got the image already
			if(ImageCache.ContainsKey(url))
			{
				// A cache hit, including a disposed entry holding null, calls back before
				// StartCoroutine returns, with a null error.
				callback(ImageCache[url], url, null);
			}
			else
			{
				// The callback is registered before the request check. A caller for a url already
				// downloading joins the list and is served by the first coroutine.
				p_addCallback(url, callback);
				if(!Requests.ContainsKey(url))
				{
					// Now set out and load it
					WWW www = new WWW(url);
					Requests.Add(url, www);
					// Polls once per frame until the download finishes.
					while(!www.isDone)
					{
						yield return null;
					}
					
					Texture2D image = null;
					Exception error = null;
					// If there's no error, set up the the texture
					if(!string.IsNullOrEmpty(www.error))
					{
						// On failure the image stays null and nothing is cached, so every waiting
						// callback gets a null image plus this error.
						error = new Exception(www.error);
					}
					else
					{
						image = www.texture;
						UnityEngine.Object.Destroy(www.texture);
						
						ImageCache.Add(url, image);
						Images.Add(image);
					}
	
					// The url leaves the in-progress requests, so a failed url can be asked again.
					Requests.Remove(url);
	
					// Now, loop through the callbacks and provide each non-null callback with the image		
					p_doCallbacks(url, image, error);
				}
			}
		}
		
		private void p_addCallback(string url, GBImageLoaderCallback cb)
		{
			List<GBImageLoaderCallback> callbacks = Callbacks.Get(url, null);
			if(callbacks == null)
			{
				callbacks = new List<GBImageLoaderCallback>();
				Callbacks[url] = callbacks;
			}
			
			callbacks.Add(cb);
		}
		
		private void p_doCallbacks(string url, Texture2D image, Exception error)
		{
			List<GBImageLoaderCallback> callbacks = Callbacks.Get(url, null);
			if(callbacks != null)
			{
				for(int i = 0; i < callbacks.Count; i++)
				{
					// Callbacks run in registration order with the same arguments. One that throws
					// stops the rest and leaves the list in place.
					callbacks[i](image, url, error);
				}
				
				Callbacks[url] = null;
			}
		}

		#region IGBAutoCreateSingleton implementation
		public string SingletonName()
		{
			return "_GB Image Loader";
		}
		
		public HideFlags SingletonHideFlags ()
		{
			return HideFlags.None;
		}
		
		public bool DontDestroyOnLoad()
		{
			return false;
		}
		#endregion
	}
}
