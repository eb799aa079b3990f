using UnityEngine;
using System;
using System.IO;

using Rentavel;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

using Formatter = System.Runtime.Serialization.Formatters.Binary.BinaryFormatter;

namespace Rentavel
{
	/// <summary>
	/// error and convertedPath are shared static state, so each Encode or Decode overwrites the
	/// results of the previous one.
	/// </summary>
	public static class GBSerializer
	{
	// endings so that files can easily be identified to be in a certain format
		public const string BINARY_EXTENSION 		= ".bin.bytes";
		/// <summary>
		/// This ending is checked before JSON. A path with neither known ending is treated as
		/// binary.
		/// </summary>
		public const string BINARY_STRING_EXTENSION = ".b64.txt";
		public const string JSON_EXTENSION			= ".json";

		/// <summary>
		/// The path the last Encode or Decode actually used, after extension conformance.
		/// </summary>
		public static string convertedPath { get; private set; }

	// storage for error messages, they are not thrown, but returned to the caller
	//	this keeps the thrown exceptions inside here, and therefore limits our dependencies
		public static Exception error { get; private set; }
		public static bool Success() { return error == null; }

		// the result is also available through error and Success()
		public static bool Encode( object obj, string path, GBEncodeFormat format = GBEncodeFormat.Auto, bool conformExtension = true )
		{
			// reset error state
			error = null;
			// Set before the try, so it holds a value even if format detection throws.
			convertedPath = path;
			try
			{
				if( format == GBEncodeFormat.Auto )
				{
					format = GetEncodeFormatFromFileExtension( path );
				}

				if( conformExtension )
				{
					// With conformExtension the file is written under convertedPath, which may
					// differ from path.
					convertedPath = GetConformedFilePathForFormat(path, format );
				}

				// Auto never reaches this switch. Any other unlisted value writes nothing and
				// still reports success.
				switch(format)
				{
					case GBEncodeFormat.Binary: 			p_EncodeBinary(obj, convertedPath);			break;
					case GBEncodeFormat.BinaryString: 	p_EncodeBinaryString(obj, convertedPath);	break;
					case GBEncodeFormat.JSON: 			p_EncodeJson(obj, convertedPath);			break;
				}

			}
			catch( Exception e )
			{
				error = e;
			}
			return Success();
		}

		// T: type of the object to decode
		// relativePath, location: file location
		// format: choose a format or use Auto to infer the format from the file
		// conformExtension: make the file path end with the extension of the format
		// a negative result always returns the default value of T
		public static T Decode< T >( string relativePath, GBFileLocation location, GBEncodeFormat format = GBEncodeFormat.Auto, bool conformExtension = true )
		{
			// reset error state
			error = null;
			convertedPath = relativePath;
			// default(T) comes back on any failure; callers need error or Success() to tell that
			// apart from a stored default.
			T decodedObject = default(T);

			try
			{
				if( format == GBEncodeFormat.Auto )
				{
					format = GetEncodeFormatFromFileExtension( relativePath );
				}
				
				// Apply path modification.
				if( conformExtension )
				{
					convertedPath = GetConformedFilePathForFormat(relativePath, format );
				}

				switch(format)
				{
					case GBEncodeFormat.Binary: 		decodedObject = p_DecodeBinary<T>(convertedPath, location, format );	break;
					case GBEncodeFormat.BinaryString: decodedObject = p_DecodeBinaryString<T>(convertedPath, location, format ); break;
					case GBEncodeFormat.JSON: 			decodedObject = p_DecodeJSON<T>(convertedPath, location, format); break;
				}	
			}
			catch( Exception e )
			{
				error = e;
			}
			return decodedObject;
		}


		public static GBEncodeFormat GetEncodeFormatFromFileExtension( string path )
		{
			if( path.EndsWith( BINARY_STRING_EXTENSION ) )
			{ 
				return GBEncodeFormat.BinaryString;
			}
			else if( path.EndsWith( JSON_EXTENSION ) )
			{
				return GBEncodeFormat.JSON;
			}
			else
			{
				return GBEncodeFormat.Binary;
			}
		}

		public static string GetConformedFilePathForFormat( string path, GBEncodeFormat format )
		{
			switch( format )
			{
				case GBEncodeFormat.Binary:			
				{
					if( !path.EndsWith( BINARY_EXTENSION ) )
					{
						path = GBFileUtils.ReplaceExtension( path, BINARY_EXTENSION );
					}
				}
				break; 
				
				case GBEncodeFormat.BinaryString: 	
				{
					if( !path.EndsWith( BINARY_STRING_EXTENSION ) )
					{
						path = GBFileUtils.ReplaceExtension( path, BINARY_STRING_EXTENSION );
					}
				}
				break;
				
				case GBEncodeFormat.JSON: 				
				{
					if( !path.EndsWith( JSON_EXTENSION ) )
					{
						path = GBFileUtils.ReplaceExtension( path, JSON_EXTENSION );
					}
				}
				break;
			}
			return path;
		}

		static void p_EncodeBinary( object obj, string path )
		{
						// FileMode.Create truncates an existing file at this path.
						using( Stream stream = File.Open( path, FileMode.Create ) )
			{
				Formatter bin = new Formatter();
				bin.Serialize( stream, obj );
			}
		}

		static void p_EncodeBinaryString( object obj, string path )
		{
			using( MemoryStream stream = new MemoryStream() )
			{
				Formatter bin = new Formatter();
				bin.Serialize( stream, obj );

				using( var writer = new StreamWriter(path) )
				{
					// The file holds the BinaryFormatter bytes as one Base64 string with no
					// trailing newline.
					writer.Write( Convert.ToBase64String( stream.ToArray() ) );
				}
			}
		}

		static void p_EncodeJson( object obj, string path )
		{
			using ( var writer = new StreamWriter(path) ) 
			{
				// StringEnumConverter writes enums by name rather than by number.
				string str = JsonConvert.SerializeObject(obj, Formatting.Indented, new StringEnumConverter());
				writer.Write(str);
			}
		}

		static T p_DecodeBinary<T>( string relativePath, GBFileLocation location, GBEncodeFormat format )
		{
			T decodedObject = default(T);

			// Load the Entire file SYNCRONOUSLY
			var binFile = new GBFile<byte[]>(relativePath, location);

			// A failed load copies the file's error and returns default(T) without throwing.
			if ( !binFile.Load() )
			{
				error = binFile.error;
				return decodedObject;
			}

			// Now Decode it SYNCRONOUSLY
			using (MemoryStream memStream = new MemoryStream(binFile.data))
			{
				Formatter bf = new Formatter();
				// A stored object of another type makes the cast throw. Decode catches that and
				// stores it in error.
				decodedObject = (T)bf.Deserialize(memStream);
			}

			return decodedObject;
		}

		private static T p_DecodeBinaryString<T>(string relativePath, GBFileLocation location, GBEncodeFormat format)
		{
			T decodedObject = default(T);

			// Load the Entire file SYNCRONOUSLY
			var binFile = new GBFile<string>(relativePath, location);
			if ( !binFile.Load() )
			{
				error = binFile.error;
				return decodedObject;
			}

			// Decode it
			using (MemoryStream stream = new MemoryStream(Convert.FromBase64String(binFile.data)))
			{
				Formatter bin = new Formatter();
				decodedObject = (T)bin.Deserialize(stream);
			}

			return decodedObject;
		}


		static T p_DecodeJSON<T>( string relativePath, GBFileLocation location, GBEncodeFormat format )
		{
			T obj = default(T);

			var str = new GBFile<string>(relativePath, location);
			
			if ( !str.Load() )
			{
				error = str.error;
				return obj;
			}

			obj = JsonConvert.DeserializeObject<T>(str.data);
			return obj;
		}
	}
}
