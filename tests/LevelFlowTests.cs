/*
 * Drives the level lifecycle through a stepped engine host: entering a level, returning to the
 * menu, filling the results screen, game over and the completed-level triggers. The constructor
 * clears the static registries and the current level, then reads zero XP, so each test starts from
 * the same shared statics. Tests load scenes through Host, set player data with PlayerPrefs or
 * JELevelData.WriteData, and advance time with Host.Step. They then assert on labels, triggers,
 * saved values and Host.PrefsSaves. The XP checks assume level 2 starts at 100 XP and level 3 at
 * 250.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.System.Level;
using UnityEngine;
using Xunit;
using Row = JELevelSuccessSlotItem.TypeOfSuccessSlot;
using T = Globals.TargetType;
using E = Globals.TargetExactType;

public class LevelFlowTests : EngineTest
{
	public LevelFlowTests()
	{
		(GlobalStatistics.CurrentLevel, GlobalStatistics.levelList, JEGUILevelUpManager.manager) = (null, null, null);
		JELevelSuccessSlotItem.slots.Clear();
		JELevelCompletedTrigger.levelCompleteChecks.Clear();
		JEEnginePause.SystemPaused = false;
		// OnLevelLoad with an empty name resets the current level before ReadLevelFile(0) puts the
		// XP level back to its starting value.
		GlobalStatistics.OnLevelLoad("", true);
		GlobalStatistics.ReadLevelFile(0);
	}

	static void Load(string level)
	{
		// A scene must be registered with the host before Application.LoadLevel can find it, and
		// one step lets the loaded objects start.
		Host.AddLevel(level);
		Application.LoadLevel(level);
		Host.Step();
	}

	static UILabel Label() { return Create<UILabel>(); }

	static JELevelSuccess Results(params GameObject[] rows)
	{
		// Every label, trigger and button the results screen writes to is filled in, and the given
		// objects become the places where result rows are moved.
		return Make<JELevelSuccess>(r =>
		{
			(r.coinsCollected, r.xpCollected, r.score, r.nextLevelButton) = (Label(), Label(), Label(), Create<ButtonClicked>());
			(r.onlyOnceOnComplete, r.newHighScore, r.levelUp, r.star01, r.star02, r.star03) = (Trig(), Trig(), Trig(), Trig(), Trig(), Trig());
			r.slotLocations.AddRange(rows);
		});
	}

	static void Kill(T type, E exact, int score)
	{
		var actor = Create<ActionBase>();
		(actor.targetType, actor.exactType, actor.score) = (type, exact, score);
		// The death actions record the kill with its target type, exact type and score, which the
		// result rows later count.
		actor.DoDeathActions();
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void LevelLoaderResetsLoadsUnpausesCountsSavesStepsTheSimulatorAndClosesTheBanner(bool keepAds)
	{
		Load("L1");
		new JELevelData("L1").WriteData(2, 500, true, 95);
		PlayerPrefs.SetInt("PlayerXp", 300);
		(SpawnSystem.totalAlive, GlobalStatistics.SniperShotsFired, Time.timeScale, JEEnginePause.SystemPaused) = (3, 4, 0f, true);
		JEGUINotificationMessage.messageQueue.Enqueue("old");
		JELevelSuccessSlotItem.slots[0] = null;
		AdMobPluginDemoScript.CreateAd();
		Create<JELevelLoader>().doNotCloseAds = keepAds;
		// Level 3 comes from the 300 XP stored under PlayerXp.
		Assert.Equal((0, 0, 0, 3), (SpawnSystem.totalAlive, JEGUINotificationMessage.messageQueue.Count, JELevelSuccessSlotItem.slots.Count, GlobalStatistics.level));
		// Saves are counted after 1 s (4 steps), 1.5 s (6 steps) and 2.75 s (11 steps), giving 0,
		// 1 and 2 saves, so the loader saves on a fixed interval rather than every frame.
		Assert.Equal(new[] { 0, 1, 2 }, new[] { 4, 2, 5 }.Select(n => { Host.Steps(n, 0.25f); return Host.PrefsSaves; }));
		JEEnginePause.SystemPaused = true;
		// This step falls in a paused engine, so it must not add play time: 11 unpaused steps of
		// 0.25 s give the 2.75 s asserted below.
		Host.Step(0.25f);
		JELevelData level = GlobalStatistics.CurrentLevel;
		Assert.Equal(("L1", 2, 0, 1f, 2.75f), (level.name, level.starsAchieved, GlobalStatistics.SniperShotsFired, Time.timeScale, level.currentPlayTime));
		Assert.Equal(1.1f, RVO.Simulator.Instance.getGlobalTime(), 4);
		// The banner stays open only when doNotCloseAds is set.
		Assert.Equal(keepAds, AdMobPluginDemoScript.CheckBannerStatus());
	}

	[Fact]
	public void MenuLoaderFillsEmptyWeaponSlotsClearsRegistriesThenFiresLevelUpsAndSavesTheXp()
	{
		Load("Menu");
		PlayerPrefs.SetString("selectedWeaponSlot1", "Hunter");
		PlayerPrefs.SetInt("lastXpMenu", 100);
		// The XP jumps from the 100 recorded at the last menu visit to 600, so the level-up
		// manager sees a gain that crosses several levels.
		GlobalStatistics.ReadLevelFile(600);
		JESystemTriggerReceiver.receivers["R"] = null;
		JELevelCompletedTrigger.levelCompleteChecks.Add(null);
		var ups = new[] { 2, 3, 4 }.Select(l => new JEGUILevelUpManager.LevelChange { level = l, onReached = Trig() }).ToList();
		Create<JEGUILevelUpManager>().changes = ups;
		Create<JEMenuLoader>();
		// The empty slot 0 gets the HuntingRifle_LVL1 default, and the Hunter already in slot 1 is
		// kept.
		Assert.Equal("HuntingRifle_LVL1 Hunter", JEGUISelectWeaponSlot.GetWeaponSlot(0) + " " + JEGUISelectWeaponSlot.GetWeaponSlot(1));
		Assert.Equal((0, 0), (JESystemTriggerReceiver.receivers.Count, JELevelCompletedTrigger.levelCompleteChecks.Count));
		Host.Steps(2, 1f);
		int saves = Host.PrefsSaves;
		// No level change fires in the first two seconds, so the menu loader waits before showing
		// level-ups.
		Assert.DoesNotContain(ups, u => On(u.onReached));
		Host.Steps(2, 1f);
		// Level 2 was already reached at 100 XP, so only levels 3 and 4, which were crossed on the
		// way to 600, fire. Storing 600 as lastXpMenu then costs exactly one more save.
		Assert.Equal(new[] { false, true, true }, ups.Select(u => On(u.onReached)));
		Assert.Equal((600, saves + 1), (PlayerPrefs.GetInt("lastXpMenu", 0), Host.PrefsSaves));
	}

	[Theory]
	[InlineData("L1", 2, 7)]
	[InlineData("L2", 2, 6)]
	[InlineData("L2", 0, 5)]
	public void WonRunScoresItsRowsEarnsStarsAndCoinsSavesTheRunFiresTriggersAndOffersTheNextLevel(string name, int defended, int starTotal)
	{
		// Of the three cases, only L1 has a next level (nextLevelNbr 1; L2 has -1), and only two
		// defended objects count as a win.
		bool first = name == "L1", won = defended == 2;
		Host.AddLevel("L1");
		Host.AddLevel("L2");
		Application.LoadLevel(name);
		Host.Step();
		Create<JELevelListManager>().levelRelations.AddRange(new[] { new JELevelData.JELevelRelationData { levelName = "L1", nextLevelNbr = 1 }, new JELevelData.JELevelRelationData { levelName = "L2", nextLevelNbr = -1 } });
		// L2 was already completed with 1 star and a best of 600. So a 900 run beats it, a 300 run
		// does not, and its first-completion trigger must stay off.
		new JELevelData("L2").WriteData(1, 600, true, 50);
		GlobalStatistics.Stjarnor = 5;
		Create<JELevelLoader>();
		// The defend row pays 300 per defended object: 2 defended give 600, which is the gap
		// between the 900 and 300 totals asserted below.
		Make<JELevelSuccessSlotItem>(s => (s.typeOfMode, s.number, s.score, s.nbrToDefend, s.scorePerDefendedObject) = (Row.Defend, Label(), Label(), defended, 300));
		Make<JELevelSuccessSlotItem>(s => (s.typeOfMode, s.number, s.score, s.slotNbr, s.scorePerPercentOfAccuracy) = (Row.Accuracy, Label(), Label(), 1, 3));
		Host.Step();
		(GlobalStatistics.CurrentLevel.CoinsCollected, GlobalStatistics.CurrentLevel.xpCollected, GlobalStatistics.CurrentLevel.levelUp) = (40, 25, first);
		// With the thresholds 500/800/1200, a score of 900 earns two stars and 300 earns none.
		Make<JELevelComplete>(c => (c.scoreNeededOne, c.scoreNeededTwo, c.scoreNeededThree) = (500, 800, 1200));
		JELevelSuccess results = Results();
		Host.Steps(5, 1f);
		// A win adds a 200-coin bonus, shown after the collected 40 as "40 +200".
		Assert.Equal((won ? "40 +200" : "40", "25", won ? "900" : "300"), (results.coinsCollected.text, results.xpCollected.text, results.score.text));
		Assert.Equal(new[] { won, won, false }, new[] { results.star01, results.star02, results.star03 }.Select(On));
		// The star total adds only stars beyond the saved best: L1 goes from 5 to 7 (two new
		// stars), won L2 goes to 6 (1 to 2 stars), and lost L2 stays at 5.
		Assert.Equal((won ? 240 : 40, won ? 200 : 0, 1, starTotal), (GlobalStatistics.CurrentLevel.CoinsCollected, GlobalStatistics.AllaMynt, GlobalStatistics.AllLevelsCompleted, GlobalStatistics.Stjarnor));
		var saved = new JELevelData(name);
		// A lost L2 run keeps its earlier 1 star and best score of 600 on disk, because the lower
		// result does not overwrite them.
		Assert.Equal((true, won ? 2 : 1, won ? 900 : 600), (saved.LevelCompleted, saved.starsAchieved, saved.bestHighScore));
		Assert.Equal(new[] { first, won, first, first }, new[] { On(results.onlyOnceOnComplete), On(results.newHighScore), On(results.levelUp), results.nextLevelButton.gameObject.activeSelf });
		Click(results.nextLevelButton);
		Host.Step();
		// In the L2 cases the scene already is L2, so this check holds there even though the
		// button is inactive.
		Assert.Equal("L2", Application.loadedLevelName);
	}

	[Theory]
	[InlineData(Row.Group, "x1", 300)]
	[InlineData(Row.Timer, "04:19", 9065)]
	[InlineData(Row.Accuracy, "(7/9) 77%", 4235)]
	[InlineData(Row.Defend, "x4", 1020)]
	public void ResultRowsScoreKillsTimeAccuracyOrDefenceAndCountUpInTheirPlace(Row type, string number, int score)
	{
		GlobalStatistics.OnLevelLoad("L1", false);
		GlobalStatistics.CurrentLevel.completionTime = 100.7f;
		(GlobalStatistics.SniperShotsFired, GlobalStatistics.TotalHits) = (9, 7);
		Kill(T.Enemy, E.ZombieSmall, 100);
		Kill(T.Enemy, E.ZombieLarge, 300);
		Kill(T.Human, E.None, 50);
		var row = Make<JELevelSuccessSlotItem>(s =>
		{
			(s.typeOfMode, s.number, s.score, s.nbrToDefend) = (type, Label(), Label(), 5);
			s.groups.Add(type == Row.Defend ? new JELevelSuccessSlotItem.GroupList { group = T.Human } : new JELevelSuccessSlotItem.GroupList { specificTypes = new List<E> { E.ZombieLarge } });
		});
		Host.Step();
		var place = new GameObject("Place");
		Results(place);
		// The score label counts up over three one-second steps, reaching a third, two thirds and
		// then the full value by integer division: for 9065 that is 3021, 6043 and 9065.
		var counted = Enumerable.Range(0, 3).Select(i => { Host.Step(1f); return row.score.text; }).ToList();
		// A row that becomes active is moved under the slot location supplied to the results
		// screen.
		Assert.Same(place.transform, row.transform.parent);
		Assert.Equal(number, row.number.text);
		Assert.Equal(new[] { score / 3, score * 2 / 3, score }.Select(s => s.ToString()), counted);
	}

	[Fact]
	public void GameOverCountsAddsWholeSecondsSavesAndShowsTheRun()
	{
		GlobalStatistics.CurrentLevel = new JELevelData("L1") { currentPlayTime = 42.8f, CoinsCollected = 15, xpCollected = 30 };
		GlobalStatistics.AllGameTime = 100;
		var over = Make<JELevelGameOver>(g => (g.coinsCollected, g.xpCollected) = (Label(), Label()));
		Host.Step();
		// Only the whole seconds of 42.8 are added (100 + 42 = 142), and the game over screen
		// saves exactly once.
		Assert.Equal((1, 142, 1), (GlobalStatistics.AllLevelsGameOver, GlobalStatistics.AllGameTime, Host.PrefsSaves));
		Assert.Equal(("15", "30"), (over.coinsCollected.text, over.xpCollected.text));
	}

	[Theory]
	[InlineData(250, true)]
	[InlineData(249, false)]
	public void CompletedTriggerFiresOnceTheLevelIsCompletedAndTheXpLevelReached(int xp, bool fires)
	{
		GlobalStatistics.ReadLevelFile(xp);
		var check = Make<JELevelCompletedTrigger>(c => (c.requiredlevelName, c.requiredXPLevel, c.completedTriggers) = ("L1", 3, new[] { Trig() }));
		Host.Step();
		// The trigger stays off while L1 is not yet recorded as completed.
		Assert.False(On(check.completedTriggers[0]));
		new JELevelData("L1").WriteData(1, 0, true, 10);
		// Writing the level data does not re-run the checks on its own; ReRunAllChecks re-tests
		// every registered trigger.
		JELevelCompletedTrigger.ReRunAllChecks();
		Assert.Equal(fires, On(check.completedTriggers[0]));
	}

	[Fact]
	public void CompletedTriggerLeavesTheChecksWhenALoadDestroysIt()
	{
		Make<JELevelCompletedTrigger>(c => (c.requiredlevelName, c.completedTriggers) = ("L1", new[] { Trig() }));
		Host.Step();
		Load("Level");
		// Loading another scene destroys the trigger, and it removes itself from the shared list
		// of checks.
		Assert.Empty(JELevelCompletedTrigger.levelCompleteChecks);
	}
}
