using System;
using System.Linq;
using System.Text;
using Assets.Scripts.System.Level;
using Assets.Scripts.System.Security;
using GooglePlayGames;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine;
using Xunit;

public class CloudTests : EngineTest
{
	static readonly string[] Keys = { "PlayerCoins", "PlayerXp", "PlayerStars", "TotalAssignedStars", "weaponBoughtHunter", "starsAchievedL1", "totItemsGrenade", "killsZombieSmall", "talentCoins", "purchaseSmallCoinPack" };

	/// <summary>
	/// Saved values run 100, 200, … 1000 in key order, so PlayerCoins is 100 and PlayerStars 300.
	/// Cleared values are 0.
	/// </summary>
	static void SetAll(bool saved)
	{
		for (int i = 0; i < Keys.Length; i++)
			PlayerPrefs.SetInt(Keys[i], saved ? i * 100 + 100 : 0);
		JEDataAccess.SetBool("Prefab_Achievements_Setup2", saved);
		PlayerPrefs.SetString("selectSkillSlot0", saved ? "SlowMotion" : "");
		GlobalStatistics.ReadLevelFile(0);
	}

	/// <summary>
	/// Snapshot of every saved value, compared before and after a round trip.
	/// </summary>
	static string State()
	{
		return string.Join(",", Keys.Select(k => PlayerPrefs.GetInt(k, 0))) + JEDataAccess.GetBool("Prefab_Achievements_Setup2") + PlayerPrefs.GetString("selectSkillSlot0") + GlobalStatistics.level;
	}

	static void Prepare()
	{
		Create<JELevelListManager>().levelRelations.Add(new JELevelData.JELevelRelationData { levelName = "L1" });
		JELevelCompletedTrigger.levelCompleteChecks.Clear();
		JEAppRate.TriggerRateNextMenu = false;
		SetAll(true);
	}

	/// <summary>
	/// A serialized save block for the given version, written into a 7168-byte buffer.
	/// </summary>
	static byte[] Block(int version)
	{
		var holder = new JEGameDataSerializer.CloudSaveLoadHolder();
		JEGameDataSerializer.SerializeData(holder, version, 0, new byte[7168]);
		return holder.mySaveState;
	}

	static byte[] Slot { get { return PlayGamesPlatform.Instance.slots[0]; } set { PlayGamesPlatform.Instance.slots[0] = value; } }

	static JECloudSaveLoad Cloud(bool startup = false)
	{
		PlayGamesPlatform.Activate();
		Social.localUser.Authenticate(null);
		JEGamePlayServices.hasSignedIn = true;
		Prepare();
		return Make<JECloudSaveLoad>(c =>
		{
			c.iosCloudAccess = c.gameObject.AddComponent<JEIOSCloud>();
			c.loadButton = Create<ButtonClicked>();
			c.saveButton = Create<ButtonClicked>();
			c.confirmLoad = Create<ButtonClicked>();
			c.successLoading = Trig();
			c.failedToLoad = Trig();
			c.successSaving = Trig();
			c.failedToSave = Trig();
			c.doYouWantToLoad = Trig();
			c.dataUpToDate = Trig();
			// true enables the automatic load-then-save pass the startup tests rely on.
			c.triggerLoadAndSaveOnActive = startup;
		});
	}

	[Theory]
	[InlineData(1)]
	[InlineData(5)]
	public void SaveWritesTheSlotAndThePlayersLoadBringsEverythingBackWhateverTheLocalVersion(int localVersion)
	{
		JECloudSaveLoad c = Cloud();
		// talentCoins is 0 when saved and 4 before loading. State must still match, so loading
		// restores it.
		PlayerPrefs.SetInt("talentCoins", 0);
		string saved = State();
		Click(c.saveButton);
		Host.Step();
		Assert.True(On(c.successSaving));
		Assert.Equal(12345, BitConverter.ToInt32(Slot, 0));
		SetAll(false);
		PlayerPrefs.SetInt("talentCoins", 4);
		PlayerPrefs.SetInt("saveVersion", localVersion);
		Click(c.loadButton);
		Host.Step();
		Assert.Equal(saved, State());
		// Whatever the local version, a player's load leaves saveVersion at 1.
		Assert.Equal(1, PlayerPrefs.GetInt("saveVersion", 0));
		Assert.True(On(c.successLoading));
	}

	[Fact]
	public void StartupPassLoadsThenSavesAndACoinChangeSavesAgain()
	{
		JECloudSaveLoad c = Cloud(true);
		Slot = Block(2);
		Host.Steps(3);
		Assert.True(On(c.dataUpToDate));
		// The cloud holds version 2, and the pass is expected to write version 3 back at offset 4.
		Assert.Equal(3, BitConverter.ToInt32(Slot, 4));
		GlobalStatistics.AllaMynt = 777;
		Host.Step();
		// A coin change alone triggers another save. Coins are read at offset 8.
		Assert.Equal(777, BitConverter.ToInt32(Slot, 8));
	}

	[Fact]
	public void NewerCloudDataOnTheStartupLoadAsksFirstAndAppliesOnConfirm()
	{
		JECloudSaveLoad c = Cloud(true);
		string saved = State();
		// Cloud version 3 beats local version 1, so nothing may apply until confirmLoad is
		// clicked.
		Slot = Block(3);
		SetAll(false);
		PlayerPrefs.SetInt("saveVersion", 1);
		Host.Steps(3);
		Assert.True(On(c.doYouWantToLoad));
		Assert.NotEqual(saved, State());
		Click(c.confirmLoad);
		Host.Step();
		Assert.Equal(saved, State());
		Assert.True(On(c.successLoading));
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void AHangingOperationTimesOutAndFiresTheFailedTrigger(bool load)
	{
		JECloudSaveLoad c = Cloud();
		c.timeout = 1;
		PlayGamesPlatform.Instance.responding = false;
		Click(load ? c.loadButton : c.saveButton);
		OnTriggerInteraction failed = load ? c.failedToLoad : c.failedToSave;
		// With a 1-second timeout, nothing has failed after 0.5 s, and the failed trigger must be
		// on after 1.5 s.
		Host.Step(0.5f);
		Assert.False(On(failed));
		Host.Step(1f);
		Assert.True(On(failed));
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void AStartupPassThatTimesOutEndsAndAfterASaveACoinChangeSavesAgain(bool load)
	{
		JECloudSaveLoad c = Cloud(true);
		c.timeout = 1;
		c.accessingCloud = Trig();
		Slot = Block(2);
		// For a load the first step already hangs. For a save the first step answers and only
		// later ones hang.
		PlayGamesPlatform.Instance.responding = !load;
		Host.Step();
		PlayGamesPlatform.Instance.responding = false;
		Host.Steps(2);
		Host.Step(1.5f);
		((GameObject)c.accessingCloud.activate[0]).SetActive(false);
		// After the timeout the accessing indicator must stay off.
		Host.Step();
		Assert.False(On(c.accessingCloud));
		if (load) return;
		PlayGamesPlatform.Instance.responding = true;
		GlobalStatistics.AllaMynt = 777;
		Host.Step();
		Assert.Equal(777, BitConverter.ToInt32(Slot, 8));
	}

	[Fact]
	public void AnAutomaticSaveThatMeetsNewerCloudDataAsksToLoadAndDoesNotSayUpToDate()
	{
		JECloudSaveLoad c = Cloud(true);
		Slot = Block(2);
		Host.Step();
		// The cloud moves from version 2 to 5 between frames, so the automatic save meets newer
		// data.
		Slot = Block(5);
		Host.Steps(4);
		Assert.False(On(c.dataUpToDate));
		Assert.True(On(c.doYouWantToLoad));
	}

	[Fact]
	public void AFailedSaveKeepsTheLocalSaveVersion()
	{
		JECloudSaveLoad c = Cloud();
		PlayerPrefs.SetInt("saveVersion", 4);
		// Signed out, the save fails and saveVersion must stay 4.
		PlayGamesPlatform.Instance.SignOut();
		Click(c.saveButton);
		Assert.Equal(4, PlayerPrefs.GetInt("saveVersion", 0));
	}

	[Fact]
	public void AnAchievementSectionSavedWithFewerAchievementsIsReadToItsEnd()
	{
		byte[] data = new byte[80];
		// Writes 1 and then true, followed by unrelated data. Deserialize must stop at end and set
		// Mgr0.
		int end = JEDataSerialization.Serialize(data, JEDataSerialization.Serialize(data, 0, 1), true);
		JEDataSerialization.Serialize(data, end, 12345);
		Assert.Equal(end, JEAchievementManager.Deserialize("Mgr", data, 0));
		Assert.True(JEDataAccess.GetBool("Mgr0"));
	}

	static SavedGameClient Games { get { return (SavedGameClient)PlayGamesPlatform.Instance.SavedGame; } }

	static JENewCloudSaveLoad Saves()
	{
		PlayGamesPlatform.Activate();
		JENewCloudSaveLoad.newerCloudSaveAvailable = false;
		Prepare();
		return Make<JENewCloudSaveLoad>(n =>
		{
			n.signInButton = Create<ButtonClicked>();
			n.signOutButton = Create<ButtonClicked>();
			n.loadData = Create<ButtonClicked>();
			n.saveData = Create<ButtonClicked>();
			n.dataSavedSuccessTrigger = Trig();
			n.newerSaveAvailable = Trig();
		});
	}

	[Fact]
	public void SignInAndOutWithTheButtons()
	{
		JENewCloudSaveLoad n = Saves();
		Assert.True(Social.localUser.authenticated);
		Click(n.signOutButton);
		Assert.False(Social.localUser.authenticated);
		Click(n.signInButton);
		Assert.True(Social.localUser.authenticated);
	}

	[Fact]
	public void SaveWritesANamedSavedGameAndLoadAppliesThePickedOneAndReloadsTheFirstLevel()
	{
		int loads = 0;
		Host.AddLevel("Menu", () => loads++);
		JENewCloudSaveLoad n = Saves();
		// 3600 here is expected back as a TotalTimePlayed of one hour.
		PlayerPrefs.SetInt("AllGameTime", 3600);
		string saved = State();
		Click(n.saveData);
		SavedGame game = Assert.Single(Games.games.Values);
		Assert.Equal(PlayerPrefs.GetString("cloudsaveFileName"), game.Filename);
		// Stars 300 and Coins 100 are the SetAll values of PlayerStars and PlayerCoins.
		Assert.EndsWith("Stars 300 Coins 100", game.Description);
		Assert.Equal(TimeSpan.FromHours(1), game.TotalTimePlayed);
		Assert.True(On(n.dataSavedSuccessTrigger));
		SetAll(false);
		Games.nextSelection = game.Filename;
		Click(n.loadData);
		Assert.Equal(saved, State());
		Host.Step();
		// The load reloads the Menu level once, on the next frame.
		Assert.Equal(1, loads);
	}

	[Theory]
	[InlineData(2, true)]
	[InlineData(7, false)]
	public void ASaveOlderThanAnHourIsRenewedUnlessOlderThanSixHours(int hoursAgo, bool renewed)
	{
		Saves();
		JEDataAccess.SetDateTime("cloudLastSave", DateTime.UtcNow.AddHours(-hoursAgo));
		Host.Step();
		Assert.Equal(renewed ? 1 : 0, Games.games.Count);
		Assert.Equal(renewed ? 0 : 55, (int)Math.Round((DateTime.UtcNow - JENewCloudSaveLoad.LastCloudSave).TotalMinutes));
	}

	[Theory]
	[InlineData(2, true)]
	[InlineData(1, false)]
	public void NewerCloudDataRaisesNewerSaveAvailable(int version, bool newer)
	{
		JENewCloudSaveLoad n = Saves();
		// The block is passed as a UTF-16 string.
		string data = Encoding.Unicode.GetString(Block(version));
		// With local version 1, cloud version 2 counts as newer and version 1 does not.
		PlayerPrefs.SetInt("saveVersion", 1);
		JENewCloudSaveLoad.CloudData(data);
		Host.Step();
		Assert.Equal(newer, On(n.newerSaveAvailable));
	}
}
