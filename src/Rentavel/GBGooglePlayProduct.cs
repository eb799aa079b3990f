namespace Rentavel
{
	/// <summary>
	/// A wrapper for a native Google Play product.
	/// </summary>
	public class GBGooglePlayProduct : IGBProduct
	{
		/// <summary>
		/// Every value is read from the native product on each call; nothing is cached.
		/// </summary>
		private GoogleProductTemplate Peer { get; set; }

		public GBGooglePlayProduct(GoogleProductTemplate peer)
		{
			Peer = peer;
		}

		public string ProductID()
		{
			return Peer.SKU;
		}

		public string DisplayPrice()
		{
			return Peer.price;
		}

		public string DisplayName()
		{
			return Peer.title;
		}
		
		public string DisplayDescription()
		{
			return Peer.description;
		}
	}
}
