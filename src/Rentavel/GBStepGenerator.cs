/*
 * Produces a sequence of floats from a start toward an end in equal steps, then clamps, wraps or
 * reverses depending on the step type.
 */
using System;

namespace Rentavel
{
	public class GBStepGenerator
	{
		private float Start;
		private float End;
		private float Step;
		
		private float Value;
		private GBStepType Type;

		public GBStepGenerator( float start, float end, int steps, GBStepType type, bool invertStep = false )
		{
			Start = start;
			End = end;
			// Example: start 0, end 10 and 4 steps give a step of 2.5; invertStep negates it.
			Step = ( End - Start ) / steps ;
			if( invertStep )
			{
				Step = -Step;
			}
			Type = type;
			Reset();
		}
	
		public void Reset()
		{
			Value = Start;
		}
		
		bool Clamp()
		{
			if( Step > 0 )
			{
				if( Value >= End )
				{
					Value = End;
					return true;
				}
			}
			else if( Value <= End )
			{
				Value = End;
				return true;
			}
			return false;
		}

		public float NextValue()
		{
			// Returns the value before stepping. In PING_PONG from 0 to 1 in 2 steps, the calls
			// yield 0, 0.5, 1, 0.5, 0, since reaching the end swaps Start and End and flips Step.
			float ret = Value;
			Value += Step;

			switch( Type )
			{
				case GBStepType.CLAMP:
				{
					Clamp();
				}
				break;

				case GBStepType.WRAP:
				{
					if( Step > 0 )
					{
						if( Value > End )
						{
							Value = Start;
						}
					}
					else if( Value < End )
					{
						Value = Start;
					}
				}
				break;

				case GBStepType.PING_PONG:
				{
					if( Clamp() )
					{
						Step = -Step;
						// Swap Start and Stop
						float temp = Start;
						Start = End;
						End = temp;
					}
				}
				break;
			}
			
			return ret;
		}
	}
}
