/*
 * An immutable product record that returns its four strings exactly as given. The test purchase
 * store builds one for each requested id, for example id 5 named Product 5 at a fixed price.
 */
namespace Rentavel
{
	/// <summary>
	/// A product used by the testing purchase interface.
	/// </summary>
	public class GBTestProduct : IGBProduct
	{
		private string _id;
		private string _displayName;
		private string _displayDescription;
		private string _displayPrice;
		
		public GBTestProduct(string id, string displayName, string displayDescription, string displayPrice)
		{
			_id = id;
			_displayName = displayName;
			_displayDescription = displayDescription;
			_displayPrice = displayPrice;
		}
		
		public string ProductID()
		{
			return _id;
		}
		
		public string DisplayPrice()
		{
			return _displayPrice;
		}
		
		public string DisplayName()
		{
			return _displayName;
		}
		
		public string DisplayDescription()
		{
			return _displayDescription;
		}
	}
}
