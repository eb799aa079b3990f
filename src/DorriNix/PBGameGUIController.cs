/*
 * Holds the scene's GUI pieces and drives how they show and hide. The HUD slides its pause, heart
 * and score groups on and off and mirrors score and hearts from the meta game. The game over
 * dialog shows the score, award progress and a leaderboard filled by the leaderboard controller.
 * Several pieces keep only the child for PBSaveData's active game index and destroy the rest.
 * Subscriptions to singleton events (score, hearts, leaderboard loads, achievements) are each
 * paired with a removal when the owner is hidden, disabled or destroyed.
 */
namespace DorriNix
{
	using System;
	using UnityEngine;
	using Rentavel;
	using TMPro;

	[Serializable]
	public class PBGameGUIController : GBMonoBehaviour
	{
		public GameObject Root;
		public GameObject BlackScreen;
		public PBSlideshow Slideshow;
		public PBPauseDialog PauseDialog;
		public PBMiracleDialog MiracleDialog;
		public PBInstructionsDialog Instructions;
		public PBGameOverDialog GameOver;
		public PBHud Hud;
		public PBAchievementBanner AchievementBanner;

		public GameObject LayoutCamera; // needed in Awake() to refresh layouts before instantiation, therefore must exist in scene and be serialized in

		/// <summary>
		/// Returns every dialog and the HUD to a hidden start state and reapplies the saved audio
		/// volume.
		/// </summary>
		public void ResetGUI()
		{
			this.BlackScreen.SetActive( false );
			this.Slideshow.fader.SetActive( false, GBActiveScopeFlags.Nested );
			this.PauseDialog.gameObject.SetActive( false );
			this.MiracleDialog.gameObject.SetActive( false );
			this.Instructions.SetInactive();
			this.GameOver.SetInactive();
			// The banner's Progeny scope is forced inactive and then the banner object itself is
			// activated, so it can take unlock callbacks without showing anything yet.
			this.AchievementBanner.gameObject.ForceSetActive( false, GBActiveScopeFlags.Progeny );
			this.AchievementBanner.gameObject.SetActive( true );
			// Paired with the unsubscribe in OnDestroy.
			PBAchievements.Instance.SubscribeAchievementsListener(this.AchievementBanner.AwardUnlockedCallback);
			this.Hud.ResetHud();
			PBSaveData.Instance.SetAudioVolume();
		}

		private void OnDestroy()
		{
			PBAchievements.Instance.UnsubscribeAchievementsListener(this.AchievementBanner.AwardUnlockedCallback);
		}

		private void Awake()
		{
			// Per the field's own note, the layout camera is only needed before instantiation, so
			// it is removed as soon as this Awake runs.
			Destroy( this.LayoutCamera );

			// begin load of heavy gui objects
			this.Instructions.Preload();
		}

		[System.Diagnostics.Conditional( "UNITY_EDITOR" )]
		private void Reset()
		{
			if( this.EnforceOnePerGameScene() )
			{
				return;
			}
		}
	}

	[Serializable]
	public class PBHud
	{
		public const int MAX_HEARTS = 5;
		public GameObject root;
		public GameObject scoreRoot;
		public GameObject heartRoot;
		public GBButton pauseButton;
		public EffectManager scoreText;
		public GameObject[] hearts;

		/// <summary>
		/// The tween group currently moving the HUD. Each show or hide stops it first, so two
		/// slides never drive the same transforms at once.
		/// </summary>
		private GBCoroutineGroup tweenGroup;
		private Vector3 pauseButtonStartLoc;
		private Vector3 heartStartLoc;
		private Vector3 scoreStartLoc;
		/// <summary>
		/// True until the first ShowHud records the groups' resting positions.
		/// </summary>
		private bool first = true;

		/// <summary>
		/// Scoring in game is triggered by a shortedning timer value that counts down
		/// on a regular interval to 0 and then resets.  This can trigger the same score
		/// number being displayed muliple times simply due the fact that a tenth of a second
		/// may have elapsed since the last interval.  For scoring events where the cumulative
		/// score has not increased this can cause a lot of flasehing or jittering.
		/// This field tracks whether or not the score displayed need to be updated.
		/// </summary>
		private int previousScore = -1;

		public void ResetHud()
		{
			this.root.SetActive( false );
		}

		/// <summary>
		/// Copies the meta game's heart count onto the heart slots. A count above hearts.Length
		/// shows every slot, and zero or less shows none.
		/// </summary>
		public void UpdateHearts(object sender, EventArgs args)
		{
			int numHearts = PBMetaGameLogic.Instance.Hearts;

			for( int i = 0; i < hearts.Length; i++ )
			{
				// One slot a heart: with 3 hearts, slots 0 to 2 are active.
				this.hearts[i].SetActive( i < numHearts );
			}
		}

		public void UpdateScore(object sender, EventArgs args)
		{
			// animate score changes so they're more noticeable
			if( this.previousScore != PBMetaGameLogic.Instance.Score )
			{
				this.previousScore = PBMetaGameLogic.Instance.Score;
				this.scoreText.ResetAnimation();
				// The text is set after the animation is reset, so the new number plays from time
				// 0. If the score stays at 120 over several events, only the first one animates.
				this.scoreText.SetText( "" + PBMetaGameLogic.Instance.Score, false );
				this.scoreText.PlayAnimation( 0.0f );
			}
		}

		public GBCoroutine ShowHud( IGBCoroutineController controller )
		{
			// A value of -1 differs from any non-negative score, so the next UpdateScore always
			// redraws, even when a replay starts at the same score as the last one shown.
			previousScore = -1;
			// Remove then add keeps one handler across repeated shows. The direct call draws the
			// current value without waiting for a change event.
			PBMetaGameLogic.Instance.ScoreChanged -= this.UpdateScore;
			PBMetaGameLogic.Instance.ScoreChanged += this.UpdateScore;
			this.UpdateScore( PBMetaGameLogic.Instance, null );

			PBMetaGameLogic.Instance.HeartsChanged -= this.UpdateHearts;
			PBMetaGameLogic.Instance.HeartsChanged += this.UpdateHearts;
			this.UpdateHearts( PBMetaGameLogic.Instance, null );

			this.root.SetActive( true, GBActiveScopeFlags.All );
			GBLayoutUtils.RunLayouts( this.root, true );

			// Resting positions are taken only once, after the first layout pass. Later shows snap
			// back to them because a hide tween leaves the groups pushed off.
			if( this.first )
			{
				this.first = false;
				this.pauseButtonStartLoc = pauseButton.transform.position;
				this.heartStartLoc = this.heartRoot.transform.position;
				this.scoreStartLoc = this.scoreRoot.transform.position;
			}

			this.pauseButton.transform.position = this.pauseButtonStartLoc;
			this.heartRoot.transform.position = this.heartStartLoc;
			this.scoreRoot.transform.position = this.scoreStartLoc;
			// Hearts are reapplied after root is activated with GBActiveScopeFlags.All, which can
			// change the children's active state set by the earlier call.
			this.UpdateHearts( PBMetaGameLogic.Instance, null );

			if( tweenGroup != null )
			{
				tweenGroup.Stop();
			}

			// A relative From tween: each group starts at its offset and eases back to rest over
			// 0.5 s. For example, the pause button starts 100 units left of its spot.
			GBTweenData tweenData = new GBTweenData()
			{
				direction = GBTweenDirection.From,
				type = GBTweenType.Position,
				easeType = GBEaseType.BackEaseOut,
				duration = 0.5f,
				optParam1 = 1.7f,
				relative = true
			};

			GBTween pauseHudAnim = new GBTween( pauseButton.gameObject, tweenData, new Vector3(-100,0,0) );
			GBTween heartsHudAnim = new GBTween( heartRoot, tweenData, new Vector3( 0, 40, 0 ) );
			GBTween scoreHudAnim = new GBTween( scoreRoot, tweenData, new Vector3( 100, 0, 0 ) );

			tweenGroup = new GBCoroutineGroup();
			tweenGroup.Add( pauseHudAnim );
			tweenGroup.Add( heartsHudAnim );
			tweenGroup.Add( scoreHudAnim );

			// All three tweens run together on the Update cycle, and the caller can yield the
			// returned coroutine to wait for them to finish.
			return controller.StartCoroutine( tweenGroup, GBCoroutineStartCycle.Update );
		}

		public GBCoroutine HideHud( IGBCoroutineController controller )
		{
			// Handlers are removed first, so score and hearts stop changing while the HUD slides
			// away.
			PBMetaGameLogic.Instance.ScoreChanged -= this.UpdateScore;
			PBMetaGameLogic.Instance.HeartsChanged -= this.UpdateHearts;

			if( tweenGroup != null )
			{
				tweenGroup.Stop();
			}

			// Mirrors ShowHud: each group moves to the same offsets over 0.25 s and stays there
			// until the next ShowHud resets the positions.
			GBTweenData tweenData = new GBTweenData()
			{
				direction = GBTweenDirection.To,
				type = GBTweenType.Position,
				easeType = GBEaseType.BackEaseIn,
				duration = 0.25f,
				optParam1 = 1.7f,
				relative = true
			};

			GBTween pauseHudAnim = new GBTween( pauseButton.gameObject, tweenData, new Vector3( -100, 0, 0 ) );
			GBTween heartsHudAnim = new GBTween( heartRoot, tweenData, new Vector3( 0, 40, 0 ) );
			GBTween scoreHudAnim = new GBTween( scoreRoot, tweenData, new Vector3( 100, 0, 0 ) );

			tweenGroup = new GBCoroutineGroup();
			tweenGroup.Add( pauseHudAnim );
			tweenGroup.Add( heartsHudAnim );
			tweenGroup.Add( scoreHudAnim );

			return controller.StartCoroutine( tweenGroup, GBCoroutineStartCycle.Update );
		}
	}

	[Serializable]
	public class PBGameOverDialog : PBLargeDialog
	{
		public GBButton replayButton;
		public GBButton menuButton;
		public GameObject newHighScoreText;
		public EffectManager score;
		public GameObject unlocked;
		public TextMeshPro AwardText;
		public TextMeshPro AwardProgress;
		public GameObject AwardComplete;
		public GameObject AllAwardsComplete;
		public GameObject[] movieImage;
		public PBLeaderboardController Leaderboard;

		public AudioClip EarnStarMusic;

		public AudioClip EarnTropyMusic;

		public AudioClip NewHighScoreMusic;

		private void Awake()
		{
			// Keeps only the movie image at the active game index; with index 2 only movieImage[2]
			// survives. An index past the array destroys them all.
			for( int i = 0; i < this.movieImage.Length; i++ )
			{
				if( i != PBSaveData.Instance.Globals.ActiveGameIndex.Value )
				{
					UnityEngine.Object.Destroy( this.movieImage[i] );
				}
			}

			// The new high score text pulses in scale between 1 and 1.25, each leg taking 0.25 s
			// with a 1.5 s repeat delay. It is started once here and left running.
			GBTweenData data = new GBTweenData();
			data.direction = GBTweenDirection.Between;
			data.type = GBTweenType.Scale;
			data.targetValue = new Vector3( 1, 1, 1 );
			data.targetValueB = new Vector3(1.25f, 1.25f, 1.25f);
			data.duration = 0.25f;
			data.mode = GBTweenMode.PingPong;
			data.repeatDelay = 1.5f;

			GBTween tween = new GBTween(this.newHighScoreText, data);
			this.StartCoroutine(tween, GBCoroutineStartCycle.Update);
		}

		private void OnEnable()
		{
			// OnDisable and OnDestroy both remove this handler, so leaderboard results are handled
			// only while the dialog is enabled.
			GBGameServices.Instance.LoadScoresFinished -= this.p_LoadLeaderboardCallback;
			GBGameServices.Instance.LoadScoresFinished += this.p_LoadLeaderboardCallback;
		}

		private void OnDisable()
		{
			GBGameServices.Instance.LoadScoresFinished -= this.p_LoadLeaderboardCallback;
		}

		private void OnDestroy()
		{
			GBGameServices.Instance.LoadScoresFinished -= this.p_LoadLeaderboardCallback;
		}

		public void LoadLeaderboardData()
		{
			// Asks for the top 1 score and 3 above; the reply arrives through LoadScoresFinished
			// in p_LoadLeaderboardCallback.
			uint topCount = 1u;
			uint aboveCount = 3u;

			string leaderboardID = PBLeaderboards.GetLeaderboardID( PBSaveData.Instance.Globals.ActiveGameIndex.Value );
			GBGameServices.Instance.LoadScores( leaderboardID, topCount, aboveCount, true );
		}

		private void p_LoadLeaderboardCallback( IGBLeaderboardResults data, GBGameServicesError error )
		{
			// On any error a local board is built: the saved high score as "Me" with rank 1, then
			// the AI scores. scores[0] is passed as the player's own entry.
			if( error != null )
			{
				// if we didn't get scores from the server then populate it with local data
				var scores = new System.Collections.Generic.List<IGBLeaderboardScore>();
				scores.Add( new GBDeviceScore( PBSaveData.Instance.GetCurrentGame().HighScore.Value, 1, new GBDevicePlayer( "Me", true ) ) ); // our Score
				scores.AddRange( this.Leaderboard.AiScores.GetLeaderboardScores() ); // our ai's scores

				GBDeviceLeaderboardResults lb = new GBDeviceLeaderboardResults( "Local", scores, scores[0], -1 );
				this.Leaderboard.SetLeaderboardSlots( lb );
			}
			else
			{
				// On success the server results are merged with the AI scores using
				// FAVOR_BASE_SET.
				GBMergedLeaderboardResults lb = new GBMergedLeaderboardResults( data, true, GBMergedLeaderboardResultsType.FAVOR_BASE_SET, this.Leaderboard.AiScores.GetLeaderboardScores() );
				this.Leaderboard.SetLeaderboardSlots( lb );
			}
		}

		/// <summary>
		/// Picks one of three displays: an award just earned, all challenges already complete, or
		/// progress toward the next award. For an earned award it plays trophy music if every
		/// challenge is now complete, otherwise star music. High score music plays only when no
		/// award music did.
		/// </summary>
		public void UpdateAwardText( bool earnedNewHighScore )
		{
			int game = PBSaveData.Instance.Globals.ActiveGameIndex.Value;
			PBSaveData.PBGameData savedGame = PBSaveData.Instance.Games[game];
			GBAchievement awardEnabled = savedGame.GetShowInGameOverAchievement(true);
			bool playedMusic = false;

			if( awardEnabled != null )
			{
				AwardText.text = awardEnabled.Description;
				AwardText.gameObject.SetActive( true );
				AwardProgress.gameObject.SetActive( false );
				AwardComplete.SetActive( true );
				AllAwardsComplete.SetActive( false );
				playedMusic = true;

				if( savedGame.CompletedAllChallenges() )
				{
					AudioSource.PlayClipAtPoint( this.EarnTropyMusic, this.gameObject.transform.position );
				}
				else
				{
					AudioSource.PlayClipAtPoint( this.EarnStarMusic, this.gameObject.transform.position );
				}
			}
			else if( savedGame.CompletedAllChallenges() )
			{
				AwardText.gameObject.SetActive( false );
				AwardProgress.gameObject.SetActive( false );
				AwardComplete.SetActive( false );
				AllAwardsComplete.SetActive( true );
			}
			else
			{
				// The next award is looked up by star count plus one. With 3 stars it shows
				// achievement 4, with progress shown as "Progress/Goal".
				GBAchievement nextAward = PBAchievements.Instance.GetGame(savedGame.Ordinal).GetAchievement( savedGame.StarCount() + 1 );
				AwardText.text = nextAward.Description;
				AwardProgress.text = "" + nextAward.Progress() + "/" + nextAward.Goal();
				AwardText.gameObject.SetActive( true );
				AwardProgress.gameObject.SetActive( true );
				AwardComplete.SetActive( false );
				AllAwardsComplete.SetActive( false );
			}

			if (!playedMusic && earnedNewHighScore)
			{
				AudioSource.PlayClipAtPoint(this.NewHighScoreMusic, this.gameObject.transform.position);
			}
		}
	}

	public class PBInstructionsDialog : PBLargeDialog
	{
		public GameObject[] gameInstructions;

		/// <summary>
		/// Preloads only the active game's instructions; other indices are skipped.
		/// </summary>
		public void Preload()
		{
			for( int i = 0; i < this.gameInstructions.Length; i++ )
			{
				if( i == PBSaveData.Instance.Globals.ActiveGameIndex.Value )
				{
					this.gameInstructions[i].Preload();
				}
			}
		}

		// if we don't destroy this then it will continue update while show dialog is try to manipulate its parent size
		//	if we don't manipulat the dialogs partially laid out (i.e. when the game is loaded using Awake()) position would be 
		//	quite skewed
		private void Awake()
		{
			for( int i = 0; i < this.gameInstructions.Length; i++ )
			{
				if( i != PBSaveData.Instance.Globals.ActiveGameIndex.Value )
				{
					UnityEngine.Object.Destroy( this.gameInstructions[i] );
				}
			}
		}
	}

	public class PBLeaderboardController : MonoBehaviour
	{
		public PBLeaderboardSlot[] Slots;
		public GameObject LoginGroup;
		public PBButton LoginButton;
		public PBAiLeaderboardScore AiScores;
		
		private float MaxFieldWidth;

		public GameObject MaxFieldWidthObject;
		
		public void Awake()
		{
			// Moves the measuring object far off view so it is not seen before Start measures it
			// and hides it.
			this.MaxFieldWidthObject.transform.position = new Vector3( -99999, -99999, 99999 );
		}

		public void Start()
		{
			// we need access to the text fields inside of the object, but the object must be inactive in order to reteive its size
			//  we store this away in case the object ever becomes dynamically active
			MaxFieldWidth = this.MaxFieldWidthObject.GetBounds().size.x;
			this.MaxFieldWidthObject.SetActive( false );
		}
		
		/// <summary>
		/// Fills the slots in order and clears those past the returned scores with null. With 5
		/// slots and 3 scores, slots 3 and 4 are cleared. The login group is shown after every
		/// fill.
		/// </summary>
		public void SetLeaderboardSlots( IGBLeaderboardResults lb )
		{
			var displayResults = lb.GetDisplayScores( 0, true );
			logResults("default",displayResults);
			var results = lb.GetDisplayScores( Slots.Length, true );
			for( int i = 0; i < Slots.Length; i++ )
			{
				if(i < results.Count)
				{
					Slots[i].SetFromData( results[i], this.MaxFieldWidth );
				}
				else
				{
					Slots[i].SetFromData( null, this.MaxFieldWidth );
				}
			}
			
			this.ShowLoginButton();
		}
		
		private void logResults( string desc, System.Collections.Generic.List<IGBLeaderboardScore> displayResults )
		{
			for(int i = 0; i < displayResults.Count; i++ )
			{
			}
		}
		
		/// <summary>
		/// Clears every slot before any scores arrive; the game over state calls this when it
		/// starts.
		/// </summary>
		public void SetDefaultState()
		{
			for( int i = 0; i < this.Slots.Length; i++ )
			{
				this.Slots[i].SetFromData( null, this.MaxFieldWidth );
			}
			
			this.ShowLoginButton();
		}
		
		private void ShowLoginButton()
		{
			this.LoginGroup.SetActive( true );
		}
	}
}
