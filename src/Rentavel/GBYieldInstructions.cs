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
		/// <summary>
		/// The engine resumes a coroutine that yields this after the next fixed step.
		/// </summary>
		public static readonly YieldInstruction ContinueFixedUpdate = new WaitForFixedUpdate();
		/// <summary>
		/// The engine resumes a coroutine that yields this at the end of the frame.
		/// </summary>
		public static readonly YieldInstruction ContinueEndOfFrame = new WaitForEndOfFrame();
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
