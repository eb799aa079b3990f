/*
 * Reads and writes one file whose content is of type T, choosing how by where the file lives and
 * what T is. A constructor fixes the location, either from the Resources or StreamingAssets folder
 * in the path or as given, and resolves unityAbsolutePath through GBFileUtils. Load and Save then
 * pick raw bytes, text or Texture2D handling when T accepts one of those types, and otherwise hand
 * off to GBSerializer. Load and Save catch failures and keep them in error instead of throwing, so
 * callers check the Boolean result or Success(). The constructor does throw, for an Assets
 * location outside the editor.
 */
using System;
using System.IO;
using System.Text;
using UnityEngine;

namespace Rentavel
{
	public class GBFile<T>
	{
		public GBFile( string unityPath )
		{
			int assetsIndex    = GBFileUtils.IndexOfFolderName( unityPath, GBFileUtils.RESOURCES_FOLDER );
			int streamingIndex = GBFileUtils.IndexOfFolderName( unityPath, GBFileUtils.STREAMING_ASSETS_FOLDER );

			// Whichever special folder appears first wins: in
			// "Assets/Resources/StreamingAssets/a.txt" Resources is found at 7 and StreamingAssets
			// at 17, so the file counts as a resource. A path with neither folder falls to Assets.
			bool isResource = assetsIndex    != -1 && (streamingIndex == -1 || assetsIndex < streamingIndex);
			bool isStreaming = streamingIndex != -1 && (assetsIndex == -1 || streamingIndex < assetsIndex);
			
			if( isResource ) {
				this.location = GBFileLocation.Resources;
			} else if( isStreaming ) {
				this.location = GBFileLocation.StreamingAssets;
			} else {
				this.location = GBFileLocation.Assets;
			}

			p_init( unityPath, location );
		}
		
		public GBFile( string path, GBFileLocation location )
		{
			this.location = location;
			p_init( path, location );
		}

		public String   originalPath   { get; private set; }
		public String   unityAbsolutePath { get; private set; }
		public String   savePath   { get; private set; }
		public GBFileLocation location   { get; private set; }
		public T        data       { get; private set; }
		public Exception error     { get; private set; }
		
		private void p_init( string unityPath, GBFileLocation location )
		{
			// This is checked before any property is set, so a runtime build fails at construction
			// rather than on the first Load or Save.
			if( location == GBFileLocation.Assets && !UnityEngine.Application.isEditor ) {
				throw new GBFileUnsupportedPlatformException("GBFileLocation.Assets cannot be used at runtime. It is only usable in editor scripts.  path=" + unityPath );
			}

			this.originalPath   = unityPath;
			this.unityAbsolutePath = GBFileUtils.GetUnityAbsolutePath( unityPath, location );
		}
		
		/// <summary>
		/// True until a Load or Save records an exception; both reset error on entry.
		/// </summary>
		public Boolean Success() { return error == null; }
		
		/// <summary>
		/// Handles Texture2D, byte[], string, and all other Types supported by the
		/// serializer.
		/// </summary>
		/// <returns>True indicates success.  If false, error will contain the exception.</returns>
		public Boolean Load() { return Load( GBEncodeFormat.Auto ); }

		public Boolean Load( GBEncodeFormat serializationFormat )
		{
			this.error = null;
			Type dataType = typeof(T);

			// IsAssignableFrom also matches base types, so T = object takes this byte[] branch;
			// the order of the three checks decides which reader such a T gets.
			if( dataType.IsAssignableFrom( typeof(byte[]) ) ) {
				return p_ReadBytes();

			} else if( dataType.IsAssignableFrom( typeof(string) ) ) {
				return p_ReadText();

			} else if( dataType.IsAssignableFrom( typeof(Texture2D) ) ) {
				return p_ReadTexture();

			} else {
				// The serializer receives originalPath and location rather than the resolved path,
				// and success is then read from GBSerializer itself rather than from the returned
				// value.
				this.data = GBSerializer.Decode<T>( originalPath, location, serializationFormat, true );
				if( GBSerializer.Success() ) {
					return true;
				} else {
					this.error = GBSerializer.error;
				}

			}

			return false;
		}

		/// <summary>
		/// Handles Texture2D, byte[], string, and all other Types supported by the
		/// serializer.
		/// </summary>
		/// <returns>True indicates success.  If false, error will contain the exception.</returns>
		public Boolean Save() { return Save( GBEncodeFormat.Auto, conformExtension: false, forceEncode: false ); }
		public Boolean Save( T data ) { return Save( data, GBEncodeFormat.Auto, conformExtension: false, forceEncode: false ); }
		/// <summary>
		/// Saves whatever data currently holds, for example after a Load; unlike the parameterless
		/// Save, this overload defaults conformExtension to true.
		/// </summary>
		public Boolean Save( GBEncodeFormat serializationFormat, Boolean conformExtension = true, Boolean forceEncode = false )
		{
			return Save( data, serializationFormat, conformExtension, forceEncode );
		}

		public Boolean Save( T data, GBEncodeFormat serializationFormat, Boolean conformExtension = true, Boolean forceEncode = false )
		{
			this.error = null;
			this.data = data;
			// The writers below use savePath, so it must be set before dispatch; it always equals
			// the path resolved at construction.
			this.savePath = unityAbsolutePath;

			Type dataType = typeof(T);

			// forceEncode bypasses the byte[], string and Texture2D writers, so even those types
			// go through GBSerializer, and it forces conformExtension on.
			if ( forceEncode )
			{
				conformExtension = true;
			}
			else
			{
				if( dataType.IsAssignableFrom( typeof(byte[]) ) ) {
					return p_SaveBytes();
					
				} else if( dataType.IsAssignableFrom( typeof(string) ) ) {
					return p_SaveText();
					
				} else if( dataType.IsAssignableFrom( typeof(Texture2D) ) ) {
					return p_SaveTexture();

				}
			}

			return p_SaveSerializedData( serializationFormat, conformExtension );
		}

		//
		//
		// INTERNAL BINARY
		//
		//

		private byte[] p_ReadFileBytes( string unityAbsolutePath )
		{
			if( File.Exists(unityAbsolutePath) ) {
				return File.ReadAllBytes( unityAbsolutePath );
			} else {
				throw new GBFileNotFoundException("File not found at file path=" + unityAbsolutePath);
			}
		}

		private byte[] p_ReadWWWBytes( string unityAbsolutePath )
		{
			using WWW www = GBFileUtils.LoadSynchronousWWW( unityAbsolutePath );
			
			// An empty error string counts as success, the same as null.
			if( www.error == null || www.error == string.Empty) {
				return www.bytes;
			} else {
				throw new GBFileNotFoundException("Binary file could not be loaded from www path=" + unityAbsolutePath + "; Error=" + www.error );
			}
		}

		private Boolean p_ReadBytes()
		{
			byte[] result = null;
			
			try {
				switch( location ) 
				{					
				case GBFileLocation.Assets:
					// Reads from Assets are refused here in every case, even in the editor where
					// construction allowed the location.
					throw new GBFileUnsupportedPlatformException("File cannot be loaded at runtime from location=" + location + ".  path=" + unityAbsolutePath );
					
				case GBFileLocation.Resources: {
					// Resources.Load takes a path relative to a Resources folder without
					// extension, which is what GetUnityAbsolutePath produced for this location;
					// bytes are only found for assets Unity loads as TextAsset.
					TextAsset textAsset = Resources.Load<TextAsset>( unityAbsolutePath );
					if( textAsset != null ) {
						result = textAsset.bytes;
					} else {
						throw new GBFileNotFoundException("Binary file not found at resource path=" + unityAbsolutePath );
					}
					break;
				}
					
				case GBFileLocation.StreamingAssets:
					result = p_ReadWWWBytes( unityAbsolutePath );
					break;
					
				default:
					// PersistentData and TempData reach this case and are read straight from disk
					// with File.
					result = p_ReadFileBytes( unityAbsolutePath );
					break;
					
				}
				
			} catch( Exception e ) {
				this.error = e;
			}

			// Runs even after a failure, so data becomes null and error keeps the exception.
			this.data = (T)(object)result;

			// The outcome is judged by whether bytes were obtained; when they were not, error
			// holds the exception.
			return result != null;
		}
		
		//
		//
		// INTERNAL TEXT
		//
		//

		public String p_FileReadText( string unityAbsolutePath )
		{
			if( File.Exists(unityAbsolutePath) ) {
				return File.ReadAllText( unityAbsolutePath, Encoding.UTF8 );
			} else {
				throw new GBFileNotFoundException("File not found at file path=" + unityAbsolutePath);
			}
		}
		
		public String p_WWWReadText( string unityAbsolutePath )
		{
			using WWW www = GBFileUtils.LoadSynchronousWWW( unityAbsolutePath );

			if( www.error == null || www.error == string.Empty) {
				return www.text;
			} else {
				throw new GBFileNotFoundException("Text file could not be loaded from www path=" + unityAbsolutePath + "; Error=" + www.error );
			}
		}

		public Boolean p_ReadText()
		{
			String result = null;
			
			try {
				switch( location ) 
				{					
				case GBFileLocation.Assets:
					throw new GBFileUnsupportedPlatformException("File cannot be loaded at runtime from GBFileLocation.Assets.  path=" + unityAbsolutePath );
					
				case GBFileLocation.Resources: {
					TextAsset textAsset = Resources.Load<TextAsset>( unityAbsolutePath );
					if( textAsset != null ) {
						result = textAsset.text;
					} else {
						throw new GBFileNotFoundException("Text file not found at resource path=" + unityAbsolutePath );
					}
					break;
				}
					
				case GBFileLocation.StreamingAssets:
					result = p_WWWReadText( unityAbsolutePath );
					break;
					
				default:
					result = p_FileReadText( unityAbsolutePath );
					break;
					
				}
				
			} catch( Exception e ) {
				this.error = e;
			}
			
			this.data = (T)Convert.ChangeType( result, typeof(T) );

			return result != null;
		}


		//
		//
		// INTERNAL TEXTURE 
		//
		//

		public Boolean p_ReadTexture()
		{
			Texture2D result = null;

			try {
				switch( location ) 
				{
				case GBFileLocation.Assets:
					throw new GBFileUnsupportedPlatformException("File cannot be loaded at runtime from location=" + location + ".  path=" + unityAbsolutePath );
					
				case GBFileLocation.Resources:
					result = Resources.Load<Texture2D>( unityAbsolutePath );
					if( result == null ) {
						throw new GBFileNotFoundException("Texture2D file not found at resource path=" + unityAbsolutePath );
					}
					break;
					
				// Every other location (StreamingAssets, PersistentData and TempData) is fetched
				// through a synchronous WWW request, so LoadSynchronousWWW refuses texture reads
				// from these locations on iOS.
				default: {
					using WWW www = GBFileUtils.LoadSynchronousWWW( unityAbsolutePath );

					if( www.error == null || www.error == string.Empty ) {
						result = www.textureNonReadable;
					} else {
						throw new GBFileNotFoundException("Texture2D file could not be loaded from www path=" + unityAbsolutePath + "; Error=" + www.error );
					}
					break;
				}
					
				}
				
			} catch( Exception e ) {
				this.error = e;
			}
			
			this.data = (T)Convert.ChangeType( result, typeof(T) );

			return result != null;
		}


		//
		//
		// WRITING BINARY
		//
		//

		private Boolean p_SaveBytes()
		{
			try {
				byte[] bytes = Convert.ChangeType( data, typeof(byte[]) ) as byte[];
				p_SaveBytes( bytes );

			} catch( Exception e ) {
				this.error = e;
			}

			return error == null;
		}

		private void p_SaveBytes( byte[] bytes )
		{
			// Null data is turned into an exception so it lands in error like any other failure.
			if( bytes == null ) {
				throw new GBFileException("Cannot save null data.  path=" + unityAbsolutePath);
			}

			switch( location ) 
			{					
			case GBFileLocation.Assets:
				throw new GBFileUnsupportedPlatformException("File cannot be saved at runtime from location=" + location + ".  path=" + savePath );
				
			// Resources and Assets are refused for writing; only the remaining locations reach
			// File.WriteAllBytes.
			case GBFileLocation.Resources:
				throw new GBFileUnsupportedPlatformException("File cannot be saved at runtime from location=" + location + ".  path=" + savePath );
				
			default:
				// StreamingAssets also falls here, so its path under
				// Application.streamingAssetsPath is written with File, as are PersistentData and
				// TempData.
				File.WriteAllBytes( savePath, bytes );
				break;
			}
		}


		//
		//
		// WRITING TEXT
		//
		//

		private Boolean p_SaveText()
		{
			try {
				String text = Convert.ChangeType( data, typeof(String) ) as String;
				
				if( text == null ) {
					throw new GBFileException("Cannot save null data.  path=" + savePath);
				}

				switch( location ) 
				{					
				case GBFileLocation.Assets:
					throw new GBFileUnsupportedPlatformException("File cannot be saved at runtime from location=" + location + ".  path=" + savePath );
					
				case GBFileLocation.Resources:
					throw new GBFileUnsupportedPlatformException("File cannot be saved at runtime from location=" + location + ".  path=" + savePath );
					
				default:
					File.WriteAllText( savePath, text );
					break;
				}
				
			} catch( Exception e ) {
				this.error = e;
			}
			
			return error == null;
		}


		//
		//
		// WRITING TEXTURE 
		//
		//

		private Boolean p_SaveTexture()
		{
			try {
				Texture2D texture = Convert.ChangeType( data, typeof(Texture2D) ) as Texture2D;
				
				if( texture == null ) {
					throw new GBFileException("Cannot save null data.  path=" + savePath);
				}

				// Note: Any errors thrown indicate that this called improperly
				byte[] bytes = texture.EncodeToPNG();
				// The PNG bytes pass through the same location checks as a byte[] save, so a
				// texture is saved as PNG whatever the file's extension.
				p_SaveBytes( bytes );
				
			} catch( Exception e ) {
				this.error = e;
			}
			
			return error == null;
		}


		//
		//
		// WRITING DEFAULT SERIALIZED DATA 
		//
		//

		private Boolean p_SaveSerializedData( GBEncodeFormat serializationFormat, Boolean conformExtension )
		{
			try {
				if( data == null ) {
					// Null is rejected before the location checks.
					throw new GBFileException("Cannot save null data.  path=" + savePath);
				}
				
				// Note: Any errors thrown indicate that this called improperly
				switch( location ) 
				{					
				case GBFileLocation.Assets:
					throw new GBFileUnsupportedPlatformException("File cannot be saved at runtime from location=" + location + ".  path=" + savePath );
					
				case GBFileLocation.Resources:
					throw new GBFileUnsupportedPlatformException("File cannot be saved at runtime from location=" + location + ".  path=" + savePath );
					
				default:
					GBSerializer.Encode( data, savePath, serializationFormat, conformExtension );
					break;
				}
				
			} catch( Exception e ) {
				this.error = e;
			}
			
			// An exception caught above takes priority; otherwise a failure that the serializer
			// reports without throwing is copied into error.
			if( error == null && !GBSerializer.Success() ) {
				this.error = GBSerializer.error;
			}
			
			return error == null;
		}
	}
}
