using System.Threading;

namespace Rentavel
{
	/// <summary>
	/// Hands out a unique ID to each coroutine controller.
	/// </summary>
	public static class GBCoroutineControllerCounter
	{
		private static int lastID;

		public static int NextID()
		{
			return Interlocked.Increment( ref lastID );
		}
	}
}
