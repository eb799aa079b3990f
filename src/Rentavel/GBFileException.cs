/*
 * Three file error types, each passing its message to Exception; none derives from another, so
 * catch each by type or as Exception.
 */
using System;

namespace Rentavel
{
	public class GBFileException : Exception
	{
		public GBFileException( string msg ) : base( msg ) {}
	}

	public class GBFileNotFoundException : Exception
	{
		public GBFileNotFoundException( string msg ) : base( msg ) {}
	}

	public class GBFileUnsupportedPlatformException : Exception
	{
		public GBFileUnsupportedPlatformException( string msg ) : base( msg ) {}
	}
}
