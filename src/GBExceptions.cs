/*
 * Six exception types that differ only by name, each passing its message straight to Exception;
 * the GB assertion helpers throw the assertion, null-pointer, unexpected-type and
 * resource-not-found kinds so that a catch block or a log can tell failures apart by type.
 */
using System;

public class GBAssertionException : Exception
{
	public GBAssertionException( string message ) : base( message ) {}
}

public class GBNullPointerException : Exception
{
	public GBNullPointerException( string message ) : base( message ) {}
}

public class GBUnexpectedTypeException : Exception
{
	public GBUnexpectedTypeException( string message ) : base( message ) {}
}

public class GBInvalidKeyException : Exception
{
	public GBInvalidKeyException( string message ) : base( message ) {}
}

public class GBInvalidIndexException : Exception
{
	public GBInvalidIndexException( string message ) : base( message ) {}
}

public class GBResourceNotFoundException : Exception
{
	public GBResourceNotFoundException( string message ) : base( message ) {}
}
