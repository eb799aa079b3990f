/*
 * Exposes a product's identifier, price, name and description as strings returned by methods.
 */
namespace Rentavel
{
	public interface IGBProduct
	{
		string ProductID();
		string DisplayPrice();
		string DisplayName();
		string DisplayDescription();
	}
}
