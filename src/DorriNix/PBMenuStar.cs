using UnityEngine;
using Rentavel;
using TMPro;

#pragma warning disable 0649
///////////////////////////////////////////////////////////////////////////////////////////
#if UNITY_EDITOR
using UnityEditor;
#endif

namespace DorriNix{
	///////////////////////////////////////////////////////////////////////////////////////////
	public class PBMenuStar : GBMonoBehaviour
	{
		public GameObject empty;
		public GameObject filled;

		public void SetFilled(bool on)
		{
			empty.SetActive(!on);
			filled.SetActive(on);
		}


		[System.Diagnostics.Conditional("UNITY_EDITOR")]
		void Reset()
		{
			// if component was just added or refreshed in inspector
			if(!EnforceOnePerGameObject()) {
				return;		// if this component is not unique, effect below not needed
			}
		}
	}
}
