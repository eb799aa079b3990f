/*
 * Drives active play. DoEnable resets the counters, subscribes to score changes and starts
 * SpawnLogic as its own coroutine, which adds a new round of waves at a fixed interval. DoAction
 * watches for game over in parallel. When it sees it, it waits out the hit animation and freezes
 * scrolling, input, Westly, Fezzik and spawning. It may then show a miracle dialog in a nested
 * machine. Afterwards it either resumes everything, if GameOver has cleared, or logs the round
 * reached and stops. Regular waves cycle through Ledges, Seagulls and Rocks, and Fezzik chases can
 * take a round's place while chase clips remain.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

using Rentavel;

namespace DorriNix
{

	public class PBCliffState_Play : PBCliffState
	{
		public const string NAME = "Play";

		enum PBCliffWaveType
		{
			Ledges,
			Seagulls,
			Rocks,
		}

		/// <summary>
		/// Runs SpawnLogic; it is paused and resumed together with Round around the game-over
		/// handling.
		/// </summary>
		private GBCoroutine RoundRunner;

		private GBRound Round;

		private int ledgeWaveCount;
		private int rockWaveCount;
		private int seagullWaveCount;
		/// <summary>
		/// Number of chases started so far; it also indexes ChaseClips, so no more chases start
		/// once it reaches their count.
		/// </summary>
		private int chaseCount;

		/// <summary>
		/// Advanced only when a round is not a chase, so a chase postpones the regular cycle rather
		/// than using up a slot in it.
		/// </summary>
		private PBCliffWaveType nextWaveType;

		private PBCliffLedgeGenerator Ledges;
		private PBCliffSeagullGenerator Seagulls;
		private PBCliffRockGenerator Rocks;

		/// <summary>
		/// Rounds added since the state was enabled; this is sent to analytics as RoundReached when
		/// the game ends.
		/// </summary>
		private int roundCount;

		public PBCliffState_Play(PBCliffGameController controller) : base(controller)
		{
			Seagulls = new PBCliffSeagullGenerator(controller);
			Ledges = new PBCliffLedgeGenerator(Controller);
			Rocks =  new PBCliffRockGenerator(Controller);
		}

		public override GBStartNextState DoEnable()
		{
			GBSingletonMonoBehaviour<PBMetaGameLogic>.Instance.AutoPauseEnabled = true;

			Round = new GBRound(Controller);
			ledgeWaveCount = 0;
			rockWaveCount = 0;
			seagullWaveCount = 0;
			chaseCount = 0;

			nextWaveType = PBCliffWaveType.Ledges;

			roundCount = 0;

			// Removing before adding keeps a single subscription if the state is enabled again,
			// because delegates for the same instance method compare equal.
			GBSingletonMonoBehaviour<PBMetaGameLogic>.Instance.ScoreChanged -= new EventHandler(ScoreUpdated);
			GBSingletonMonoBehaviour<PBMetaGameLogic>.Instance.ScoreChanged += new EventHandler(ScoreUpdated);
			Controller.Scroller.On = true;
			Controller.Input.Engaged = true;

			Controller.Westly.gameObject.ForceSetActive(true, GBActiveScopeFlags.Nested);
			Controller.Westly.Climb();

			RoundRunner = new GBCoroutine(SpawnLogic);
			StartCoroutine(RoundRunner, GBCoroutineStartCycle.Update);

			return null;
		}

		public override void DoDisable()
		{
			GBSingletonMonoBehaviour<PBMetaGameLogic>.Instance.AutoPauseEnabled = false;

			GBSingletonMonoBehaviour<PBMetaGameLogic>.Instance.ScoreChanged -= new EventHandler(ScoreUpdated);
			
			Round.Stop();
			RoundRunner.Stop();
			Machine.Stop();
		}

		public override IEnumerator DoAction()
		{
			while(true)
			{
				if(GBSingletonMonoBehaviour<PBMetaGameLogic>.Instance.GameOver)
				{
					// Freezing waits until Westly's hit animation has finished.
					while(Controller.Westly.AnimatingHit)
					{
						yield return GBYieldInstructions.ContinueUpdate;
					}

					Controller.Scroller.On = false;
					Controller.Input.Engaged = false;

					Controller.Westly.Pause();
					Controller.Fezzik.GamePaused();

					RoundRunner.Pause();
					Round.Pause();

					yield return new GBWaitForSeconds(1f);

					// The dialog runs in its own machine with auto-pause off, and DoAction only
					// continues once that machine has finished.
					if(PBSaveData.Instance.Globals.ShowMiraclePillDialog())
					{
						GBSingletonMonoBehaviour<PBMetaGameLogic>.Instance.AutoPauseEnabled = false;

						GBStateMachine MiracleMachine = new GBStateMachine(this.Machine);
						MiracleMachine.AddState(new PBGameState_MiracleDialog(Controller));
						MiracleMachine.Start("Miracle Dialog");

						yield return MiracleMachine;
					}

					// GameOver is read again after the dialog; if it is now false, everything
					// frozen above is resumed.
					if(!GBSingletonMonoBehaviour<PBMetaGameLogic>.Instance.GameOver)
					{
						//	Player has more Hearts, continue

						GBSingletonMonoBehaviour<PBMetaGameLogic>.Instance.AutoPauseEnabled = true;

						Controller.Scroller.On = true;
						Controller.Input.Engaged = true;

						Controller.Westly.Resume();
						Controller.Fezzik.GameResumed();

						RoundRunner.Resume();
						Round.Resume();

						yield return GBYieldInstructions.ContinueImmediately;
					}
					else
					{
                        //  GameAnalytics
                        GBAnalytics.Instance.TrackDesignEventWithArea(PBSaveData.Instance.Globals.GetGameAnalyticsName(),
                                                                      PBSaveData.Instance.Globals.GetGameAnalyticsName(),
                                                                      "RoundReached",
                                                                       value: roundCount);
						//	Player now has no more Hearts, player is dead
						
						DoDisable();
						// DoDisable is called directly before stopping, so the score handler,
						// Round, RoundRunner and Machine are all stopped here.
						yield return GBYieldInstructions.Stop;
					}
				}
				else
				{
					yield return GBYieldInstructions.ContinueUpdate;
				}
			}
		}

		public IEnumerator SpawnLogic()
		{
			// Round.Start is called only once, after the first round's waves have been added.
			bool first = true;

			while(true)
			{
				AddNextRound();

				if(first)
				{
					first = false;
					Round.Start();
				}

				// Example: a wave time of 10 and an end delay of 2 give (10 + 2) / 2 = 6 seconds
				// between rounds, which is less than one wave time.
				float halfDelay = (GBSingletonMonoBehaviour<PBCliffGameLogic>.Instance.WaveTime + GBSingletonMonoBehaviour<PBCliffGameLogic>.Instance.WaveEndDelay ) / 2f;

				yield return new GBWaitForSeconds(halfDelay);

				// Drops waves from Round that have finished since the previous round was added.
				Round.RemoveFinishedWaves();
			}
		}

		public void ScoreUpdated(System.Object sender, EventArgs args)
		{
			GBSingletonMonoBehaviour<PBCliffGameLogic>.Instance.UpdateCliffScoreAchievement();
		}

		void AddNextRound()
		{
			GBSingletonMonoBehaviour<PBCliffGameLogic>.Instance.SpawningWave();

			// At most one chase is started per entry in ChaseClips.
			bool canChase = chaseCount < Controller.ChaseClips.Length;
			
			roundCount++;

			if(canChase && GBSingletonMonoBehaviour<PBCliffGameLogic>.Instance.IsTimeForChase())
			{
				// The first argument is WaveTime / 1.5 (e.g. 10 gives about 6.67), and the second
				// is the chase number counted from 1.
				PBCliffFezzikChase chase = new PBCliffFezzikChase(GBSingletonMonoBehaviour<PBCliffGameLogic>.Instance.WaveTime / 1.5f, chaseCount + 1, Controller);

				Round.AddWave(chase);
				Controller.SetWaveText(chase.DisplayName);
				chase.Start();

				GBSingletonMonoBehaviour<PBCliffGameLogic>.Instance.ChasedFezzik();
				// The post-increment both picks this chase's clip and counts the chase.
				AudioSource.PlayClipAtPoint(Controller.ChaseClips[chaseCount++], Controller.transform.position);
			}
			else
			{
				if(nextWaveType == PBCliffWaveType.Ledges)
				{
					ledgeWaveCount++;
					StartWave(Ledges.NextWave());
				}
				else if(nextWaveType == PBCliffWaveType.Seagulls)
				{
					seagullWaveCount++;
					StartWave(Seagulls.NextWave());

					// From the second seagull wave on, a half-length wave of nuisance rocks is
					// added, and it does not change the wave text.
					if(seagullWaveCount > 1)
					{
						StartWave(Rocks.CreateNuisanceRocks(GBSingletonMonoBehaviour<PBCliffGameLogic>.Instance.WaveTime / 2f), true);
					}
				}
				else if(nextWaveType == PBCliffWaveType.Rocks)
				{
					rockWaveCount++;
					PBCliffRockGenerator.PBCliffRockWave rockWave = Rocks.NextWave();
					StartWave(rockWave);

					// From the second rock wave on, single ledges are added at half the wave time,
					// unless the rock wave is extra difficult.
					if(rockWaveCount > 1 && rockWave.IsExtraDifficult == false)
					{
						StartWave(Ledges.CreateSingles(GBSingletonMonoBehaviour<PBCliffGameLogic>.Instance.WaveTime / 2f), true);
					}
				}

				// Wraps after the last enum member, giving the order Ledges, Seagulls, Rocks,
				// Ledges and so on.
				nextWaveType += 1;

				if((int)nextWaveType >= Enum.GetNames(typeof(PBCliffWaveType)).Length)
				{
					nextWaveType = PBCliffWaveType.Ledges;
				}
			}
		}

		void StartWave(PBCliffWave w, bool ignoreDisplayName = false)
		{
			Round.AddWave(w);
			
			// Extra waves pass ignoreDisplayName, so the text set by the round's main wave stays
			// in place.
			if(w.ShowDisplayName == true && ignoreDisplayName == false)
			{
				Controller.SetWaveText(w.DisplayName);
			}
			
			w.Start();
		}

		public override string Name()
		{
			return NAME;
		}
	}

}
