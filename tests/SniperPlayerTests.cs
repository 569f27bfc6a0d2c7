/*
 * Tests the sniper player: FPS movement on the grid from keys and a touch joystick, and blocking
 * by squares, walls and enemies. It also covers the heart display driven by a health component,
 * and talents that write their saved level's values into the scope, weapon and global modifiers.
 * Player builds a fresh grid and sniper view, then turns the view 90° so forward motion runs along
 * +x. Hearts builds a heart prefab whose half trigger shows a child image.
 */
using UnityEngine;
using Xunit;
using System.Reflection;
using Item = GlobalStatistics.JEItem.UsableItems;
using Talents = Globals.Talents;

public class SniperPlayerTests : EngineTest
{
	static FPSMovementController Player()
	{
		// Clears static grid references so the new grid manager is the one in use.
		GridManager.ClearAllStaticReferences();
		Create<GridManager>();
		SniperMouse mouse = SniperViewTests.Mouse();
		FPSMovementController player = mouse.gameObject.AddComponent<FPSMovementController>();
		player.transform.position = new Vector3(0.5f, 0f, 0.5f);
		player.touchControllerMovement = Create<UIJoystick>();
		// No head bob keeps the height exact for the y asserts.
		player.headBobFactor = 0f;
		Host.Step();
		SniperMouse.AddRotation(90f, 0f);
		return player;
	}

	static void Push(UIJoystick stick)
	{
		stick.SendMessage("OnPress", true);
		stick.SendMessage("OnDrag", new Vector2(0f, 0.2f));
	}

	/// <summary>
	/// Returns the x distance moved over the given frames.
	/// </summary>
	static float Run(FPSMovementController player, int frames)
	{
		float x = player.transform.position.x;
		Host.Steps(frames);
		return player.transform.position.x - x;
	}

	[Fact]
	public void KeysAndStickMoveAlongViewAcceleratingSlowerBackwardsOnGround()
	{
		var ground = Create<TerrainBinder>();
		// The boxes are 1 tall, so the first has its top at y = 2 and the second has its top at
		// 2.5 from x = 1.5 onward.
		foreach (Vector3 box in new[] { new Vector3(0f, 1.5f, 0f), new Vector3(51.5f, 2f, 0f) })
		{
			BoxCollider part = Create<BoxCollider>("Ground", ground.transform);
			part.transform.position = box;
			part.size = new Vector3(100f, 1f, 100f);
		}
		FPSMovementController player = Player();
		Assert.Equal(2f, player.transform.position.y);
		Host.SetKey(KeyCode.W, true);
		// The first W frame moves 0.0033, and after acceleration movement caps at 0.1 per frame.
		Assert.Equal(0.0033f, Run(player, 1), 4);
		Run(player, 40);
		Assert.Equal(0.1f, Run(player, 1), 3);
		Host.SetKey(KeyCode.W, false);
		// After release the player coasts 0.2 to 0.3 and stops, with z unchanged at 0.5.
		Assert.InRange(Run(player, 10), 0.2f, 0.3f);
		Assert.Equal(0f, Run(player, 1));
		Assert.Equal(0.5f, player.transform.position.z, 3);
		Host.SetKey(KeyCode.S, true);
		Run(player, 40);
		// Backward movement peaks at -0.033, one third of the forward speed.
		Assert.Equal(-0.033f, Run(player, 1), 3);
		Host.SetKey(KeyCode.S, false);
		Host.Steps(10);
		Push(player.touchControllerMovement);
		// A 0.2 joystick drag gives the full 0.1 at once, and by now the player stands on the
		// higher box.
		Assert.Equal(0.1f, Run(player, 1), 3);
		Assert.Equal(2.5f, player.transform.position.y);
	}

	[Theory]
	[InlineData(0, 2f)]
	[InlineData(1, 1.5f)]
	[InlineData(2, 1.5f)]
	public void BlockedSquaresWallsAndEnemiesStopThePlayer(int blocker, float limit)
	{
		FPSMovementController player = Player();
		// The square spans x from 2 to 3. A blocked square stops the player at 2, and walls and
		// enemies stop it at 1.5, up to 0.11 short.
		var at = new Vector3(2.5f, 0f, 0.5f);
		if (blocker == 0)
			GridManager.Singleton.BlockLocation(new ActionBase.BlockedLocation(at), false);
		else if (blocker == 1)
			GridManager.Singleton.AddWall(at, player.gameObject);
		else
			GridManager.AddObject(Globals.TargetType.Enemy, new GameObject { transform = { position = at } }, 0.5f);
		Push(player.touchControllerMovement);
		Host.Steps(60);
		Assert.InRange(player.transform.position.x, limit - 0.11f, limit + 0.001f);
	}

	static SniperHealth Hearts(float health)
	{
		JEHideHealth.HealthVisible = true;
		var heart = new GameObject("Heart");
		heart.SetActive(false);
		var image = new GameObject("Image") { transform = { parent = heart.transform } };
		image.SetActive(false);
		var half = heart.AddComponent<SniperHeartBinder>().onHalf = heart.AddComponent<OnTriggerInteraction>();
		half.activate = new Object[] { image };
		SniperHealth hearts = Create<SniperHealth>();
		hearts.heartPrefab = heart;
		hearts.healthBase = Create<HealthBase>();
		hearts.healthBase.MaxHealth = hearts.healthBase.CurrentHealth = health;
		Host.Step();
		return hearts;
	}

	static string States(SniperHealth hearts)
	{
		string s = "";
		foreach (SniperHeartBinder heart in hearts.GetComponentsInChildren<SniperHeartBinder>(true))
			s += heart.gameObject.activeSelf ? heart.currentState.ToString() : "-";
		return s;
	}

	[Fact]
	public void HeartsShowHealthTurnHalfOrBrokenAndHide()
	{
		SniperHealth hearts = Hearts(3f);
		Assert.Equal("000", States(hearts));
		hearts.healthBase.Damage(0.5f);
		Host.Step();
		// Taking 0.5 damage puts the last heart in state 1 and shows its image.
		Assert.Equal("001", States(hearts));
		Assert.True(hearts.transform.GetChild(2).GetChild(0).gameObject.activeSelf);
		hearts.healthBase.Damage(1.2f);
		Host.Step();
		// Another 1.2 leaves 1.3 health, and the expected states are 0, 2, 2.
		Assert.Equal("022", States(hearts));
		var hide = new GameObject("Hide");
		hide.SetActive(false);
		hide.AddComponent<JEHideHealth>().visible = false;
		hide.SetActive(true);
		Host.Step();
		// Enabling a JEHideHealth with visible false hides every heart.
		Assert.Equal("---", States(hearts));
	}

	[Theory]
	[InlineData(Talents.FasterBullets, 1, "bulletSpeedFactor", 3f)]
	[InlineData(Talents.Balance, 2, "balanceModifier", 2f)]
	[InlineData(Talents.Balance, 2, "shakeAmount", 9f)]
	[InlineData(Talents.Bullets, 1, "WeaponRecoveryFactor", 3f)]
	[InlineData(Talents.SwiftHands, 1, "ReloadSpeedFactor", 3f)]
	[InlineData(Talents.Damage, 1, "DamageFactor", 3f)]
	[InlineData(Talents.Damage, 1, "shot", 3f)]
	[InlineData(Talents.PiercingBullets, 1, "PiercingAbility", 3f)]
	[InlineData(Talents.Grip, 1, "recoilFactor", 3f)]
	[InlineData(Talents.Luck, 1, "criticalStrikeChance", 3f)]
	[InlineData(Talents.PowerCharge, 1, "chargeModifier", 3f)]
	[InlineData(Talents.XPBonus, 1, "xp", 3f)]
	[InlineData(Talents.Coins, 1, "coins", 3f)]
	[InlineData(Talents.Talented, 1, "skills", 3f)]
	[InlineData(Talents.Talented, 5, "bulletExtra", 2f)]
	[InlineData(Talents.Backpack, 1, "items", 12f)]
	[InlineData(Talents.Backpack, 5, "items", 9f)]
	[InlineData(Talents.Health, 1, "hearts", 3f)]
	public void TalentAppliesValueOfSavedLevel(Talents talent, int level, string target, float expected)
	{
		// These statics carry over between tests, so they are reset to 1 and 0.
		GlobalStatistics.XPModifier = JECoinSpawn.nbrCoinsModifier = JEGUISkillBinder.RecoverModifier = 1f;
		JEGUISkillBinder.skillBulletExtra = 0;
		GlobalStatistics.allItems.Clear();
		GlobalStatistics.allItems[Item.Grenade] = new GlobalStatistics.JEItem { itemType = Item.Grenade, mayCarry = 4 };
		PlayerPrefs.SetInt("talent" + talent, level);
		SniperScope scope = Create<SniperScope>();
		SniperWeapon weapon = Create<SniperWeapon>();
		Hearts(1f);
		var go = new GameObject("Talent");
		go.SetActive(false);
		SniperTalent t = go.AddComponent<SniperTalent>();
		t.talent = talent;
		// The saved level picks from these lists. Level 1 gives 3, and level 2 gives 2 and extra
		// 9, which matches the Balance rows.
		t.values.AddRange(new[] { 1f, 3f, 2f });
		t.extraValues.AddRange(new[] { 7f, 8f, 9f });
		go.SetActive(true);
		Host.Step();
		// The hearts case counts hearts in state 0, since splitting on '0' gives one more piece
		// than there are zeros.
		Assert.Equal(expected, target switch
		{
			"xp" => GlobalStatistics.XPModifier,
			"coins" => JECoinSpawn.nbrCoinsModifier,
			"skills" => JEGUISkillBinder.RecoverModifier,
			"bulletExtra" => JEGUISkillBinder.skillBulletExtra,
			"items" => GlobalStatistics.allItems[Item.Grenade].ItemsMayCarry,
			"hearts" => States(SniperHealth.Current).Split('0').Length - 1,
			"shot" => (float)typeof(SniperWeapon).GetField("shotDamage", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(weapon),
			_ => (float)typeof(SniperScope).GetField(target).GetValue(scope),
		});
	}
}
