/*
 * Reports a mouse click on this object's collider to the game logic as a missed eel.
 */
using UnityEngine;

using Rentavel;

namespace DorriNix
{
	public class PBMissedClick : Rentavel.GBMonoBehaviour
	{
		void OnMouseDown()
		{
			GBSingletonMonoBehaviour<PBEelGameLogic>.Instance.MissedEel();
		}
	}
}
