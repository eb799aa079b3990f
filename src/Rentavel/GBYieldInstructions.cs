using UnityEngine;

namespace Rentavel
{
	/// <summary>
	/// What a GB coroutine yields to tell its controller how to go on. The controllers compare
	/// these by reference.
	/// </summary>
	public static class GBYieldInstructions
	{
		public static readonly YieldInstruction ContinueUpdate = new YieldInstruction();
		public static readonly YieldInstruction ContinueFixedUpdate = new YieldInstruction();
		public static readonly YieldInstruction ContinueEndOfFrame = new YieldInstruction();
		/// <summary>
		/// Steps the coroutine again at once, in the same pass.
		/// </summary>
		public static readonly YieldInstruction ContinueImmediately = new YieldInstruction();
		/// <summary>
		/// Ends the coroutine as finished.
		/// </summary>
		public static readonly YieldInstruction Stop = new YieldInstruction();
	}
}
