/*
 * Turns Unity project paths into the form each loader needs and offers small string helpers for
 * "/"-separated paths. IndexOfFolderName finds a folder name only as a whole path segment, and
 * most helpers build on it to cut a path before or after Resources, StreamingAssets or Assets.
 * GetUnityAbsolutePath maps a path and GBFileLocation to one of three forms: an Assets-rooted
 * path, an extensionless Resources path, or a path under the streaming, persistent or temporary
 * folder. EditorGetAssetDatabasePath gives the Assets-rooted form for project locations.
 */
using System;
using System.IO;
using UnityEngine;
using GB = Rentavel.GBDebug;

namespace Rentavel
{
	/// <summary>
	/// A few related routines for reading files from Unity.
	/// 
	/// A proper sub-folder structure is needed to ensure the files get copied to the
	/// target device.  The following types of assets are recognized:
	/// 
	/// 	Resources
	/// 	StreamingAssets
	/// 	Assets
	/// 
	/// Resources and StreamingAssets both get bundled with the game as is.   Assets
	/// only become part of the game if they are included in the Game Resources code or
	/// they are included in a prefab contained in the Game Resources.  Unity sometimes
	/// ignores this bundling process, so sometimes assets need to be either placed in 
	/// 'Resources' or 'StreamingAssets' folders or converted to a data structure and 
	/// computed at run-time.  
	/// </summary>
	public class GBFileUtils
	{	
		public const string PATH_SEP                 = "/";
		public const string ASSETS_FOLDER            = "Assets";
		public const string RESOURCES_FOLDER         = "Resources"; 
		public const string STREAMING_ASSETS_FOLDER  = "StreamingAssets";

		public static String GetUnityAbsolutePath( String path, GBFileLocation location )
		{
			switch( location ) {
				case GBFileLocation.Assets: {
					path = GetRelativePathIncludingFolder( path, ASSETS_FOLDER );
					if( !path.StartsWith(ASSETS_FOLDER) ) {
						path = AppendToPath( ASSETS_FOLDER, path );
					}
					return path;
				}
				
				case GBFileLocation.Resources: {
					// "Assets/Resources/Sprites/hero.png" becomes "Sprites/hero.png" and then
					// "Sprites/hero", the form Resources.Load expects.
					path = GetRelativePathAfterFolder( path, RESOURCES_FOLDER );
					return StripExtension( path );
				}
				
				case GBFileLocation.StreamingAssets: {
					path = GetRelativePathAfterFolder( path, STREAMING_ASSETS_FOLDER );
					return AppendToPath( Application.streamingAssetsPath, path );
				}
				
				case GBFileLocation.PersistentData: {
					// Everything up to and including an Assets segment is dropped, so
					// "Assets/save.dat" becomes persistentDataPath plus "/save.dat"; a path
					// without an Assets segment is kept whole.
					return AppendToPath( Application.persistentDataPath, GetRelativePathAfterFolder( path, ASSETS_FOLDER ) );
				}
				
				case GBFileLocation.TempData: {
					return AppendToPath( Application.temporaryCachePath, GetRelativePathAfterFolder( path, ASSETS_FOLDER ) );
				}
				
				default: break;
			}
			
			// Reached only for a location value that no case handles.
			throw new GBFileException("Invalid GBFileLocation=" + location );
		}

		public static String EditorGetAssetDatabasePath( String path, GBFileLocation location )
		{
			switch( location ) {
				case GBFileLocation.Assets: {
					path = GetRelativePathIncludingFolder( path, ASSETS_FOLDER );
					if( !path.StartsWith(ASSETS_FOLDER) ) {
						path = AppendToPath( ASSETS_FOLDER, path );
					}
					return path;
				}
				
				case GBFileLocation.Resources: {
					// A bare "levels/a.txt" gains a Resources segment and then an Assets segment,
					// giving "Assets/Resources/levels/a.txt".
					if( GBFileUtils.IndexOfFolderName( path, RESOURCES_FOLDER ) == -1 ) {
						path = AppendToPath( RESOURCES_FOLDER, path ); 
					}
					return GBFileUtils.GetUnityAbsolutePath( path, GBFileLocation.Assets );
				}
				
				case GBFileLocation.StreamingAssets: {
					if( GBFileUtils.IndexOfFolderName( path, STREAMING_ASSETS_FOLDER ) == -1 ) {
						path = AppendToPath( STREAMING_ASSETS_FOLDER, path ); 
					}
					return GBFileUtils.GetUnityAbsolutePath( path, GBFileLocation.Assets );
				}
				
				case GBFileLocation.PersistentData: {
					return GetUnityAbsolutePath( path, GBFileLocation.PersistentData );
				}
				
				case GBFileLocation.TempData: {
					return GetUnityAbsolutePath( path, GBFileLocation.TempData );
				}
				
				default: break;
			}
			
			throw new GBFileException("Invalid GBFileLocation=" + location );
		}


		public static String GetUnityRelativePath( String path )
		{
			// Comparing lengths tells whether a folder was cut, so the folders are tried in the
			// order Resources, StreamingAssets, Assets, and only the first one found is removed.
			int originalLength = path.Length;
			path = GetRelativePathAfterFolder( path, RESOURCES_FOLDER );
			if( path.Length == originalLength ) {
				path = GetRelativePathAfterFolder( path, STREAMING_ASSETS_FOLDER );
				if( path.Length == originalLength ) {
					path = GetRelativePathAfterFolder( path, ASSETS_FOLDER );
				}
			}

			return path;
		}

		public static WWW LoadSynchronousWWW( string url )
		{
			if( GBDeviceUtils.Is_iOS() ) {
				throw new System.Exception( "Synchronous loading of a URL is not supported on iOS.  URL=" + url );
			}

			// The loop spins until isDone, blocking the calling thread for the whole request; iOS
			// is rejected before any request is made.
			WWW resourceWWW = new WWW(url);
			while( !resourceWWW.isDone ) {};
			return resourceWWW;
		}


		public static int IndexOfFolderName( string path, string folderName )
		{
			int folderIndex = path.IndexOf( folderName );
			
			while( folderIndex >= 0 ) {
				int folderBefore = folderIndex - 1;
				int folderAfter = folderIndex + folderName.Length;
				
				// Both neighbours must be "/" or an end of the path. In "MyAssets/Assets/a", the
				// match at 2 fails on 'y', so the search restarts after the "/" at 8 and returns
				// 9.
				if( (folderBefore < 0 || PATH_SEP[0] == path[folderBefore])
				    && (path.Length == folderAfter || PATH_SEP[0] == path[folderAfter]) )
				{	//	Found exact match of folder surrounded as a folder
					break;
				} else {	//	Start search after the sub name
					int nextPathSep = path.IndexOf( PATH_SEP, folderAfter ) + 1;
					// IndexOf gave -1, and adding 1 made 0, so no later segment exists.
					if( nextPathSep == 0 ) {
						return -1;
					}
					folderIndex = path.IndexOf( folderName, nextPathSep );
				}
			}

			return folderIndex;
		}

		public static int IndexOfNextFolder( string path, string folderName )
		{
			int folderIndex = IndexOfFolderName( path, folderName );
			int nextIndex = folderIndex + folderName.Length + 1;
			
			// nextIndex skips the name and one separator; for "a/Assets" it is 9, past the length
			// of 8, so the method returns -1 and GetRelativePathAfterFolder returns an empty
			// string.
			if( folderIndex > -1 && path.Length >= nextIndex ) {
				return nextIndex;
			} else {
				return -1;
			}
		}

		public static string GetRelativePathAfterFolder( String path, String folderName )
		{
			int folderIndex = IndexOfFolderName( path, folderName );
			
			if( folderIndex > -1 ) {
				int nextIndex = IndexOfNextFolder( path, folderName );
				
				if( nextIndex > -1 ) {
					return path.Substring( nextIndex );
				} else {
					return String.Empty;
				}
			} else {
				return path;
			}
		}

		public static String GetRelativePathIncludingFolder( String path, String folderName )
		{
			int folderIndex = IndexOfFolderName( path, folderName );
			
			if( folderIndex > -1 ) {
				return path.Substring( folderIndex );
			} else {
				return path;
			}
		}

		public static string AppendToPath( String folderPath, String name )
		{
			// Exactly one "/" joins the parts: "a" with "b", "a/" with "b" and "a/" with "/b" all
			// give "a/b".
			int separatorCount = folderPath.EndsWith(PATH_SEP)   ? 1 : 0;
			separatorCount    += name.StartsWith(PATH_SEP)       ? 1 : 0;
			
			if( separatorCount == 0 ) {
				return folderPath + PATH_SEP + name;
			} else if( separatorCount == 1 ) {
				return folderPath + name;
			} else { // separatorCount == 2 
				return folderPath + name.Substring(1);
			}
		}

		public static string CreatePath( params String[] pathComponents )
		{
			// Starting from an empty string means the first join adds a separator, so
			// CreatePath("a", "b") returns "/a/b".
			String path = String.Empty;
			for( int i=0; i < pathComponents.Length; i++ ) {
				path = AppendToPath( path, pathComponents[i] );
			}
			return path;
		}

		public static String EnsureStartsWithAssets( String path )
		{
			int assetsIndex = IndexOfFolderName( path, ASSETS_FOLDER );
			
			// A missing Assets segment is prefixed, a leading one leaves the path as it is, and
			// anything before an inner Assets segment is cut off.
			if( assetsIndex == -1 ) {
				return AppendToPath( ASSETS_FOLDER, path );
			} else if( assetsIndex == 0) {
				return path;
			} else { 
				return path.Substring( assetsIndex );
			}
		}

		public static string StripExtension( String s )
		{
			if( Path.HasExtension(s) ) {
				// GetExtension includes the dot, so "b.png" loses 4 characters; ReplaceExtension
				// therefore expects the replacement to carry its own dot, as in ".json".
				return s.Substring( 0, s.Length - (Path.GetExtension(s).Length) );
			} else {
				return s;
			}
		}

		public static string ReplaceExtension( String s, String replacementExtension )
		{
			s = StripExtension( s );
			return s + replacementExtension;
		}
	}
}
