/*
 * Tests saved progress and the game economy: level records in PlayerPrefs, the level list and its
 * byte serialization, pooled coins, debug XP and item tools, and GUI that reflects coin and item
 * stock. The constructor resets the static GlobalStatistics so no current level, items or selected
 * slots carry over between tests. Each test then seeds PlayerPrefs, creates components and steps
 * the host before asserting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Items;
using Assets.Scripts.System.Level;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using Xunit;
using Item = GlobalStatistics.JEItem.UsableItems;

public class ProgressTests : EngineTest
{
	public ProgressTests()
	{
		GlobalStatistics.CurrentLevel = null;
		GlobalStatistics.allItems.Clear();
		GlobalStatistics.selectedItems = new GlobalStatistics.JEItem[3];
	}

	/// <summary>
	/// Builds a relation entry whose next-level number defaults to 0.
	/// </summary>
	static JELevelData.JELevelRelationData Rel(string name, int next = 0)
	{
		return new JELevelData.JELevelRelationData { levelName = name, nextLevelNbr = next };
	}

	[Theory]
	[InlineData(true, 700, 3, 700, 80, 11)]
	[InlineData(false, 300, 1, 500, 95, 10)]
	public void LevelDataKeepsTheBetterRunCreditsNewStarsReportsAndPostsOnce(bool shortest, int score, int stars, int best, int time, int totalStars)
	{
		// Seeds a saved record to compare the new run against: 2 stars, score 500, completed, 95
		// s.
		new JELevelData("L1").WriteData(2, 500, true, 95);
		GlobalStatistics.Stjarnor = 10;
		Social.localUser.Authenticate(null);
		var data = new JELevelData("L1") { highScoreID = "hs", achievementID = "ach" };
		Assert.Equal((2, 500, true, 95f), (data.starsAchieved, data.bestHighScore, data.LevelCompleted, data.bestCompletionTime));
		data.currentHighScore = score;
		data.starsAchieved = stars;
		data.currentPlayTime = 80.7f;
		data.LevelCompleted = true;
		data.WriteAllData(shortest);
		var saved = new JELevelData("L1");
		// The better values are kept. In the first row 700 beats 500, and 80 s beats 95 because
		// shortest is true. In the second row 300 loses to 500, and 95 stays because shortest is
		// false.
		Assert.Equal((Math.Max(stars, 2), best, time), (saved.starsAchieved, saved.bestHighScore, (int)saved.bestCompletionTime));
		// The total of 10 gains only the stars above the saved 2: one in the first row, none in
		// the second. Play time 80.7 is expected as 80.
		Assert.Equal((totalStars, 80), (GlobalStatistics.Stjarnor, GlobalStatistics.AllGameTime));
		data.PublishBestHighScoreAndAchivment();
		data.PublishBestHighScoreAndAchivment();
		var social = (Local)Social.Active;
		// After two publish calls the leaderboard holds the current score and then the best score,
		// and the achievement stands at 100.
		Assert.Equal(new long[] { score, best }, social.scores["hs"]);
		Assert.Equal(100, social.achievements["ach"]);
	}

	[Fact]
	public void LevelListRegistersFindsLevelsAndRestoresSerializedLevels()
	{
		var list = Create<JELevelListManager>();
		Assert.Same(list, GlobalStatistics.levelList);
		list.levelRelations.AddRange(new[] { Rel("Sniper_L01", 1), Rel("Sniper_L02") });
		list.extraLevels.Add(Rel("Extra_E1"));
		// The short name L01 resolves to Sniper_L01, whose next number 1 selects Sniper_L02. Extra
		// levels are searched too, and an unknown name gives null.
		Assert.Equal("Sniper_L02", list.GetNextLevel("L01").levelName);
		Assert.Equal("Extra_E1", list.GetCurrentLevel("E1").levelName);
		Assert.Null(list.GetCurrentLevel("L09"));
		new JELevelData("Sniper_L02").WriteData(3, 900, true, 42);
		new JELevelData("Extra_E1").WriteData(1, 50, false, 7);
		var bytes = new byte[64];
		// Deserializing after DeleteAll must consume exactly as many bytes as were written and
		// restore both records.
		int end = list.SerializeAllLevels(bytes, 0);
		PlayerPrefs.DeleteAll();
		Assert.Equal(end, list.DeSerializeAllLevels(bytes, 0));
		var levels = new[] { "Sniper_L02", "Extra_E1" }.Select(n => new JELevelData(n))
			.Select(l => (l.LevelCompleted, l.starsAchieved, l.bestHighScore, l.bestCompletionTime));
		Assert.Equal(new[] { (true, 3, 900, 42f), (false, 1, 50, 7f) }, levels);
	}

	[Fact]
	public void SpawnedCoinIsCreditedCountedAndPooledForItsLifetime()
	{
		Make<JECoin>(c => c.prefab = c.gameObject);
		int coins = JECoinSpawn.totalCoins;
		GlobalStatistics.CurrentLevel = new JELevelData("L1");
		// With the last flag false no object is returned, yet its 5 coins are still credited, as
		// the total of 15 shows.
		Assert.Null(JECoin.SpawnCoin(Vector3.zero, 1f, 5, false));
		GameObject coin = JECoin.SpawnCoin(new Vector3(1, 2, 3), 1f, 10, true);
		Assert.Equal((15, 15), (GlobalStatistics.AllaMynt, GlobalStatistics.CurrentLevel.CoinsCollected));
		Assert.Equal((new Vector3(1, 2, 3), coins + 1), (coin.transform.position, JECoinSpawn.totalCoins));
		// After 31 frames the coin is inactive and uncounted, and the next spawn reuses that same
		// object.
		Host.Steps(31);
		Assert.Equal((false, coins), (coin.activeSelf, JECoinSpawn.totalCoins));
		Assert.Same(coin, JECoin.SpawnCoin(new Vector3(4, 0, 0), 1f, 1, true));
		Assert.Equal((true, coins + 1), (coin.activeSelf, JECoinSpawn.totalCoins));
	}

	[Theory]
	[InlineData(200, 300, 500, 4, true)]
	[InlineData(500, -200, 300, 3, false)]
	public void DebugXpChangeAddsXpOrRebuildsTheLevelData(int xp, int add, int total, int level, bool levelUp)
	{
		// Starting at 200 XP, adding 300 reaches 500 at level 4 with levelUp set. Starting at 500,
		// adding -200 gives 300 at level 3 with no level-up.
		GlobalStatistics.ReadLevelFile(xp);
		GlobalStatistics.CurrentLevel = new JELevelData("L1");
		Make<JEDebugXpChange>(d => d.addXp = add);
		Assert.Equal((total, level, levelUp), (GlobalStatistics.CurrentXp, GlobalStatistics.level, GlobalStatistics.CurrentLevel.levelUp));
	}

	[Fact]
	public void MoneyCheckerShowsItsObjectWhileTheCoinsReachTheNeed()
	{
		var checker = Create<JEMoneyChecker>();
		checker.moneyNeeded = 100;
		checker.objectToEnable = new GameObject("Offer");
		// The offer shows at exactly 100 coins, not at 99, and hides again when coins drop to 50.
		Assert.Equal(new[] { false, true, false }, new[] { 99, 100, 50 }.Select(coins =>
		{
			GlobalStatistics.AllaMynt = coins;
			Host.Step();
			return checker.objectToEnable.activeSelf;
		}));
	}

	[Theory]
	[InlineData(true, true, "5", "0")]
	[InlineData(true, false, "5", "2")]
	[InlineData(false, false, "0", "0")]
	public void StartUpWritesTheStockAndTheGUIShowsIt(bool write, bool onlyIfMissing, string grenades, string baits)
	{
		// Bait already exists as 0, so writeOnlyIfMissing keeps it at 0 while the missing grenade
		// key becomes 5.
		PlayerPrefs.SetInt("totItemsBait", 0);
		Make<JEItemStartUp>(s =>
		{
			s.write = write;
			s.writeOnlyIfMissing = onlyIfMissing;
			s.item = new List<Item> { Item.Grenade, Item.Bait };
			s.nbr = new List<int> { 5, 2 };
		});
		var labels = new[] { Item.Grenade, Item.Bait }.Select(t =>
		{
			var gui = Create<JEGUIItem>();
			gui.itemType = t;
			return gui.itemsNbr = Create<UILabel>();
		}).ToArray();
		Host.Step();
		Assert.Equal(new[] { grenades, baits }, labels.Select(l => l.text));
	}

	[Fact]
	public void SelectedItemsFillTheSlotsOnceRegisteredWithOverridesAndDisableTheRest()
	{
		PlayerPrefs.SetInt("totItemsGrenade", 5);
		PlayerPrefs.SetInt("totItemsBait", 2);
		var debug = Create<JEDebugSelectedItems>();
		// Slot 0 asks for 7 grenades with the disc effect off, and the other slots ask for None.
		debug.selectItem = new[] { Item.Grenade, Item.None, Item.None };
		debug.itemCountDoesAffectDisc = new[] { false, true, true };
		debug.itemNbr = new[] { 7, -1, -1 };
		Host.Step();
		// No item has registered yet, so slot 0 is still empty.
		Assert.Null(GlobalStatistics.selectedItems[0]);
		var items = new[] { Item.Grenade, Item.Bait }.Select(t => Make<JEItemBase>(b => b.item.itemType = t).item).ToArray();
		// Before the debug tool applies, bait takes its count of 2 from PlayerPrefs.
		Assert.Equal(2, items[1].itemsOnLevel);
		Host.Steps(2);
		Assert.Same(items[0], GlobalStatistics.selectedItems[0]);
		// Two steps later the grenade fills slot 0 with 7 and no disc change, the unselected bait
		// drops to 0, and the debug component is off.
		Assert.Equal((7, false, 0, false), (items[0].itemsOnLevel, items[0].modifyOnDisc, items[1].itemsOnLevel, debug.enabled));
	}
}
