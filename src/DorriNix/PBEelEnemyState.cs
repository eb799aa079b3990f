/*
 * Seven assembly-internal eel enemy states, implicitly numbered from PendingAttack (0) to Dead
 * (6).
 */
namespace DorriNix
{
	enum PBEelEnemyState
	{
		PendingAttack,
		Attack,
		Retreat,
		Recuperating,
		Idle,
		Pending_Death,
		Dead
	}
}
