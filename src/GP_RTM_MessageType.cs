/*
 * Same two members and values as GP_RTM_PackageType, but a separate type, so converting needs a
 * cast.
 */
using UnityEngine;

public enum GP_RTM_MessageType {
	Reliable,
	Unreliable
}
