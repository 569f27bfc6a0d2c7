/*
 * Tests display and loading setup: the saved resolution level and landscape lock, the UI root
 * height chosen by physical screen size, the debug reset and reload, and level loads that run the
 * atlas switcher first. Static state is cleared by reflection or set directly. The host supplies
 * the display, orientation and level table, and results are read from Screen, PlayerPrefs and the
 * loaded level name.
 */
using System.Reflection;
using UnityEngine;
using Xunit;
using Level = JESystemSettings.JEResolutionLevel;
using Tier = JEUIRootScreenSizeModifier.ScreenSizeGroups;

public class SettingsTests : EngineTest
{
	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void SystemSettingsApplyTheSavedLevelKeepLandscapeAndSaveChanges(bool displayKnownAtAwake)
	{
		// Clears both private static flags so the settings initialize again in each run.
		foreach (string name in new[] { "inited", "startupResSet" })
			typeof(JESystemSettings).GetField(name, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
		PlayerPrefs.SetInt("currentScreenRes", (int)Level.medium);
		// Both cases end at 800x600, but in the false case the display becomes known only after
		// Awake.
		if (displayKnownAtAwake) Host.SetDisplay(800, 600, 0f);
		JESystemSettings settings = Create<JESystemSettings>();
		settings.targetFrameRate = 30;
		Host.SetDisplay(800, 600, 0f);
		Host.SetDeviceOrientation(DeviceOrientation.LandscapeRight);
		Host.Steps(2);
		// Medium halves 800x600 to 400x300.
		Assert.Equal((400, 300, 30), (Screen.width, Screen.height, Application.targetFrameRate));
		Assert.Equal(ScreenOrientation.LandscapeRight, Screen.orientation);
		JESystemSettings.currentScreenRes = Level.small;
		Host.SetDeviceOrientation(DeviceOrientation.Portrait);
		Host.Step();
		// Small gives 320x240 and is saved, and turning the device to portrait leaves the screen
		// landscape.
		Assert.Equal((320, 240), (Screen.width, Screen.height));
		Assert.Equal(ScreenOrientation.LandscapeRight, Screen.orientation);
		Assert.Equal((int)Level.small, PlayerPrefs.GetInt("currentScreenRes", -1));
	}

	[Theory]
	[InlineData(4f, 480)]
	[InlineData(5f, 600)]
	[InlineData(7f, 768)]
	[InlineData(9f, 900)]
	public void ScreenSizeModifierSetsTheRootHeightOfTheScreenSizeTier(float inches, int height)
	{
		JESystemSettings.screenSizeInches = inches;
		var go = new GameObject("Modifier");
		go.SetActive(false);
		JEUIRootScreenSizeModifier modifier = go.AddComponent<JEUIRootScreenSizeModifier>();
		modifier.affectedRoot = Create<UIRoot>();
		modifier.globalSettings = true;
		// Each tier covers sizes up to its inches, and the last tier's 0 covers the rest. So 4
		// gives 480, 5 gives 600, 7 gives 768 and 9 gives 900.
		modifier.groups = new[] { G(Tier.Sizes_lowest_tier1, 4, 480), G(Tier.Sizes_tier2, 6, 600),
			G(Tier.Sizes_tier3, 8, 768), G(Tier.Sizes_tier4_everything_else, 0, 900) };
		// The object stays inactive until configured so the modifier runs with its groups in
		// place.
		go.SetActive(true);
		Assert.Equal(height, modifier.affectedRoot.manualHeight);
	}

	static JEUIRootScreenSizeModifier.Group G(Tier tier, int upTo, int value)
	{
		return new JEUIRootScreenSizeModifier.Group { group = tier, upToResolution = upTo, value = value };
	}

	[Fact]
	public void DebugResetWipesSavedDataAndReloadsTheLevel()
	{
		int builds = 0;
		Host.AddLevel("Game", () => builds++);
		// The builder runs once here, and the reset's reload makes it run a second time.
		Application.LoadLevel("Game");
		Host.Step();
		PlayerPrefs.SetInt("coins", 5);
		Create<JEDebugResetAllSavedData>();
		Assert.False(PlayerPrefs.HasKey("coins"));
		Assert.Equal(1, Host.PrefsSaves);
		Host.Step();
		Assert.Equal((2, "Game"), (builds, Application.loadedLevelName));
	}

	[Theory]
	[InlineData("Other", 0)]
	[InlineData("", 1)]
	public void LoadLevelOnActivateRunsTheAtlasSwitcherOnceThenLoads(string levelName, int levelIndex)
	{
		Host.AddLevel("Menu");
		Host.AddLevel("Other");
		UIAtlas current = Create<UIAtlas>("HD"), replacement = Create<UIAtlas>("SD");
		var go = new GameObject("Switcher");
		// The switcher survives loads but runs only once, so the later load to Menu leaves the
		// replacement null.
		Object.DontDestroyOnLoad(go);
		go.SetActive(false);
		JEAtlasSwitcher switcher = go.AddComponent<JEAtlasSwitcher>();
		switcher.runBeforeLevelLoad = true;
		switcher.atlasChanges = new[] { new JEAtlasSwitcher.AtlasRef { CurrentAtlas = current, ReplacementAtlas = replacement } };
		go.SetActive(true);
		Assert.Null((object)current.replacement);
		// Menu is index 0 and Other is index 1, so either the name Other or the index 1 loads
		// Other.
		LoadLevelOnActivate load = Create<LoadLevelOnActivate>();
		load.levelName = levelName;
		load.levelIndex = levelIndex;
		Host.Step();
		Assert.Same(replacement, current.replacement);
		Assert.Equal("Other", Application.loadedLevelName);
		current.replacement = null;
		Create<LoadLevelOnActivate>().levelName = "Menu";
		Host.Step();
		Assert.Null((object)current.replacement);
		Assert.Equal("Menu", Application.loadedLevelName);
	}
}
