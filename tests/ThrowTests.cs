/*
 * Tests item throwing from the HUD. Level builds flat ground, a camera, the scope, a frozen mouse,
 * a grenade prefab and a binder with its button and label, then returns the thrower. The grenade,
 * binder and fired fields carry that setup into the tests. A throw is started by a button click or
 * by touch press, drag and release. Each test then checks the goal point, the flight along the
 * curves, the landing and the item count.
 */
using UnityEngine;
using Xunit;
using Item = GlobalStatistics.JEItem;

public class ThrowTests : EngineTest
{
	/// <summary>
	/// The message shows the actual vector when the distance exceeds 0.001.
	/// </summary>
	static void Near(Vector3 expected, Vector3 actual)
	{
		Assert.True((expected - actual).magnitude < 0.001f, actual.ToString());
	}

	Item grenade;
	JEGUIItemBinder binder;
	GameObject fired;

	/// <summary>A level with ground, a camera, the scope, a grenade in the first slot and the HUD's item thrower and binder.</summary>
	SniperItemThrower Level(bool touch)
	{
		// These global collections are static, so they are emptied before each level is built.
		GlobalStatistics.allItems.Clear();
		GlobalStatistics.itemBinders.Clear();
		GlobalStatistics.selectedItems = new Item[3];
		var ground = Create<BoxCollider>("Ground");
		// A 100 by 1 by 100 box centred at y = -0.5 puts the ground's top at y = 0.
		ground.size = new Vector3(100f, 1f, 100f);
		ground.transform.position = new Vector3(0f, -0.5f, 0f);
		Globals.RegisterTerrain(ground.gameObject);
		Create<Camera>("Camera").gameObject.tag = "MainCamera";
		var scope = Create<SniperScope>();
		scope.useTouch = touch;
		var mouse = Create<SniperMouse>();
		// The mouse is disabled so the view cannot move during a throw; its pitch range is -20 to
		// 30.
		mouse.enabled = false;
		mouse.minimumY = -20f;
		mouse.maximumY = 30f;
		fired = new GameObject("Fired");
		fired.SetActive(false);
		var prefab = Create<SphereCollider>("Grenade");
		prefab.radius = 0.25f;
		prefab.transform.position = new Vector3(1000f, 0f, 0f);
		// Gravity is off, so the positions checked below come from the thrower's curves alone.
		prefab.gameObject.AddComponent<Rigidbody>().useGravity = false;
		// The prefab reacts to the Throw action by activating Fired, which shows that a throw
		// reached the item.
		var reacts = prefab.gameObject.AddComponent<OnTriggerInteraction>();
		reacts.activate = new Object[] { fired };
		reacts.actionTrigger.Add(Globals.AffectingAction.Throw);
		// The grenade and bait each start with 2 items. Only the grenade is selected, so
		// DisableAllNonSelectedItems zeroes the bait.
		grenade = new Item { itemType = Item.UsableItems.Grenade, usage = Item.UsageForm.ThrowArc, throwItem = prefab.gameObject, itemsOnLevel = 2 };
		var bait = new Item { itemType = Item.UsableItems.Bait, itemsOnLevel = 2 };
		GlobalStatistics.allItems[grenade.itemType] = grenade;
		GlobalStatistics.allItems[bait.itemType] = bait;
		GlobalStatistics.selectedItems[0] = grenade;
		var binderObject = new GameObject("ItemBinder");
		// The binder object stays inactive until its label and button are assigned.
		binderObject.SetActive(false);
		binder = binderObject.AddComponent<JEGUIItemBinder>();
		binder.usage = Item.UsageForm.ThrowArc;
		binder.itemNbrLabel = Create<UILabel>("Label", binderObject.transform);
		binder.itemButtonSelection = Create<ButtonClicked>("Button", binderObject.transform);
		binderObject.SetActive(true);
		var thrower = Create<SniperItemThrower>();
		thrower.sniperScope = scope;
		thrower.arcAnimation = new GameObject("Arc");
		thrower.arcAnimation.SetActive(false);
		thrower.trajectory = thrower.arcAnimation.AddComponent<TrajectoryRenderer>();
		thrower.throwFromLocation = new GameObject("Hand");
		// Height follows 0, then 1 at the midpoint, then 0. The start speed is a constant 5, the
		// height factor 4 and the speed factor 1.
		thrower.throwCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.5f, 1f), new Keyframe(1f, 0f));
		thrower.startSpeedOnDistance = new AnimationCurve(new Keyframe(0f, 5f));
		thrower.heightFactorOnDistance = new AnimationCurve(new Keyframe(0f, 4f));
		thrower.speedCurve = new AnimationCurve(new Keyframe(0f, 1f));
		GlobalStatistics.DisableAllNonSelectedItems();
		Assert.Equal(0, bait.itemsOnLevel);
		return thrower;
	}

	[Fact]
	public void ItemButtonThrowsTheSelectedItemAlongTheCurveToTheAimAndItLands()
	{
		var thrower = Level(false);
		Assert.True(binder.gameObject.activeSelf);
		// A click spends one grenade and aims it 5 units ahead, the constant start speed. After
		// 0.5 s it is at (0, 4, 2.5): half the distance and at the curve's peak times the height
		// factor of 4. After 2 s it rests at y = 0.25, its radius above the ground.
		binder.itemButtonSelection.SendMessage("OnClick");
		Assert.Equal(1, grenade.itemsOnLevel);
		Assert.True(fired.activeSelf);
		GameObject thrown = thrower.thrownObjs[0].obj;
		Near(new Vector3(0f, 0f, 5f), thrower.thrownObjs[0].goal);
		Host.Steps(5, 0.1f);
		Assert.Equal("1", binder.itemNbrLabel.text);
		Near(new Vector3(0f, 4f, 2.5f), thrown.transform.position);
		Host.Steps(15, 0.1f);
		Assert.Empty(thrower.thrownObjs);
		Near(new Vector3(0f, 0.25f, 4.5f), thrown.transform.position);
		Assert.DoesNotContain(Host.Log, l => l.StartsWith("Exception"));
	}

	[Fact]
	public void ByTouchPressingAnItemDraggingAndReleasingThrowsItToTheGroundPointDragged()
	{
		var thrower = Level(true);
		ButtonClicked button = binder.itemButtonSelection;
		// The touch starts at the bottom centre of the screen, moves up 2 pixels for one frame,
		// holds, and is released; the goal ends 6 units ahead.
		UICamera.currentTouch = new UICamera.MouseOrTouch { pos = new Vector2(Screen.width / 2f, 0f) };
		button.SendMessage("OnPress", true);
		Host.Step();
		UICamera.currentTouch.delta = new Vector2(0f, 2f);
		Host.Step();
		UICamera.currentTouch.delta = Vector2.zero;
		Host.Step();
		button.SendMessage("OnPress", false);
		Host.Step();
		Assert.Equal(1, grenade.itemsOnLevel);
		Near(new Vector3(0f, 0f, 6f), thrower.thrownObjs[0].goal);
		GameObject thrown = thrower.thrownObjs[0].obj;
		Host.Steps(20, 0.1f);
		Assert.Empty(thrower.thrownObjs);
		Assert.True((thrown.transform.position - new Vector3(0f, 0f, 6f)).magnitude < 1f, thrown.transform.position.ToString());
		Assert.DoesNotContain(Host.Log, l => l.StartsWith("Exception"));
	}

	[Fact]
	public void ATouchAimDraggedBackBelowTheRangeAndReleasedThrowsNothingAndGivesTheScopeItsAimBack()
	{
		var thrower = Level(true);
		ButtonClicked button = binder.itemButtonSelection;
		// Dragging up takes aim away from the scope. Dragging back down by the same amount and
		// releasing keeps both grenades, throws nothing, and hands aim back with throwItem
		// cleared.
		Host.Step();
		UICamera.currentTouch = new UICamera.MouseOrTouch { pos = new Vector2(Screen.width / 2f, 0f) };
		button.SendMessage("OnPress", true);
		Host.Step();
		UICamera.currentTouch.delta = new Vector2(0f, 2f);
		Host.Step();
		Assert.False(thrower.sniperScope.enableAim);
		UICamera.currentTouch.delta = new Vector2(0f, -2f);
		Host.Step();
		UICamera.currentTouch.delta = Vector2.zero;
		button.SendMessage("OnPress", false);
		Host.Steps(2, 0.1f);
		Assert.Equal(2, grenade.itemsOnLevel);
		Assert.Empty(thrower.thrownObjs);
		Assert.True(thrower.sniperScope.enableAim);
		Assert.False(thrower.sniperScope.throwItem);
	}
}
