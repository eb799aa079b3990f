using UnityEngine;
using System;
using Rentavel;
using TMPro;

#pragma warning disable 0649

namespace DorriNix{
	///////////////////////////////////////////////////////////////////////////////////////////
	[Serializable]
	///////////////////////////////////////////////////////////////////////////////////////////
	public class PBAwardsPage : PBMainPageBase {
		// ===============================================
		public GameObject Title;
		public GameObject AwardsCounterGroup;
		public TextMeshPro AwardsCounterText;
		public GameObject AwardsGroup;

		public PBButton BackBtn;
		public PBButton TwitterBtn;
		public PBButton FacebookBtn;
		public PBButton PostReviewBtn;

		public GuiSlideable ScrollLogic;


		// ===============================================
		public void UpdateCounters()
		{
			// Since with In App Purchase for All Awards, we effectively "cheat" by awarding everything to calculate 
			// counters of Unlocked Achievement v. Total Achievement, we need to undo that cheat only for calcs, not rewards.
			int unlockCount = !PBSaveData.Instance.Globals.DidPurchaseUnlockAllAwards() ?
				PBAchievements.Instance.EarnedCount(false) : PBAchievements.Instance.AchievementCount(false);

			AwardsCounterText.text = string.Empty + unlockCount + "/" + PBAchievements.Instance.AchievementCount(false);
		}

		// ===============================================
		public void UpdateAwards(){
			// Every child of AwardsGroup with a SetAwardVisuals method refreshes itself.
			AwardsGroup.BroadcastMessage("SetAwardVisuals");
		}
	}
}
