/*
 * Runs two scene flows end to end. In the first, challenges validate completion time, save
 * results, award achievements and update a GUI binder. In the second, an additive loader pulls in
 * control and menu scenes, places the sniper and the health display, and wires the menu triggers.
 * Scenes are registered on the host with builder callbacks, and results are read from saved bools,
 * the social stub and object state.
 */
using System.Linq;
using Assets.Scripts.System.Common;
using Assets.Scripts.System.Level;
using Assets.Scripts.System.Security;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using Xunit;
using A = JEAchievementManager.Achievements;

public class SceneFlowTests : EngineTest
{
	[Fact]
	public void ChallengesValidateEveryTwoSecondsAndSaveAwardAndShowTheNewlyCompleted()
	{
		JEChallange.achievementGUIs.Clear();
		Social.localUser.Authenticate(null);
		// A time of 90 meets none of the limits 45, 44 and 10. The saved Mgr3 bool already counts
		// challenge 3, which gives 1 of 3.
		GlobalStatistics.CurrentLevel = new JELevelData("L1") { completionTime = 90 };
		JEDataAccess.SetBool("Mgr3", true);
		var gui = Create<JEGUIAchievementBinder>();
		gui.onCompleted = Trig();
		gui.onFirstComplete = Trig();
		gui.progress = Create<UILabel>();
		var mgr = Create<JEAchievementManager>("Mgr");
		// Creates each challenge as a child of the manager.
		JEChallangeTime Challenge(int nbr, float limit, A achievement)
		{
			var c = Create<JEChallangeTime>("C", mgr.transform);
			(c.challengeNbr, c.levelCompletionTime, c.achievement) = (nbr, limit, achievement);
			return c;
		}
		var first = Challenge(1, 45, A.Achievement01);
		first.achievementID = "a1";
		first.award = Make<JEAwards>(a => { a.onAwarded = Trig(); a.enabled = false; });
		Challenge(2, 44, A.Achievement02);
		Challenge(3, 10, A.Achievement03);
		Host.Step();
		Assert.Equal((1, 3), (mgr.Completed, mgr.Total));
		GlobalStatistics.CurrentLevel.completionTime = 45;
		// Fifty default frames after the time drops are not enough for validation, but 65 are.
		Host.Steps(50);
		Assert.False(first.IsComplete);
		Host.Steps(15);
		// Only limit 45 accepts a time of 45, so Mgr1 is saved, Mgr2 stays false, and the count
		// becomes 2.
		Assert.Equal((2, true, false), (mgr.Completed, JEDataAccess.GetBool("Mgr1"), JEDataAccess.GetBool("Mgr2")));
		Assert.True(On(first.award.onAwarded) && On(gui.onCompleted) && On(gui.onFirstComplete));
		Assert.Equal(100, ((Local)Social.Active).achievements["a1"]);
		first.SetProgress(2, 5);
		Assert.Equal("2/5", gui.progress.text);
	}

	/// <summary>
	/// Parents the new object without changing its local transform.
	/// </summary>
	static GameObject Child(string name, Transform parent)
	{
		var go = new GameObject(name);
		go.transform.SetParent(parent, false);
		return go;
	}

	[Fact]
	public void GameSceneLoadsControlsAndMenusThenPlacesCameraHealthAndWiresMenus()
	{
		// Set to Story so the assertion can see the loader switch it to its Survival level type.
		JELastLevelPlayed.lastLevel = JELastLevelPlayed.LastLevelPlayed.Story;
		Host.AddLevel("Controls", () =>
		{
			var root = Create<JEMenuConnector>("SceneGameLogic");
			root.connectPauseWithButtonOnClick = Create<ButtonClicked>("Pause", root.transform);
			Child("SniperHealth", root.transform);
			Child("JEGUICamera", Child("UI_Camera", root.transform).transform);
			Create<SniperMouse>("Sniper", root.transform).enabled = false;
		});
		Host.AddLevel("Menus", () =>
		{
			var menus = new GameObject("SceneGameLogic_Menus").transform;
			foreach (string name in new[] { "01 Prefab_Pause", "02 Prefab_GameOver", "03 Prefab_Victory" })
			{
				Create<OnTriggerInteraction>("Open", Child(name, menus).transform);
				menus.Search(name).gameObject.SetActive(false);
			}
		});
		var placer = Create<SniperPlayerHealthPlacer>();
		var holder = Create<ReferenceBase>("Ref", placer.transform);
		holder.enabled = false;
		var spot = new GameObject("Spot");
		spot.transform.position = new Vector3(1, 2, 3);
		var loader = Make<JESniperAdditiveGameLoading>(l =>
		{
			(l.controlScene, l.menusScene, l.extraDataScene) = ("Controls", "Menus", "");
			(l.minimumX, l.maximumX, l.minimumY, l.maximumY) = (-30, 30, -10, 20);
			l.levelType = JELastLevelPlayed.LastLevelPlayed.Survival;
			l.sniperCameraLocation = spot;
			(l.pauseTrigger, l.gameoverTrigger, l.victoryTrigger) = (Create<OnTriggerInteraction>(), Create<OnTriggerInteraction>(), Create<OnTriggerInteraction>());
		});
		// The loader stays off for the first step and runs from the second.
		loader.enabled = false;
		Host.Step();
		loader.enabled = true;
		Host.Step();
		Assert.Equal(JELastLevelPlayed.LastLevelPlayed.Survival, JELastLevelPlayed.lastLevel);
		SniperMouse sniper = SniperMouse.Singleton;
		// The sniper from the Controls scene moves to the spot and takes the loader's view limits.
		Assert.Equal((spot.transform.position, -30f, 30f, -10f, 20f), (sniper.transform.position, sniper.minimumX, sniper.maximumX, sniper.minimumY, sniper.maximumY));
		// The Controls scene's SniperHealth object is reparented under the placer and recorded on
		// the disabled holder.
		Assert.Same(placer.transform, holder.healthHolder.transform.parent);
		Assert.Equal("SniperHealth", holder.healthHolder.name);
		Transform menus = GameObject.Find("SceneGameLogic_Menus").transform;
		Assert.Equal(("UI_Camera", Vector3.zero), (menus.parent.name, menus.localPosition));
		Click(GameObject.Find("Pause").GetComponent<ButtonClicked>());
		loader.gameoverTrigger.OnTrigger(true);
		loader.victoryTrigger.OnTrigger(true);
		// All three menus were built inactive, so each must have been opened by the click or its
		// trigger.
		Assert.All(new[] { "01 Prefab_Pause", "02 Prefab_GameOver", "03 Prefab_Victory" }, name => Assert.True(menus.Search(name).gameObject.activeSelf));
		Assert.DoesNotContain(Host.Log, line => line.StartsWith("Exception") || line.StartsWith("Error"));
	}
}
