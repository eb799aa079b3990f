/*
 * Declares three coin kinds with explicit values 0, 1 and 2.
 */
namespace DorriNix
{
	public enum PBCoinType
	{
		Cliffs_Drop_Vertical 	= 0,
		Cliffs_Move_Horizontal 	= 1,
		Cliffs_Drop_Stumble 	= 2
	};
}
