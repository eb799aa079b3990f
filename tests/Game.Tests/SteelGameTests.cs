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
			return Object.FindObjectsOfType<T>().FirstOrDefault(e => e.collider2D.enabled && e.transform.position.y > -180f);
		}

		[Fact]
		public void SwipingSwordsScoresStepsTheMeterAndShowsTheAward()
		{
			PBAchievements.Instance.Game3_Achievements.Achievement01.Update(249);
			StartPlaying();
			float figureStart = Game.BattleMeter.FrontAnim.transform.position.x;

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
			Assert.True(Game.BattleMeter.FrontAnim.transform.position.x < figureStart);
			NoErrors();
		}

		[Fact]
		public void FifteenSwipesOpenAChestForCoins()
		{
			StartPlaying();
			PBSteelGameLogic.Instance.SpawnChestCount = 1;
			RunUntil(() => Flying<PBSteelChest>() != null, 5f, "a chest");
			PBSteelChest chest = Flying<PBSteelChest>();
			for (int i = 0; i < 15; i++)
			{
				Swipe(chest.gameObject);
				if (i < 14) Assert.True(chest.collider2D.enabled);
			}
			RunUntil(() => PBMetaGameLogic.Instance.CoinPoints > 0, 2f, "the coins");
			Assert.Contains(PBMetaGameLogic.Instance.CoinPoints, new[] { 10, 15, 25 });
			Assert.Equal("+" + PBMetaGameLogic.Instance.CoinPoints, chest.AwardText.text);
			NoErrors();
		}

		[Fact]
		public void RoundsGrowHarderAndTheChestRoundLaunchesQueuedChests()
		{
			PBSteelGameController game = null;
			Host.Build(() => game = SteelScene.Build());
			PBSteelEnemyGenerator generator = new PBSteelEnemyGenerator(game);

			int[] swords = new int[6];
			for (int r = 0; r < swords.Length; r++)
			{
				GBRound round = generator.NextRound();
				Assert.Equal("Round " + (r + 1), round.Title);
				Assert.Equal(r < 3 ? 1 : 2, round.WaveCount);
				swords[r] = ((PBSteelSwordWave)round.GetWave(0)).SpawnCount;
			}
			Assert.Equal(new[] { 5, 7, 9, 11, 13, 15 }, swords);

			GBRound chests = generator.CreateChestRound();
			Assert.IsType<PBSteelChestWave>(Assert.Single(Enumerable.Range(0, chests.WaveCount).Select(chests.GetWave)));
		}
	}
}
