using UnityEngine;

namespace Rentavel
{
	// Yield instruction that asks the state machine to switch to the named state.
	[System.Serializable]
	public class GBStartNextState : YieldInstruction
	{
		[SerializeField]
		private string _stateName;

		[SerializeField]
		private object _luggage;

		/// <summary>
		/// Yielded from a state's coroutine. The machine's yield processor turns it into a queued
		/// state change that carries the luggage.
		/// </summary>
		public GBStartNextState( string stateName, object luggage = null )
		{
			StateName = stateName;
			Luggage = luggage;
		}

		public string StateName
		{
			get
			{
				return _stateName;
			}
			private set
			{
				_stateName = value;
			}
		}

		public object Luggage
		{
			get
			{
				return _luggage;
			}
			private set
			{
				_luggage = value;
			}
		}
	}
}
