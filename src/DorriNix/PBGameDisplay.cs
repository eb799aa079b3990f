/*
 * Shows one game's slot on the game-select page when DoActivate is broadcast to it. The game's
 * screenshot always shows, plus whichever of the title, new, locked or upsell overlays the save
 * data calls for.
 */
using UnityEngine;
using Rentavel;

namespace DorriNix
{
	public class PBGameDisplay : GBMonoBehaviour
	{
		public int gameIdx;
		public GameObject[] screenShots;
		public GameObject[] titles;
		public GameObject newOverlay;
		public GameObject lockedOverlays;
		public GameObject upsellOverlays;

		public PBGameDisplay() {}

		void DoActivate()
		{
			bool isUnlocked = PBSaveData.Instance.IsGameUnlocked(gameIdx);
			PBSaveData.PBGameData data = PBSaveData.Instance.Games[gameIdx];

			for(int i = 0; i < screenShots.Length; ++i)
			{
				screenShots[i].SetActive((i == gameIdx));
			}
			
			for(int i = 0; i < titles.Length; ++i)
			{
				titles[i].SetActive((i == gameIdx) && isUnlocked && (data.IsComingSoon == false));
			}

			// Example: WitsGame at index 4 is coming soon, so only its screenshot and the upsell
			// overlay show, whatever its lock state.
			newOverlay.SetActive(isUnlocked && (data.IsComingSoon == false) && (PBSaveData.Instance.Games[gameIdx].PlayCount.Value == 0));
			lockedOverlays.SetActive((isUnlocked == false) && (data.IsComingSoon == false));
			upsellOverlays.SetActive(data.IsComingSoon);
		}

		[System.Diagnostics.Conditional("UNITY_EDITOR")]
		void Reset()
		{
			if(!EnforceOnePerGameObject())
			{
				return;
			}
		}
	}
}
