/*
 * Each function maps elapsed time t to a value that starts at b and reaches b + c at t = d, and
 * all share one six-argument signature so any of them can sit in EaseTypes and be picked by index.
 * The InOut forms measure t in half-durations, run the In curve over the first half and a mirrored
 * Out curve over the second, each covering half of c. Bounce and Elastic build their In and InOut
 * forms from shared pieces: BounceEaseOut and p_ElasticShape.
 */
using System;

namespace Rentavel
{
	/// <summary>
	/// The easing functions, as the classic Penner equations: t is the time so far, b the start
	/// value, c the change and d the duration. opt1 is the Back overshoot and the Elastic
	/// amplitude, opt2 the Elastic period; zero takes the usual default.
	/// </summary>
	public static class GBTweenMath
	{
		/// <summary>
		/// Indexed by (int)GBEaseType, so the order follows that enum.
		/// </summary>
		public static readonly GBTweenEase[] EaseTypes = new GBTweenEase[]
		{
			CubicEaseIn, CubicEaseOut, CubicEaseInOut,
			QuadEaseIn, QuadEaseOut, QuadEaseInOut,
			QuartEaseIn, QuartEaseOut, QuartEaseInOut,
			QuintEaseIn, QuintEaseOut, QuintEaseInOut,
			ExpoEaseIn, ExpoEaseOut, ExpoEaseInOut,
			SineEaseIn, SineEaseOut, SineEaseInOut,
			CircEaseIn, CircEaseOut, CircEaseInOut,
			BackEaseIn, BackEaseOut, BackEaseInOut,
			BounceEaseIn, BounceEaseOut, BounceEaseInOut,
			ElasticEaseIn, ElasticEaseOut, ElasticEaseInOut,
			Linear
		};

		private const float PI = (float)Math.PI;
		private const float DEFAULT_OVERSHOOT = 1.70158f;

		/// <summary>
		/// Sqrt clamps its input at zero, so when float rounding leaves 1 - t * t just below zero
		/// in the Circ curves the result is 0 rather than NaN.
		/// </summary>
		private static float Pow( float x, float y ) { return (float)Math.Pow( x, y ); }
		private static float Sqrt( float x ) { return (float)Math.Sqrt( Math.Max( 0f, x ) ); }

		#region Polynomial
		/// <summary>
		/// With t = 1, b = 0, c = 10 and d = 2: t becomes 0.5, and 10 * 0.125 gives 1.25.
		/// </summary>
		public static float CubicEaseIn( float t, float b, float c, float d, float opt1, float opt2 ) { t /= d; return c * t * t * t + b; }
		/// <summary>
		/// The Out forms shift t to t / d - 1, so it runs from -1 up to 0; at t = d the cube is 0
		/// and the result is exactly c + b.
		/// </summary>
		public static float CubicEaseOut( float t, float b, float c, float d, float opt1, float opt2 ) { t = t / d - 1; return c * ( t * t * t + 1 ) + b; }
		public static float CubicEaseInOut( float t, float b, float c, float d, float opt1, float opt2 )
		{
			// Worked case: t = 1.5, d = 2, c = 10, b = 0 gives t = 1.5, so the second branch runs;
			// t becomes -0.5, and 5 * (-0.125 + 2) = 9.375.
			t /= d / 2;
			if( t < 1 ) return c / 2 * t * t * t + b;
			t -= 2;
			return c / 2 * ( t * t * t + 2 ) + b;
		}

		public static float QuadEaseIn( float t, float b, float c, float d, float opt1, float opt2 ) { t /= d; return c * t * t + b; }
		public static float QuadEaseOut( float t, float b, float c, float d, float opt1, float opt2 ) { t /= d; return -c * t * ( t - 2 ) + b; }
		public static float QuadEaseInOut( float t, float b, float c, float d, float opt1, float opt2 )
		{
			t /= d / 2;
			if( t < 1 ) return c / 2 * t * t + b;
			// The Quad second half shifts by 1, not 2, so t runs 0 to 1 there; at t = 1 the result
			// is -c / 2 * (-2) + b = c + b.
			t -= 1;
			return -c / 2 * ( t * ( t - 2 ) - 1 ) + b;
		}

		public static float QuartEaseIn( float t, float b, float c, float d, float opt1, float opt2 ) { t /= d; return c * t * t * t * t + b; }
		public static float QuartEaseOut( float t, float b, float c, float d, float opt1, float opt2 ) { t = t / d - 1; return -c * ( t * t * t * t - 1 ) + b; }
		public static float QuartEaseInOut( float t, float b, float c, float d, float opt1, float opt2 )
		{
			t /= d / 2;
			if( t < 1 ) return c / 2 * t * t * t * t + b;
			t -= 2;
			return -c / 2 * ( t * t * t * t - 2 ) + b;
		}

		public static float QuintEaseIn( float t, float b, float c, float d, float opt1, float opt2 ) { t /= d; return c * t * t * t * t * t + b; }
		public static float QuintEaseOut( float t, float b, float c, float d, float opt1, float opt2 ) { t = t / d - 1; return c * ( t * t * t * t * t + 1 ) + b; }
		public static float QuintEaseInOut( float t, float b, float c, float d, float opt1, float opt2 )
		{
			t /= d / 2;
			if( t < 1 ) return c / 2 * t * t * t * t * t + b;
			t -= 2;
			return c / 2 * ( t * t * t * t * t + 2 ) + b;
		}

		/// <summary>
		/// Linear comes last in EaseTypes, so it must stay the last member of GBEaseType.
		/// </summary>
		public static float Linear( float t, float b, float c, float d, float opt1, float opt2 ) { return c * t / d + b; }
		#endregion

		#region Exponential, sine and circular
		public static float ExpoEaseIn( float t, float b, float c, float d, float opt1, float opt2 )
		{
			// 2^(10 * (0 - 1)) is about 1/1024, not 0, so t = 0 is caught to return exactly b.
			return t == 0 ? b : c * Pow( 2, 10 * ( t / d - 1 ) ) + b;
		}

		public static float ExpoEaseOut( float t, float b, float c, float d, float opt1, float opt2 )
		{
			// Likewise the end is caught so the curve lands exactly on b + c instead of about c /
			// 1024 short.
			return t == d ? b + c : c * ( -Pow( 2, -10 * t / d ) + 1 ) + b;
		}

		public static float ExpoEaseInOut( float t, float b, float c, float d, float opt1, float opt2 )
		{
			if( t == 0 ) return b;
			if( t == d ) return b + c;
			t /= d / 2;
			if( t < 1 ) return c / 2 * Pow( 2, 10 * ( t - 1 ) ) + b;
			t -= 1;
			return c / 2 * ( -Pow( 2, -10 * t ) + 2 ) + b;
		}

		/// <summary>
		/// The cosine falls from 1 to 0 over a quarter turn, so the result rises from b to b + c.
		/// </summary>
		public static float SineEaseIn( float t, float b, float c, float d, float opt1, float opt2 ) { return -c * (float)Math.Cos( t / d * ( PI / 2 ) ) + c + b; }
		public static float SineEaseOut( float t, float b, float c, float d, float opt1, float opt2 ) { return c * (float)Math.Sin( t / d * ( PI / 2 ) ) + b; }
		public static float SineEaseInOut( float t, float b, float c, float d, float opt1, float opt2 ) { return -c / 2 * ( (float)Math.Cos( PI * t / d ) - 1 ) + b; }

		public static float CircEaseIn( float t, float b, float c, float d, float opt1, float opt2 ) { t /= d; return -c * ( Sqrt( 1 - t * t ) - 1 ) + b; }
		public static float CircEaseOut( float t, float b, float c, float d, float opt1, float opt2 ) { t = t / d - 1; return c * Sqrt( 1 - t * t ) + b; }
		public static float CircEaseInOut( float t, float b, float c, float d, float opt1, float opt2 )
		{
			t /= d / 2;
			if( t < 1 ) return -c / 2 * ( Sqrt( 1 - t * t ) - 1 ) + b;
			t -= 2;
			return c / 2 * ( Sqrt( 1 - t * t ) + 1 ) + b;
		}
		#endregion

		#region Back
		public static float BackEaseIn( float t, float b, float c, float d, float opt1, float opt2 )
		{
			float s = opt1 != 0 ? opt1 : DEFAULT_OVERSHOOT;
			t /= d;
			return c * t * t * ( ( s + 1 ) * t - s ) + b;
		}

		public static float BackEaseOut( float t, float b, float c, float d, float opt1, float opt2 )
		{
			float s = opt1 != 0 ? opt1 : DEFAULT_OVERSHOOT;
			t = t / d - 1;
			return c * ( t * t * ( ( s + 1 ) * t + s ) + 1 ) + b;
		}

		public static float BackEaseInOut( float t, float b, float c, float d, float opt1, float opt2 )
		{
			// The overshoot is widened by 1.525 because each half of the InOut curve covers only
			// half of c.
			float s = ( opt1 != 0 ? opt1 : DEFAULT_OVERSHOOT ) * 1.525f;
			t /= d / 2;
			if( t < 1 ) return c / 2 * ( t * t * ( ( s + 1 ) * t - s ) ) + b;
			t -= 2;
			return c / 2 * ( t * t * ( ( s + 1 ) * t + s ) + 2 ) + b;
		}
		#endregion

		#region Bounce
		public static float BounceEaseOut( float t, float b, float c, float d, float opt1, float opt2 )
		{
			t /= d;
			// 7.5625 is 2.75 squared, so each parabola reaches 1 at its segment's edge; for
			// example t = 1 / 2.75 gives exactly 1, the first landing at full height. The later
			// segments dip to 0.75, 0.9375 and 0.984375, so each bounce is smaller.
			if( t < 1 / 2.75f ) return c * ( 7.5625f * t * t ) + b;
			if( t < 2 / 2.75f ) { t -= 1.5f / 2.75f; return c * ( 7.5625f * t * t + .75f ) + b; }
			if( t < 2.5f / 2.75f ) { t -= 2.25f / 2.75f; return c * ( 7.5625f * t * t + .9375f ) + b; }
			t -= 2.625f / 2.75f;
			return c * ( 7.5625f * t * t + .984375f ) + b;
		}

		public static float BounceEaseIn( float t, float b, float c, float d, float opt1, float opt2 )
		{
			// Running BounceEaseOut backwards in time and flipping it: at t = 0 this is c - c + b
			// = b, and at t = d it is c - 0 + b.
			return c - BounceEaseOut( d - t, 0, c, d, opt1, opt2 ) + b;
		}

		public static float BounceEaseInOut( float t, float b, float c, float d, float opt1, float opt2 )
		{
			// Each half plays a full bounce at double speed, scaled to half the change; the second
			// half starts from b + c / 2.
			if( t < d / 2 ) return BounceEaseIn( t * 2, 0, c, d, opt1, opt2 ) * .5f + b;
			return BounceEaseOut( t * 2 - d, 0, c, d, opt1, opt2 ) * .5f + c * .5f + b;
		}
		#endregion

		#region Elastic
		/// <summary>
		/// The amplitude (at least the change) and the phase that starts the wave at the start value.
		/// </summary>
		private static float p_ElasticShape( float c, float p, ref float a )
		{
			// With no amplitude given, or one smaller than the change, the amplitude becomes c and
			// the phase is a quarter period. Otherwise the phase is the arcsine needed for a * sin
			// to equal c at the start.
			if( a == 0 || a < Math.Abs( c ) )
			{
				a = c;
				return p / 4;
			}
			return p / ( 2 * PI ) * (float)Math.Asin( c / a );
		}

		public static float ElasticEaseIn( float t, float b, float c, float d, float opt1, float opt2 )
		{
			// The endpoints are returned directly because the decaying exponential never reaches
			// exactly 0 or 1.
			if( t == 0 ) return b;
			t /= d;
			if( t == 1 ) return b + c;
			// By default the wave's period is 0.3 of the duration.
			float p = opt2 != 0 ? opt2 : d * .3f;
			float a = opt1;
			float s = p_ElasticShape( c, p, ref a );
			// After the shift t runs from -1 to 0, so 2^(10t) grows from about 1/1024 to 1 and the
			// swing builds toward the end.
			t -= 1;
			return -( a * Pow( 2, 10 * t ) * (float)Math.Sin( ( t * d - s ) * ( 2 * PI ) / p ) ) + b;
		}

		public static float ElasticEaseOut( float t, float b, float c, float d, float opt1, float opt2 )
		{
			if( t == 0 ) return b;
			t /= d;
			if( t == 1 ) return b + c;
			float p = opt2 != 0 ? opt2 : d * .3f;
			float a = opt1;
			float s = p_ElasticShape( c, p, ref a );
			return a * Pow( 2, -10 * t ) * (float)Math.Sin( ( t * d - s ) * ( 2 * PI ) / p ) + c + b;
		}

		public static float ElasticEaseInOut( float t, float b, float c, float d, float opt1, float opt2 )
		{
			if( t == 0 ) return b;
			t /= d / 2;
			// In half-duration units the end is t = 2.
			if( t == 2 ) return b + c;
			// The InOut default period is 0.45 of the duration, longer than the 0.3 used by In and
			// Out.
			float p = opt2 != 0 ? opt2 : d * ( .3f * 1.5f );
			float a = opt1;
			float s = p_ElasticShape( c, p, ref a );
			t -= 1;
			// A negative t here means the first half: a growing wave at half height. The other
			// branch is a decaying wave that settles on b + c.
			if( t < 0 ) return -.5f * ( a * Pow( 2, 10 * t ) * (float)Math.Sin( ( t * d - s ) * ( 2 * PI ) / p ) ) + b;
			return a * Pow( 2, -10 * t ) * (float)Math.Sin( ( t * d - s ) * ( 2 * PI ) / p ) * .5f + c + b;
		}
		#endregion
	}
}
