namespace Rentavel
{
	/// <summary>
	/// A Rentavel GBCoroutine game cycle specification.
	/// Specifies when a GBCoroutine's step method should run in Unity's game cycle.
	/// <seealso cref="Rentavel.GBCoroutine"/>
	/// </summary>
	public enum GBCoroutineStartCycle
	{
		/// <summary>
		/// Update is 0 and is also the default cycle of StartCoroutine.
		/// </summary>
		Update,
		FixedUpdate,
		EndOfFrame
	}
}
