/*
 * Plays the Steel game with simulated swipes and checks scoring, the battle meter, chest payouts
 * and round generation. The first two tests play from StartPlaying. Each frame they pick a live
 * target with Flying and swipe it, or advance Host by one Step when there is none. The last two
 * build the scene directly and call the meter, a gold sword and PBSteelEnemyGenerator without any
 * play.
 */
using System.Linq;
using DorriNix;
using Rentavel;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class SteelGameTests : SteelGameTest
	{
		private static T Flying<T>() where T : PBSteelEnemyBase
		{
			// Returns the first T whose collider is enabled and which is still above y -180, or
			// null if none.
			return Object.FindObjectsOfType<T>().FirstOrDefault(e => e.collider2D.enabled && e.transform.position.y > -180f);
		}

		[Fact]
		public void SwipingSwordsScoresStepsTheMeterAndShowsTheAward()
		{
			// Preloading 249 lets the slashes in this run cross the award's goal, so its banner
			// appears.
			PBAchievements.Instance.Game3_Achievements.Achievement01.Update(249);
			StartPlaying();
			float figureStart = Game.BattleMeter.FrontAnim.transform.position.x;

			// Play ends once the score reaches 3. Each pass swipes a flying sword or advances one
			// frame, and a 20-second cap fails the test.
			for (float t = 0f; PBMetaGameLogic.Instance.Score < 3; t += Step)
			{
				Assert.True(t < 20f, "Timed out slashing swords");
				Assert.False(PBMetaGameLogic.Instance.GameOver);
				PBSteelSword sword = Flying<PBSteelSword>();
				if (sword != null) Swipe(sword.gameObject); else Host.Frame(Step);
			}

			// The first round throws plain swords only.
			Assert.Empty(Object.FindObjectsOfType<PBSteelMask>());
			Assert.Empty(Object.FindObjectsOfType<PBSteelInigosSword>());
			Assert.True(PBAchievements.Instance.Game3_Achievements.Achievement01.IsUnlocked());
			Run(1f);
			Assert.Equal("Slash 250 swords", Gui.AchievementBanner.Description.text);
			// The meter's figure moves left as slashes step the meter.
			Assert.True(Game.BattleMeter.FrontAnim.transform.position.x < figureStart);
			NoErrors();
		}

		[Fact]
		public void SlashingFillsTheMeterWhichPaysAChestOpenedByFifteenSwipesThenAHeart()
		{
			StartPlaying();
			// Two spare hearts for swords left to fall beside a mask; the meter's heart is counted as it comes.
			PBMetaGameLogic meta = PBMetaGameLogic.Instance;
			meta.AwardHearts(null, 2);
			int hearts = meta.Hearts, paid = 0;
			// Each rise in Hearts seen through HeartsChanged counts as a payout. The hearts
			// baseline is updated on every change, so a loss followed by a gain is still counted.
			meta.HeartsChanged += (o, e) => { if (meta.Hearts > hearts) paid++; hearts = meta.Hearts; };
			PBSteelChest chest = null;
			for (float t = 0f; paid == 0 || chest == null; t += Step)
			{
				Assert.True(t < 300f, "Timed out filling the meter");
				Assert.False(meta.GameOver);
				// The chest is taken only once, and every one of its 15 swipes needs its collider
				// still enabled.
				if (chest == null && (chest = Flying<PBSteelChest>()) != null)
				{
					for (int i = 0; i < 15; i++)
					{
						Assert.True(chest.collider2D.enabled);
						Swipe(chest.gameObject);
					}
					RunUntil(() => meta.CoinPoints > 0, 2f, "the coins");
					// The chest pays 10, 15 or 25 coins and shows the amount as "+N" on its award
					// text.
					Assert.Contains(meta.CoinPoints, new[] { 10, 15, 25 });
					Assert.Equal("+" + meta.CoinPoints, chest.AwardText.text);
				}
				// A sword is picked only if it is more than 70 away horizontally or 90 away
				// vertically from every mask, so swiping it does not also touch a mask.
				PBSteelSword sword = Object.FindObjectsOfType<PBSteelSword>().FirstOrDefault(s => s.collider2D.enabled && s.transform.position.y > -180f && Object.FindObjectsOfType<PBSteelMask>().All(m => Mathf.Abs(m.transform.position.x - s.transform.position.x) > 70f || Mathf.Abs(m.transform.position.y - s.transform.position.y) > 90f));
				if (sword != null) Swipe(sword.gameObject); else Host.Frame(Step);
			}

			// So many hits reuse the few sparks, and the game still throws swords to slash.
			int score = meta.Score;
			// After so many hits the game must still throw a sword, and slashing it raises the
			// score.
			RunUntil(() => Flying<PBSteelSword>() != null, 10f, "another sword");
			Swipe(Flying<PBSteelSword>().gameObject);
			Assert.True(meta.Score > score);
			NoErrors();
		}

		[Fact]
		public void AGoldSwordStepsTheMeterOnceAHit()
		{
			PBSteelGameController game = null;
			Host.Build(() => game = SteelScene.Build());
			game.BattleMeter.ResetMeter();
			PBSteelInigosSword gold = (PBSteelInigosSword)game.InigosSwordPool.CheckoutPooledItem();
			Transform figure = game.BattleMeter.FrontAnim.transform;
			float start = figure.position.x;
			// One hit returns true and moves the figure by 250 / 125 = 2 units to the left,
			// checked to three decimals.
			Assert.True(gold.UserSwiped(Vector2.zero, 1, game));
			// The front track is 250 units in 125 steps.
			Assert.Equal(-2f, figure.position.x - start, 3);
		}

		[Fact]
		public void RoundsGrowHarderAndTheChestRoundLaunchesQueuedChests()
		{
			PBSteelGameController game = null;
			Host.Build(() => game = SteelScene.Build());
			// The generator is driven directly, without play, so each NextRound call yields the
			// next round in order.
			PBSteelEnemyGenerator generator = new PBSteelEnemyGenerator(game);

			int[] swords = new int[6];
			for (int r = 0; r < swords.Length; r++)
			{
				GBRound round = generator.NextRound();
				Assert.Equal("Round " + (r + 1), round.Title);
				// Rounds 1 to 3 have one wave, and later rounds have two.
				Assert.Equal(r < 3 ? 1 : 2, round.WaveCount);
				swords[r] = ((PBSteelSwordWave)round.GetWave(0)).SpawnCount;
			}
			// The first wave's sword count starts at 5 and grows by 2 each round, so round 6 has
			// 15.
			Assert.Equal(new[] { 5, 7, 9, 11, 13, 15 }, swords);

			GBRound chests = generator.CreateChestRound();
			// The chest round must consist of exactly one wave, and that wave must be a
			// PBSteelChestWave.
			Assert.IsType<PBSteelChestWave>(Assert.Single(Enumerable.Range(0, chests.WaveCount).Select(chests.GetWave)));
		}
	}
}
