namespace Rentavel 
{
	/// <summary>
	/// CheckoutFromPool and ReturnToPool come in pairs; IsPooled tells which side the item is on.
	/// </summary>
	public interface IGBPooledItem
	{
		// Called when pulled out of the pool
		void CheckoutFromPool();

		// Called when returned to the pool
		void ReturnToPool();

		// Returns whether or not this object is currently being pooled
		bool IsPooled();
	}
}
