/*
 * Menu page that shows the status of the selected game: star and pill totals, whether the game is
 * coming soon, locked, in progress or completed, the next challenge's text and progress, filled
 * stars, and a pointer on the next challenge slot. The owning state calls UpdateCounters once on
 * entry and calls UpdateGameInfo whenever the selection changes. UpdateGameInfo reads the saved
 * ActiveGameIndex, so that index must be written first. It returns a tween for the caller to start
 * and stop when the visible pointer must move, and null otherwise.
 */
using UnityEngine;
using System;
using Rentavel;
using TMPro;

#pragma warning disable 0649

namespace DorriNix{
	///////////////////////////////////////////////////////////////////////////////////////////
	[Serializable]
	///////////////////////////////////////////////////////////////////////////////////////////
	public class PBGameSelectPage : PBMainPageBase {

		// ===============================================
		public GameObject Title;
		public GameObject StarCounter;
		public TextMeshPro StarCount;
		public GameObject PillCounter;
		public TextMeshPro PillCount;

		public GameObject GamesPanel;
		public GameObject Pointer;
		public GameObject[] PointerLocs;
		public PBMenuStar[] Stars;
		public GameObject ChallangeInfoGroup; 
		public GameObject CompletedGroup;
		public GameObject InProgressGroup;
		public GameObject LockedGroup;
		public TextMeshPro StarsToUnlock;
		public TextMeshPro ChallengeDescription;
		public TextMeshPro ChallengeProgressText;
		public GameObject HighScoreTitle;
		public TextMeshPro HighScoreCount;

		public PBButton BackBtn;
		public PBButton BeginBtn;
		public GameObject BottomArea;
		public PBButton UnlockBtn;
		public PBButton ShowLeaderboardsBtn;

		public GuiSlideable ScrollLogic;
		public int ActiveGameIndex;

		/// <summary>
		/// Hides every pointer slot marker and the pointer itself. Because the pointer is then
		/// inactive, the next UpdateGameInfo places it directly instead of tweening it from a
		/// position left over from an earlier visit.
		/// </summary>
		public override void Activate() {
			base.Activate();

			for(int i = 0; i < PointerLocs.Length; i++) {
				PointerLocs[i].SetActive(false);
			}

			Pointer.SetActive(false);
		}

		// ===============================================
		public void UpdateCounters()
		{
			// Earned over total, with both counts called with true. The awards page uses the false
			// form of the same counts.
			StarCount.text = string.Empty + PBAchievements.Instance.EarnedCount(true) + "/" + PBAchievements.Instance.AchievementCount(true);
			PillCount.text = string.Empty + PBSaveData.Instance.Globals.GetMiraclePillCount();
		}

		// ===============================================
		public GBTween UpdateGameInfo()
		{
			// The saved index is used without a bounds check, so it must be a valid index into
			// Games.
			int gameIndex = PBSaveData.Instance.Globals.ActiveGameIndex.Value;
			PBSaveData.PBGameData gameData = PBSaveData.Instance.Games[gameIndex];

			// This stays null unless the pointer is already showing and its destination differs
			// from where it is now.
			GBTween pointerMover = null;

			// check if this is a coming soon 
			if (gameData.IsComingSoon) {
				// hide functional game UI
				BottomArea.SetActive(false);
				ChallangeInfoGroup.SetActive(false);
			} else {
				// show functional game UI
				BottomArea.SetActive(true);
				ChallangeInfoGroup.SetActive(true);

				// Completion and lock state are independent. The challenge text, stars and pointer
				// below are set for locked games as well, and only the visible groups and buttons
				// differ.
				bool hasCompleted = gameData.CompletedAllChallenges();
				bool isLocked = !PBSaveData.Instance.IsGameUnlocked(gameIndex);


				if(!isLocked) {
					// unlocked
					CompletedGroup.SetActive(hasCompleted);
					InProgressGroup.SetActive(!hasCompleted);
					LockedGroup.SetActive(false);

					UnlockBtn.gameObject.SetActive(false);
					BeginBtn.gameObject.SetActive(true);
					HighScoreTitle.SetActive(true);
					HighScoreCount.gameObject.SetActive(true);
					HighScoreCount.text = gameData.HighScore.ToString();
					ShowLeaderboardsBtn.gameObject.SetActive(true);
				} else {
					// locked
					CompletedGroup.SetActive(false);
					InProgressGroup.SetActive(false);
					LockedGroup.SetActive(true);

					UnlockBtn.gameObject.SetActive(true);
					BeginBtn.gameObject.SetActive(false);
					// STARS_TO_UNLOCK_GAME is indexed by the same game index as Games.
					StarsToUnlock.text = string.Empty + PBSaveData.STARS_TO_UNLOCK_GAME[gameIndex];

					HighScoreTitle.SetActive(false);
					HighScoreCount.gameObject.SetActive(false);
					ShowLeaderboardsBtn.gameObject.SetActive(false);
				}

				if(!hasCompleted) {
					// challenge
					var achievement = PBAchievements.Instance.GetGame(gameData.Ordinal).GetAchievement(gameData.StarCount() +1);
					ChallengeDescription.text = achievement.Description;
					ChallengeProgressText.text = string.Empty + achievement.Progress() + "/" + achievement.Goal();
				}

				// stars
				for(int i = 0; i < Stars.Length; i++) {
					Stars[i].gameObject.SetActive(true);
					// Star i is filled when i < StarCount(). With 2 stars, stars 0 and 1 are
					// filled and the rest show empty.
					Stars[i].SetFilled(i < gameData.StarCount());
				}

				// ordinal pointer
				if(!hasCompleted) {
					var showing = Pointer.activeSelf;
					// PointerLocs is indexed by the star count, so it needs a slot for every count
					// an incomplete game can have. With 2 stars the pointer targets slot 2.
					var dest = PointerLocs[gameData.StarCount()].transform.localPosition;

					if(showing) {
						// The tween is built only when the destination actually changes. If it
						// already matches, no tween is made and null is returned.
						if(dest != Pointer.transform.localPosition) {
							var tween = new GBTween(Pointer);
							tween.Settings.direction = GBTweenDirection.To;
							tween.Settings.units = GBTweenUnits.Speed;
							tween.Settings.duration = 150f;
							tween.Settings.easeType = GBEaseType.BackEaseOut;
							tween.Settings.optParam1 = 1.7f;
							tween.Settings.targetValue = dest;

							pointerMover = tween;
						}
					} else {
						// On first show the pointer snaps straight to its slot with no animation.
						Pointer.SetActive(true);
						Pointer.transform.localPosition = dest;
					}
				} else {
					Pointer.SetActive(false);
				}
			}

			return pointerMover;
		}
	}
}
