/*
 * Static logging and assertion helpers. Every Assert and Log method carries Conditional
 * attributes, so calls to it are compiled out unless the caller's build defines UNITY_EDITOR or
 * the matching GB_ symbol. A failed assertion goes through throwAssertError, which builds a stack
 * listing, reports it to GBAnalytics and throws the given exception. Logging passes through
 * p_EnabledForLevel, which tests the message's LogType against the shared level mask, and
 * p_AddPrefix, which prepends a GB tag and, during play, the frame number.
 */
using UnityEngine;
using System;

namespace Rentavel {
public static class GB
{
	/// <summary>
	/// Bit flags: a message's type is tested against level with bitwise AND, so level can combine
	/// several types; ALL sets the low eight bits, EDITOR included.
	/// </summary>
	public enum LogType
	{
		NONE = 0,
		GAME = 1 << 0,
		API  = 1 << 1,
		EDITOR = 1 << 2,
		TEMP = 1 << 3,
		ALL = 255
	}
		
	/// <summary>
	/// Mask of enabled log types, shared by every logging call; in the editor it must also hold the
	/// EDITOR bit, or nothing is logged.
	/// </summary>
	public static LogType level = LogType.ALL;
	/// <summary>
	/// When true, prefixes added during play carry the current frame from GBFrameCounter.
	/// </summary>
	public static bool ShowFrameCountInLogs = true;

			
	[System.Diagnostics.Conditional("UNITY_EDITOR"),
	 System.Diagnostics.Conditional( "GB_ASSERT" )]
	public static void Assert( bool condition, string message="", UnityEngine.Object context=null )
	{
		if( !condition )
		{
			throwAssertError( new GBAssertionException(message), context );
		}
	}
	
	[System.Diagnostics.Conditional( "UNITY_EDITOR" ), 
	 System.Diagnostics.Conditional( "GB_ASSERT" )]
	public static void AssertNotNull( object condition, string message="", UnityEngine.Object context=null )
	{
		if( condition == null )
		{
			throwAssertError( new GBNullPointerException(message), context );
		}
	}
		
	/// <summary>
	/// An empty string fails as well as null, and both raise GBNullPointerException.
	/// </summary>
	[System.Diagnostics.Conditional( "UNITY_EDITOR" ), 
	 System.Diagnostics.Conditional( "GB_ASSERT" )]
	public static void AssertNotNullString( string condition, string message="", UnityEngine.Object context=null )
	{
		if( string.IsNullOrEmpty(condition) )
		{
			throwAssertError( new GBNullPointerException(message), context );
		}
	}
	
	[System.Diagnostics.Conditional( "UNITY_EDITOR" ), 
	 System.Diagnostics.Conditional( "GB_ASSERT" )]
	public static void AssertType( object condition, Type type, string message="", UnityEngine.Object context=null )
	{
		// A null value fails with a fixed message, and the caller's message is dropped.
		if( condition == null )
		{
			throwAssertError( new GBNullPointerException("AssertType condition is null."), context );
		}
		else if( !( type.IsAssignableFrom( condition.GetType() ) ) )
		{
			// Reached only when the value is not of the type, a subclass or an implementer of it;
			// e.g. expecting typeof(Exception) with a GBAssertionException passes.
			message = "Expected type="+type+", found type="+condition.GetType()+"; "+message;
			throwAssertError( new GBUnexpectedTypeException(message), context );
		}
	}
	
	[System.Diagnostics.Conditional( "UNITY_EDITOR" ), 
	 System.Diagnostics.Conditional( "GB_ASSERT" )]
	public static void AssertResourceExists( object condition, string message="", UnityEngine.Object context=null )
	{
		if( condition == null )
		{
			throwAssertError( new GBResourceNotFoundException(message), context );
		}
	}
	
	/// <summary>
	/// Not conditional, so it runs whenever an assertion that survived compilation fails.
	/// </summary>
	public static void throwAssertError( Exception e, UnityEngine.Object context )
	{
		// Skips two frames, this method and the Assert method that called it, so the listing
		// starts at the code that asserted; a direct call leaves out its own caller's frame.
		var trace = new System.Diagnostics.StackTrace(2, true);
		var message = new System.Text.StringBuilder(e.GetType().ToString());
		message.Append( ": " );
		message.Append( e.Message );
		message.Append( "\n" );
		
		System.Diagnostics.StackFrame[] trcs = trace.GetFrames();
		// Each frame becomes one line such as Type:Method(Int32, String):42; the line number comes
		// from debug info and is 0 when that info is absent.
		for( int n=0; n<trcs.Length; n++ )
		{		
			System.Reflection.MethodBase m = trcs[n].GetMethod();
			Type t = m.DeclaringType;
			message.Append( t );
			message.Append( ":" );
			message.Append( m.Name );
			message.Append( "(" );
			System.Reflection.ParameterInfo[] f = m.GetParameters();
			for( int nn=0; nn<f.Length; nn++ )
			{
				message.Append( f[nn].ParameterType.Name );
				if( nn < f.Length-1 ) message.Append( ", " );
			}
			message.Append( "):" );
			message.Append( trcs[n].GetFileLineNumber() );
			if( n < trcs.Length-1 ) message.Append( "\n" );
		}
		
		// Reports the listing as an error event, then throws the original exception object for the
		// caller to handle.
		GBAnalytics.Instance.TrackErrorEvent( message.ToString() );
		throw (e);
	}
		
	[System.Diagnostics.Conditional( "UNITY_EDITOR" ),
	 System.Diagnostics.Conditional( "GB_LOG_MESSAGES" )]
	public static void Log( object message, LogType level=LogType.GAME )
	{
	}
	
	[System.Diagnostics.Conditional( "UNITY_EDITOR" ),
	 System.Diagnostics.Conditional( "GB_LOG_MESSAGES" )]
	public static void LogFromDispose( object message, UnityEngine.Object context, LogType level=LogType.GAME )
	{
		bool f = ShowFrameCountInLogs;
		ShowFrameCountInLogs = false;
		ShowFrameCountInLogs = f;
	}

	/// <summary>
	/// Logged only when level passes p_EnabledForLevel.
	/// </summary>
	[System.Diagnostics.Conditional( "UNITY_EDITOR" ), 
	 System.Diagnostics.Conditional( "GB_LOG_MESSAGES" )]
	public static void Log( object message, UnityEngine.Object context, LogType level=LogType.GAME ) 
	{
		if( p_EnabledForLevel(level) )
		{
			Debug.Log( p_AddPrefix( message ), context ); 
		}
	}
	
	[System.Diagnostics.Conditional( "UNITY_EDITOR" ), 
	 System.Diagnostics.Conditional( "GB_LOG_WARNINGS" )]
	public static void LogWarning( object message, LogType level=LogType.ALL ) 
	{
		// Forwards with no context object.
		GB.LogWarning( message, null, level );
	}

	[System.Diagnostics.Conditional( "UNITY_EDITOR" ), 
	 System.Diagnostics.Conditional( "GB_LOG_WARNINGS" )]
	public static void LogWarning( object message, UnityEngine.Object context, LogType level=LogType.ALL ) 
	{
		if( p_EnabledForLevel(level) )
		{
			Debug.LogWarning( p_AddPrefix( message ), context ); 
		}
	}
		
	/// <summary>
	/// Unlike the other log methods, this one passes no context object to the console.
	/// </summary>
	[System.Diagnostics.Conditional( "UNITY_EDITOR" ), 
	 System.Diagnostics.Conditional( "GB_LOG_ERRORS" )]
	public static void LogError( object message, LogType level=LogType.ALL ) 
	{
		if( p_EnabledForLevel(level) )
		{
			Debug.LogError( p_AddPrefix( message ) ); 
		}
	}
		
	[System.Diagnostics.Conditional( "UNITY_EDITOR" ), 
	 System.Diagnostics.Conditional( "GB_LOG_EXCEPTIONS" )]
	public static void LogException( Exception e, LogType level=LogType.ALL ) 
	{
		GB.LogException( e, null, level );
	}
	
	[System.Diagnostics.Conditional( "UNITY_EDITOR" ), 
	 System.Diagnostics.Conditional( "GB_LOG_EXCEPTIONS" )]
	public static void LogException( Exception e, UnityEngine.Object context, LogType level=LogType.ALL ) 
	{
		if( p_EnabledForLevel(level) )
		{
			Debug.LogException( e, context ); 
		}
	}
	
	/// <summary>
	/// E.g. at frame 120 this gives "GB: 120 --&gt; message"; with ShowFrameCountInLogs false, or
	/// in the editor outside play mode, it gives just "GB --&gt; message". A null message prints as
	/// [null].
	/// </summary>
	private static string p_AddPrefix( object message )
	{
		string count;
		
		// The frame counter singleton is touched only in builds or during play, never in edit
		// mode.
		if( !Application.isEditor || Application.isPlaying )
		{
			count = ShowFrameCountInLogs  ? "GB: "+GBFrameCounter.Instance.Frame+" --> " : "GB --> ";
		}
		else
		{
			count = "GB --> ";
		}
		
		if( message == null ) message = "[null]";
		return count+message;
	}
	
	/// <summary>
	/// E.g. in the editor with level GAME|API (3) nothing passes, since EDITOR is clear; with
	/// GAME|EDITOR (5) a GAME message passes, and an API message (2) fails because 5 &amp; 2 = 0.
	/// </summary>
	private static bool p_EnabledForLevel( LogType show )
	{
		if( Application.isEditor && ( level & LogType.EDITOR ) == 0 ) return false;
		return ( level & show ) != 0;
	}
} // static
} // namespace
