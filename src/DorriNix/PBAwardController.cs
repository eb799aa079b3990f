/*
 * Drives one award tile. SetAwardVisuals looks up the achievement for the game and award ordinals,
 * then shows either the locked group with hint text or the unlocked group. It also fills in the
 * quote, sets the sound button's clip and shows the new badge. Both ordinals must be set before it
 * is called.
 */
using UnityEngine;
using TMPro;
using Rentavel;

namespace DorriNix
{
	public class PBAwardController : GBMonoBehaviour
	{
		public static string[] LockedTextFirstLine = new string[] {string.Empty, "Earn Shrieking Eels", "Earn Cliffs of Insanity", "Earn Battle of Steel", "Earn Battle of Strength", "Earn Battle of Wits", "Earn Fire Swamp"};
		public static string[] LockedTextSecondLine = new string[] {string.Empty, "1st", "2nd", "3rd", "4th", "5th"};

		public int gameOrdinal;
		public int awardOrdinal;
		public GameObject lockedGroup;
		public TextMeshPro lockedTextA;
		public TextMeshPro lockedTextB;
		public GameObject unlockedGroup;
		public TextMeshPro quoteText;
		public PBButton soundBtn;
		public GameObject newImage;

		public AudioClip soundClip;

		public PBAwardController() {}

		void Awake()
		{
		}

		public void SetAwardVisuals()
		{
			PBAchievements.PBAchievement achievement = PBAchievements.Instance.GetGame(gameOrdinal).GetAchievement(awardOrdinal);

			// Buying the unlock-all-awards purchase shows every award as unlocked, earned or not.
			bool didUnlock = achievement.IsUnlocked() || PBSaveData.Instance.Globals.DidPurchaseUnlockAllAwards();

			GBGameObjectExtension.SetActive(lockedGroup, !didUnlock, GBActiveScopeFlags.Nested, false);

			if(gameOrdinal == 0)
			{
				lockedTextA.text = achievement.Description;
				if(lockedTextB != null)
				{
					lockedTextB.gameObject.SetActive(false);
				}
			}
			else
			{
				// Example: gameOrdinal 2 with awardOrdinal 3 gives "Earn Cliffs of Insanity" and
				// "3rd"; index 0 of each table is empty.
				lockedTextA.text = LockedTextFirstLine[gameOrdinal];
				lockedTextB.text = LockedTextSecondLine[awardOrdinal];
			}
			
			GBGameObjectExtension.SetActive(unlockedGroup, didUnlock, GBActiveScopeFlags.Nested, false);
			
			quoteText.text = achievement.Quote;

			soundBtn.PressSound.Clip = soundClip;
			soundBtn.PressSound.AllowOverlap = false;
			soundBtn.PressSound.Parent = soundBtn.gameObject;

			// The badge is set from IsNew before ClearIsNew runs, so it reflects the flag as it
			// stood when this call began.
			newImage.SetActive(achievement.IsNew());
			if(achievement.IsNew())
			{
				achievement.ClearIsNew();
			}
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
