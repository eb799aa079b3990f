/*
 * Two sort orders: recently updated first is 0, ending soon first is 1.
 */
using UnityEngine;

public enum GP_QuestSortOrder {
	SORT_ORDER_RECENTLY_UPDATED_FIRST, SORT_ORDER_ENDING_SOON_FIRST
}
