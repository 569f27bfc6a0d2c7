/*
 * Covers the menu flows: the level selection card, the XP bar, and sub-menus that are loaded
 * additively into the main menu. Each test builds the needed components with Create or Make,
 * registers any scene it needs with the host, and then asserts on labels, triggers and activity
 * flags. The Google Play Games platform is activated before the card test, so the leaderboard
 * button can sign the player in and record which board it showed.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.GUI.NGUI;
using Assets.Scripts.System.Level;
using GooglePlayGames;
using UnityEngine;
using Xunit;

public class MenuFlowTests : EngineTest
{
	[Theory]
	[InlineData(2, 750, 75, "750", "01:15")]
	[InlineData(3, 0, -1, "", "--:--")]
	public void LevelCardShowsBestsAndStarsAndItsButtonSignsInThenShowsTheLeaderboardOnce(int stars, int score, int time, string shownScore, string shownTime)
	{
		Create<JELevelListManager>().levelRelations.Add(new JELevelData.JELevelRelationData { levelName = "Sniper_L01A", gameServiceHighScoreID = "hs1" });
		new JELevelData("Sniper_L01A").WriteData(stars, score, true, time);
		PlayGamesPlatform platform = PlayGamesPlatform.Activate();
		var card = Make<JELevelMenuCard>(c =>
		{
			c.leaderboardButton = Create<ButtonClicked>();
			c.score = Create<UILabel>();
			c.bestTime = Create<UILabel>();
			c.starsOne = Trig();
			c.starsTwo = Trig();
			c.starsThree = Trig();
		});
		Assert.Equal((shownScore, shownTime), (card.score.text, card.bestTime.text));
		// Exactly one of the three star triggers fires, the one matching the saved star count.
		Assert.Equal(new[] { stars == 1, stars == 2, stars == 3 }, new[] { card.starsOne, card.starsTwo, card.starsThree }.Select(On));
		card.enabled = false;
		// Disabling and re-enabling the card must not add a second click handler: the leaderboard
		// is still shown only once.
		card.enabled = true;
		Click(card.leaderboardButton);
		Assert.True(Social.localUser.authenticated);
		Assert.Equal(new[] { "hs1" }, platform.leaderboardsShown);
	}

	[Fact]
	public void XpBarShowsLevelAndProgressAndFloatsEachGain()
	{
		GlobalStatistics.CurrentLevel = null;
		GlobalStatistics.ReadLevelFile(50);
		Create<HUDRoot>().gameObject.AddComponent<UIFollowTarget>();
		var text = Create<JETextDisplay>();
		text.prefab = Create<HUDText>().gameObject;
		text.textWorldLocation = text.gameObject;
		var bar = Make<JEXPLevelBinder>(b =>
		{
			b.xpChangedText = text;
			b.level = Create<UILabel>();
			b.xp = Create<UILabel>();
			b.slider = Create<UISlider>();
			b.onXpUp = Trig();
			b.onLevelUp = Trig();
		});
		Host.Step();
		// At 50 XP the player is level 1, with 50 of 100 needed, so the slider is at half.
		Assert.Equal(("Level 1", "50/100", 0.5f), (bar.level.text, bar.xp.text, bar.slider.value));
		GlobalStatistics.AddXp(30, false);
		Host.Step();
		// A gain of 30 (to 80) stays below 100, so it raises only onXpUp.
		Assert.Equal((true, false), (On(bar.onXpUp), On(bar.onLevelUp)));
		GlobalStatistics.AddXp(70, false);
		Host.Step();
		// At 150 XP the player is level 2. Progress runs from 100 to 250, so the slider is (150 -
		// 100) / (250 - 100) = 50/150.
		Assert.Equal(("Level 2", "150/250", 50f / 150f, true), (bar.level.text, bar.xp.text, bar.slider.value, On(bar.onLevelUp)));
		// Each gain floats its own "+Nxp" text through the HUD.
		Assert.Equal(new[] { "+30xp", "+70xp" }, text.hudText.entries.Select(e => e.text));
	}

	[Fact]
	public void SubMenuLoadsItsSceneOnceWithTheLoadingScreenThenOnlySwitchesPanels()
	{
		int loads = 0;
		Host.AddLevel("Talents", () =>
		{
			loads++;
			var scene = new GameObject("GUIScene_Talents").transform;
			var panel = new GameObject("Panel");
			panel.transform.SetParent(scene, false);
			// The sub-menu finds its done button by this name inside the loaded scene.
			Create<ButtonClicked>("#Done_Button", panel.transform);
			panel.SetActive(false);
			new GameObject("UI Root (2D)").transform.SetParent(scene, false);
		});
		var placement = new GameObject("Placement");
		var hidden = new GameObject("Hidden");
		var loadingScreen = new GameObject("Loading");
		loadingScreen.SetActive(false);
		var menu = Make<JESniperAdditiveMenuLoading>(m =>
		{
			m.gameModes = new GameObject("Modes");
			m.loadingScreen = loadingScreen;
			m.loadingSlider = Create<UISlider>();
			m.deactivateOnLoadClick = new List<GameObject>();
			m.subMenues.Add(new JESniperAdditiveMenuLoading.SubMenu { scene = "Talents", scenePlacement = placement, activationButton = Create<ButtonClicked>(), sceneActiveHidden = { hidden } });
		});
		var sub = menu.subMenues[0];
		Host.Step();
		Click(sub.activationButton);
		Host.Steps(2);
		// Two steps after the click, the loading screen is shown with its slider at 0.3.
		Assert.Equal((true, 0.3f), (loadingScreen.activeSelf, menu.loadingSlider.value));
		Host.Steps(3);
		Transform scene = GameObject.Find("GUIScene_Talents").transform;
		Assert.Same(placement.transform, scene.parent);
		// Once the scene is in, it moves under the placement. The loading screen, game modes and
		// hidden objects are switched off, the panel is switched on, and the scene's own UI root
		// is switched off.
		Assert.Equal((false, true, false, false, true, false), (loadingScreen.activeSelf, placement.activeSelf, menu.gameModes.activeSelf, hidden.activeSelf,
			scene.GetChild(0).gameObject.activeSelf, scene.Search("UI Root (2D)").gameObject.activeSelf));
		Click(sub.doneButton);
		// Done hides the placement and brings back the game modes and the hidden objects.
		Assert.Equal((false, true, true), (placement.activeSelf, menu.gameModes.activeSelf, hidden.activeSelf));
		Click(sub.activationButton);
		Host.Steps(5);
		// Reopening only switches the placement back on: the scene is not loaded a second time and
		// no loading screen is shown.
		Assert.Equal((1, true, false), (loads, placement.activeSelf, loadingScreen.activeSelf));
	}
}
