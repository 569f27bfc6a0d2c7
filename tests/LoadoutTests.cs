/*
 * Tests the loadout screens, where item, skill and weapon icons are dragged between a shelf and
 * numbered slots, along with the weapon assign buttons and the front-menu card. Icons start
 * parented to a shelf that is their drag owner. Slots carry a replaceable drop container and a
 * collider, so a simulated NGUI press, drag and release can pick a slot through UICamera.lastHit.
 * After a host step, each slot restores its saved choice from PlayerPrefs by pulling the matching
 * icon onto itself, and it writes the current choice back when the icon changes. Each test clears
 * the static registry it relies on before building its objects.
 */
using UnityEngine;
using Xunit;
using Item = GlobalStatistics.JEItem;
using Kind = GlobalStatistics.JEItem.UsableItems;
using Skill = GlobalStatistics.JESkill.Skills;
using Stats = JEGUIWeaponStatisticsDisplay.WeaponStatistics;
using Weapon = GlobalStatistics.JEWeapon.Weapons;

public class LoadoutTests : EngineTest
{
	static T Icon<T>(GameObject shelf, System.Action<T> setUp) where T : Component
	{
		T icon = Make(setUp);
		JEDragDropItem drag = icon.gameObject.AddComponent<JEDragDropItem>();
		// Both owner and current owner point at the shelf, so a drop that misses every slot sends
		// the icon back there.
		drag.owner = drag.currentOwner = shelf;
		icon.transform.parent = shelf.transform;
		return icon;
	}

	static T Slot<T>(System.Action<T> setUp) where T : Component
	{
		T slot = Make(setUp);
		// allowReplace lets a second icon dropped on a filled slot push the first one out. The
		// collider lets the release raycast hit the slot.
		slot.gameObject.AddComponent<DragDropContainer>().allowReplace = true;
		slot.gameObject.AddComponent<BoxCollider>();
		return slot;
	}

	/// <summary>The player presses the icon, drags it and lets go over the slot (null: over nothing).</summary>
	static void Drop(Component icon, Component slot)
	{
		Vector3 at = icon.transform.localPosition;
		icon.SendMessage("OnPress", true);
		icon.SendMessage("OnDrag", new Vector2(3f, 4f));
		// Dragging must move the icon by the same delta in local space, before the drop is
		// resolved.
		Assert.Equal(at + new Vector3(3f, 4f, 0f), icon.transform.localPosition);
		// A null collider stands for releasing over empty space.
		UICamera.lastHit = new RaycastHit { collider = slot == null ? null : slot.GetComponent<Collider>() };
		icon.SendMessage("OnPress", false);
	}

	static JEWeaponAssign Assigner(Weapon weapon)
	{
		var assign = Create<JEWeaponAssign>();
		assign.weapon = weapon;
		assign.assignButton = Create<ButtonClicked>();
		assign.unassignButton = Create<ButtonClicked>();
		assign.onAssignment = Trig();
		assign.onUnAssignment = Trig();
		return assign;
	}

	[Fact]
	public void ItemSlotRestoresSavesAndCounts()
	{
		JEGUISelectItemSlot.guiSelectItems.Clear();
		GlobalStatistics.allItems[Kind.Grenade] = new Item { itemType = Kind.Grenade };
		PlayerPrefs.SetInt("totItemsGrenade", 2);
		PlayerPrefs.SetString("selectItemSlot1", "Grenade");
		var shelf = new GameObject();
		var icon = Icon<JEGUISelectItem>(shelf, i => i.itemType = Kind.Grenade);
		var slot = Slot<JEGUISelectItemSlot>(s => { s.itemSlot = 1; s.carryVsTotal = Create<UILabel>(); });
		var info = Create<JEGUISelectItemInfo>();
		info.itemType = Kind.Grenade;
		info.totalAmount = Create<UILabel>();
		Host.Step();
		// Restoring from "selectItemSlot1" pulls the grenade icon onto the slot without any drag.
		Assert.Same(slot.transform, icon.transform.parent);
		Assert.Equal("2/3", slot.carryVsTotal.text);
		Assert.Equal("2", info.totalAmount.text);
		// Taking the icon off the slot empties the slot. After the next step, the saved choice is
		// cleared and the count shows 0/0.
		icon.transform.parent = shelf.transform;
		Host.Step();
		Assert.Equal("", PlayerPrefs.GetString("selectItemSlot1"));
		Assert.Equal("0/0", slot.carryVsTotal.text);
	}

	[Fact]
	public void PlayerDragsItemsIntoSlotAndBack()
	{
		JEGUISelectItemSlot.guiSelectItems.Clear();
		var shelf = new GameObject();
		var grenade = Icon<JEGUISelectItem>(shelf, i => i.itemType = Kind.Grenade);
		var bait = Icon<JEGUISelectItem>(shelf, i => i.itemType = Kind.Bait);
		var slot = Slot<JEGUISelectItemSlot>(s => { s.itemSlot = 1; s.carryVsTotal = Create<UILabel>(); });
		Host.Step();
		Drop(grenade, slot);
		Host.Step();
		Assert.Same(slot.transform, grenade.transform.parent);
		// A dropped icon is snapped to the slot's origin.
		Assert.Equal(Vector3.zero, grenade.transform.localPosition);
		Assert.Equal("Grenade", PlayerPrefs.GetString("selectItemSlot1"));
		// Dropping the icon back onto its own slot leaves it there.
		Drop(grenade, slot);
		Assert.Same(slot.transform, grenade.transform.parent);
		Assert.Equal(Vector3.zero, grenade.transform.localPosition);
		// Because replacing is allowed, the bait takes the slot and the grenade goes back to the
		// shelf.
		Drop(bait, slot);
		Assert.Same(shelf.transform, grenade.transform.parent);
		Assert.Same(slot.transform, bait.transform.parent);
		Drop(bait, null);
		Assert.Same(shelf.transform, bait.transform.parent);
	}

	[Fact]
	public void SkillSlotRestoresAndSaves()
	{
		JEGUISelectSkillSlot.guiSelectSkills.Clear();
		PlayerPrefs.SetString("selectSkillSlot2", "SlowMotion");
		var shelf = new GameObject();
		var slot = Slot<JEGUISelectSkillSlot>(s => s.skillSlot = 2);
		var slow = Icon<JEGUISelectSkill>(shelf, s => s.skillType = Skill.SlowMotion);
		var extra = Icon<JEGUISelectSkill>(shelf, s => s.skillType = Skill.ExtraBullets);
		Host.Step();
		Assert.Same(slot.transform, slow.transform.parent);
		Drop(extra, slot);
		Host.Step();
		// The saved skill follows the icon that now sits in slot 2, replacing the SlowMotion
		// choice that was restored.
		Assert.Equal("ExtraBullets", PlayerPrefs.GetString("selectSkillSlot2"));
	}

	[Fact]
	public void WeaponSlotsRestoreSaveAndValidate()
	{
		JEGUISelectWeaponSlot.guiSelectWeapons.Clear();
		PlayerPrefs.SetString("selectedWeaponSlot0", "Hunter");
		var shelf = new GameObject();
		var hunter = Icon<JEGUISelectWeapon>(shelf, w => w.weaponType = Weapon.Hunter);
		var old = Icon<JEGUISelectWeapon>(shelf, w => w.weaponType = Weapon.OldGun);
		var first = Slot<JEGUISelectWeaponSlot>(s => s.weaponSlot = 0);
		var second = Slot<JEGUISelectWeaponSlot>(s => s.weaponSlot = 1);
		var set = Create<JEWeaponSet>();
		set.onValid = Trig();
		set.onInvalid = Trig();
		Host.Step();
		Assert.Same(first.transform, hunter.transform.parent);
		// With only slot 0 filled, the set is invalid and only onInvalid fires.
		Assert.True(On(set.onInvalid));
		Assert.False(On(set.onValid));
		Host.Step();
		Drop(old, first);
		// Three frames pass so the replaced Hunter has time to return to the shelf before the
		// checks.
		for (int frame = 0; frame < 3; frame++)
			Host.Step();
		Assert.Same(first.transform, old.transform.parent);
		Assert.Same(shelf.transform, hunter.transform.parent);
		Assert.Equal("OldGun", PlayerPrefs.GetString("selectedWeaponSlot0"));
		Drop(hunter, second);
		Host.Step();
		Assert.Equal("Hunter", PlayerPrefs.GetString("selectedWeaponSlot1"));
		// Filling the second slot makes the set valid.
		Assert.True(On(set.onValid));
	}

	[Fact]
	public void WeaponSlotRestoresAgainWhenTheSelectionSceneLoadsAgain()
	{
		JEGUISelectWeaponSlot.guiSelectWeapons.Clear();
		PlayerPrefs.SetString("selectedWeaponSlot0", "Hunter");
		JEGUISelectWeapon hunter = null;
		JEGUISelectWeaponSlot slot = null;
		// The callback rebuilds the scene's icon and slot on each load, so the second pass checks
		// that restoring works against fresh objects.
		Host.AddLevel("Weapons", () =>
		{
			hunter = Icon<JEGUISelectWeapon>(new GameObject(), w => w.weaponType = Weapon.Hunter);
			slot = Slot<JEGUISelectWeaponSlot>(s => s.weaponSlot = 0);
		});
		for (int load = 0; load < 2; load++)
		{
			Application.LoadLevel("Weapons");
			Host.Steps(2);
			Assert.Same(slot.transform, hunter.transform.parent);
		}
	}

	[Fact]
	public void AssignUnassignsTheSlotsOthers()
	{
		JEWeaponAssign.weaponAssigners.Clear();
		JEWeaponAssign hunter = Assigner(Weapon.Hunter), old = Assigner(Weapon.OldGun);
		Host.Step();
		Click(hunter.assignButton);
		Assert.Equal("Hunter", PlayerPrefs.GetString("selectedWeaponSlot0"));
		// Assigning one weapon to slot 0 fires onUnAssignment on the other assigner, because they
		// share the slot.
		Assert.True(On(hunter.onAssignment) && On(old.onUnAssignment));
		Assert.False(On(old.onAssignment) || On(hunter.onUnAssignment));
		Click(hunter.unassignButton);
		Assert.Equal("", PlayerPrefs.GetString("selectedWeaponSlot0"));
		Assert.True(On(hunter.onUnAssignment));
	}

	[Fact]
	public void AssignersOfAReloadedSceneReplaceTheOldOnes()
	{
		JEWeaponAssign.weaponAssigners.Clear();
		JEWeaponAssign hunter = null, old = null;
		Host.AddLevel("Weapons", () => { hunter = Assigner(Weapon.Hunter); old = Assigner(Weapon.OldGun); });
		for (int load = 0; load < 2; load++)
		{
			Application.LoadLevel("Weapons");
			Host.Step();
		}
		// After the second load, the assigner list under slot key "0" holds only the new scene's
		// two assigners.
		Assert.Equal(new[] { hunter, old }, JEWeaponAssign.weaponAssigners["0"]);
	}

	[Fact]
	public void FrontMenuUsesTheHighestBoughtLevel()
	{
		PlayerPrefs.SetString("selectedWeaponSlot0", "Hunter");
		// The bought HuntingRifle_LVL1 is higher in the card's list than Hunter, so the card
		// replaces the saved Hunter with it.
		PlayerPrefs.SetInt("weaponBoughtHuntingRifle_LVL1", 1);
		GlobalStatistics.AllaMynt = 3000;
		var manager = Create<JEWeaponMenuManager>();
		manager.onUpgraded = Trig();
		manager.onInfo = Trig();
		JEWeaponAssign assign = Assigner(Weapon.None);
		var display = assign.gameObject.AddComponent<JEGUIWeaponStatisticsDisplay>();
		display.bars = new[] { Create<UISlider>() };
		display.statistics.Add(new Stats { weapon = Weapon.HuntingRifle_LVL1, values = new[] { 0.5f } });
		JEWeaponFrontMenu card = assign.gameObject.AddComponent<JEWeaponFrontMenu>();
		card.infoButton = Create<ButtonClicked>();
		card.upgradeButton = Create<ButtonClicked>();
		card.weapons.AddRange(new[] { Weapon.Hunter, Weapon.HuntingRifle_LVL1, Weapon.OldGun });
		Host.Step();
		Assert.Equal("HuntingRifle_LVL1", PlayerPrefs.GetString("selectedWeaponSlot0"));
		Assert.Equal(0.5f, display.bars[0].value);
		Click(card.upgradeButton);
		// The upgrade takes 2500 of the 3000 coins and moves slot 0 to OldGun, the next weapon in
		// the card's list.
		Assert.Equal(500, GlobalStatistics.AllaMynt);
		Assert.Equal("OldGun", PlayerPrefs.GetString("selectedWeaponSlot0"));
		Click(card.infoButton);
		Assert.True(On(manager.onUpgraded) && On(manager.onInfo));
	}

	[Fact]
	public void SurfaceSpawnsTheDroppedItem()
	{
		var surface = Create<JEDragDropSurface>();
		var item = Create<JEDragDropItem>();
		item.prefab = new GameObject();
		UICamera.lastHit = new RaycastHit { point = new Vector3(1, 0, 2) };
		surface.SendMessage("OnDrop", item.gameObject);
		Host.Step();
		Assert.Equal(new Vector3(1, 0, 2), surface.transform.GetChild(0).position);
		// The dragged item is destroyed once its prefab has been spawned under the surface at the
		// hit point.
		Assert.True(item == null);
	}

	[Fact]
	public void ItemBinderRegistersAndHides()
	{
		var binder = Make<JEGUIItemBinder>(b =>
		{
			b.usage = Item.UsageForm.ThrowArc;
			b.itemNbrLabel = Create<UILabel>();
			b.itemButtonSelection = Create<ButtonClicked>();
		});
		// The binder registers under its usage form as soon as it is made, and it hides its own
		// object.
		Assert.Contains(binder, GlobalStatistics.itemBinders[Item.UsageForm.ThrowArc]);
		Assert.False(binder.gameObject.activeSelf);
	}
}
