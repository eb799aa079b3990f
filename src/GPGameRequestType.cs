/*
 * Request kinds with explicit values 1 and 2; 0 names no member.
 */
using UnityEngine;

public enum GPGameRequestType {
	TYPE_GIFT = 1, TYPE_WISH = 2	
}
