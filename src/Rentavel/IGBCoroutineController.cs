#region Namespaces
using UnityEngine;
#endregion



namespace Rentavel
{
	#region IGBCoroutineController
	/// <summary>
	/// IGB coroutine controller.
	/// </summary>
	public interface IGBCoroutineController
	{
		#region StartCoroutine
		/// <summary>
		/// Starts the coroutine.
		/// </summary>
		/// <returns>
		/// The coroutine.
		/// </returns>
		/// <param name='coroutine'>
		/// Coroutine.
		/// </param>
		GBCoroutine StartCoroutine(GBCoroutine coroutine, GBCoroutineStartCycle startCycle = GBCoroutineStartCycle.Update);
		#endregion
		
		
		#region Public Methods
		void StopAllGBCoroutines();
		void PauseAllGBCoroutines();
		void ResumeAllGBCoroutines();
		void SetCoroutineControllerLink(GameObject obj);
		/// <summary>
		/// The processor returns bool and has an out result, so each processor must assign result
		/// on every path, even when it returns false.
		/// </summary>
		void AddYieldInstructionProcessor(GBCustomYieldInstructionProcessor processor);
		void RemoveYieldInstructionProcessor(GBCustomYieldInstructionProcessor processor);
		int ControllerID();
		string ControllerTag();
		#endregion
	}
	#endregion
}
