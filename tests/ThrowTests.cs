using UnityEngine;
using Xunit;
using Item = GlobalStatistics.JEItem;

public class ThrowTests : EngineTest
{
	static void Near(Vector3 expected, Vector3 actual)
	{
		Assert.True((expected - actual).magnitude < 0.001f, actual.ToString());
	}

	[Fact]
	public void ItemButtonThrowsTheSelectedItemAlongTheCurveToTheAimAndItLands()
	{
		GlobalStatistics.allItems.Clear();
		GlobalStatistics.itemBinders.Clear();
		GlobalStatistics.selectedItems = new Item[3];
		var ground = Create<BoxCollider>("Ground");
		ground.size = new Vector3(100f, 1f, 100f);
		ground.transform.position = new Vector3(0f, -0.5f, 0f);
		Globals.RegisterTerrain(ground.gameObject);
		Create<SniperScope>().useTouch = false;
		var mouse = Create<SniperMouse>();
		mouse.enabled = false;
		mouse.minimumY = -20f;
		mouse.maximumY = 30f;
		var fired = new GameObject("Fired");
		fired.SetActive(false);
		var prefab = Create<SphereCollider>("Grenade");
		prefab.radius = 0.25f;
		prefab.transform.position = new Vector3(1000f, 0f, 0f);
		prefab.gameObject.AddComponent<Rigidbody>().useGravity = false;
		var reacts = prefab.gameObject.AddComponent<OnTriggerInteraction>();
		reacts.activate = new Object[] { fired };
		reacts.actionTrigger.Add(Globals.AffectingAction.Throw);
		var grenade = new Item { itemType = Item.UsableItems.Grenade, usage = Item.UsageForm.ThrowArc, throwItem = prefab.gameObject, itemsOnLevel = 2 };
		var bait = new Item { itemType = Item.UsableItems.Bait, itemsOnLevel = 2 };
		GlobalStatistics.allItems[grenade.itemType] = grenade;
		GlobalStatistics.allItems[bait.itemType] = bait;
		GlobalStatistics.selectedItems[0] = grenade;
		var binderObject = new GameObject("ItemBinder");
		binderObject.SetActive(false);
		var binder = binderObject.AddComponent<JEGUIItemBinder>();
		binder.usage = Item.UsageForm.ThrowArc;
		binder.itemNbrLabel = Create<UILabel>("Label", binderObject.transform);
		binder.itemButtonSelection = Create<ButtonClicked>("Button", binderObject.transform);
		binderObject.SetActive(true);
		var thrower = Create<SniperItemThrower>();
		thrower.arcAnimation = new GameObject("Arc");
		thrower.throwFromLocation = new GameObject("Hand");
		thrower.throwCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.5f, 1f), new Keyframe(1f, 0f));
		thrower.startSpeedOnDistance = new AnimationCurve(new Keyframe(0f, 5f));
		thrower.heightFactorOnDistance = new AnimationCurve(new Keyframe(0f, 4f));
		thrower.speedCurve = new AnimationCurve(new Keyframe(0f, 1f));

		GlobalStatistics.DisableAllNonSelectedItems();
		Assert.Equal(0, bait.itemsOnLevel);
		Assert.True(binderObject.activeSelf);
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
}
