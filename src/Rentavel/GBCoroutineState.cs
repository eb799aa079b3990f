namespace Rentavel
{
	/// <summary>
	/// A description of the state that a GBCoroutine can be in.  
	/// <seealso cref="Rentavel.GBCoroutine"/>
	/// </summary>
	public enum GBCoroutineState
	{
		/// <summary>
		/// Pending is 0, so an unset state reads as Pending.
		/// </summary>
		Pending,
		Running,
		Paused,
		Finished,
		Aborted
	}
}
