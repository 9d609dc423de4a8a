/*
 * Plays the inventory on the island through clicks on the inventory button, its slots, the drop
 * and unequip buttons and the rune holding the equipped item, and checks where each item ends up:
 * in a slot, lying in the world, or in the rune with its spell values copied to the four element
 * spells. A click on an occupied slot selects it and a second click equips it. Further tests cover
 * a full inventory, selection changes, and the swap, place and drag calls made directly on
 * Inventory.
 */
using UnityEngine;
using Xunit;

public class InventoryTests
{
	static Inventory inv { get { return Inventory.Instance; } }

	static Item item(string name)
	{
		return Play.find(name).GetComponent<Item>();
	}

	static InventorySlot slot(int i)
	{
		return inv.inventorySlots[i];
	}

	static string sprite(InventorySlot s)
	{
		// The clip the slot's sprite was last told to play marks selection: inventoryslot_active
		// when selected, inventoryslot otherwise.
		return s.GetComponent<tk2dAnimatedSprite>().currentClip;
	}

	// A copy of the crystal in the world, started.
	static Item copy(float x)
	{
		// Each copy is a clone of the level crystal at its own x on z 11, stepped 0.1 s so it has
		// started before use.
		GameObject go = (GameObject)Object.Instantiate(Play.find("crystal"), new Vector3(x, 0, 11), Quaternion.identity);
		Host.Step(0.1f);
		return go.GetComponent<Item>();
	}

	/// <summary>
	/// An item lying loose: layer 0, no parent, at the given position, slot index -1, collider on
	/// and glimmer visible; a stored item is the reverse, on layer 8 under its slot with glimmer
	/// off.
	/// </summary>
	static void inWorld(Item it, Vector3 at)
	{
		Assert.Equal(0, it.gameObject.layer);
		Assert.Null(it.transform.parent);
		Assert.Equal(at, it.transform.position);
		Assert.Equal(-1, it.inventorySlot);
		Assert.True(it.collider.enabled);
		Assert.True(it.glimmerEffect.renderer.enabled);
	}

	[Fact]
	public void inventoryOpensFillsDropsEquipsAndUnequips()
	{
		Play.island();
		GameObject button = Play.find("inventorybutton");
		Item crystal = item("crystal"), feather = item("feather");
		ObjectElement rune = (ObjectElement)CastController.Instance.objectElement;

		Play.click(button);
		Assert.True(inv.isOpen && inv.gameObject.activeSelf);
		Assert.Equal(180, button.transform.eulerAngles.z, 3);

		Assert.True(inv.addInventoryItem(crystal));
		Assert.True(inv.addInventoryItem(feather));
		Assert.Same(crystal, slot(0).itemInSlot);
		Assert.Same(feather, slot(1).itemInSlot);
		Assert.Equal(8, feather.gameObject.layer);
		Assert.Same(slot(1).transform, feather.transform.parent);
		Assert.False(feather.glimmerEffect.renderer.enabled);

		// One click selects slot 1 and shows the drop button; clicking that button lays the
		// feather at the player's position and empties the slot.
		Play.click(slot(1).gameObject);
		Assert.Equal("inventoryslot_active", sprite(slot(1)));
		Assert.True(DropButton.Instance.isVisible && DropButton.Instance.gameObject.activeSelf);
		Play.click(DropButton.Instance.gameObject);
		inWorld(feather, Player.Instance.transform.position);
		Assert.Null(slot(1).itemInSlot);
		Assert.False(DropButton.Instance.gameObject.activeSelf);

		SpellEffect extra = feather.GetComponent<SpellEffect>();
		// Hanging the feather's SpellEffect on the crystal lets the check below see that equipping
		// carries the additional effect over to the enemy spell.
		crystal.GetComponent<SpellEffect>().additionalSpellEffect = extra;
		// The first click selects slot 0 and the second, on the slot already selected, equips the
		// crystal into the rune.
		Play.click(slot(0).gameObject);
		Play.click(slot(0).gameObject);
		Assert.Same(crystal, rune.itemInSlot);
		Assert.Same(extra, inv.elementObjectEnemySpell.additionalSpellEffect);
		Assert.True(rune.isActive);
		Assert.Equal("crystal", rune.elementIdentifier);
		Assert.Null(slot(0).itemInSlot);
		SpellEffect values = crystal.GetComponent<SpellEffect>();
		foreach(SpellEffect e in new[] { inv.elementObjectPlayerSpell, inv.elementObjectEnemySpell, inv.elementObjectAreaSpell, inv.elementObjectPuzzleSpell }) {
			Assert.Equal(new[] { values.freezeChance, values.slowRate, values.directDamage }, new[] { e.freezeChance, e.slowRate, e.directDamage });
		}

		// Clicking the rune shows the unequip button; unequipping puts the crystal back in slot 0
		// with inventorySlot 0 and leaves the rune inactive.
		Play.click(rune.gameObject);
		Assert.True(UnequipButton.Instance.gameObject.activeSelf);
		Play.click(UnequipButton.Instance.gameObject);
		Assert.Same(crystal, slot(0).itemInSlot);
		Assert.Equal(0, crystal.inventorySlot);
		Assert.False(rune.isActive);
		Assert.False(UnequipButton.Instance.gameObject.activeSelf);
		// Put back into its slot, it is equipped again by two presses; now without an additional effect.
		crystal.GetComponent<SpellEffect>().additionalSpellEffect = null;
		Play.click(slot(0).gameObject);
		Play.click(slot(0).gameObject);
		Assert.Same(crystal, rune.itemInSlot);
		Assert.Null(inv.elementObjectEnemySpell.additionalSpellEffect);

		Interface.Instance.spellCircle.gameObject.SetActive(false);
		Play.click(button);
		Assert.False(inv.isOpen || inv.gameObject.activeSelf);
		Assert.Equal(0, button.transform.eulerAngles.z, 3);
		Assert.True(Interface.Instance.spellCircle.gameObject.activeSelf);
	}

	[Fact]
	public void aFullInventoryRefusesItemsAndDropsTheUnequippedOne()
	{
		Play.island();
		Item crystal = item("crystal");
		Item[] more = { item("feather"), copy(-40), copy(-42), copy(-44) };
		Item extra = copy(-46);
		Play.click(Play.find("inventorybutton"));
		inv.addInventoryItem(crystal);
		Play.click(slot(0).gameObject);
		Play.click(slot(0).gameObject);
		// Equipping the crystal freed slot 0, and these four then leave no slot free, so
		// getNextFreeSlot gives -1.
		foreach(Item it in more) {
			Assert.True(inv.addInventoryItem(it));
		}
		Assert.Equal(-1, inv.getNextFreeSlot());

		Vector3 where = extra.transform.position;
		bool added = true;
		// The refused item is reported by a false return and the player's line, and stays where it
		// lay.
		string said = Play.log(() => added = inv.addInventoryItem(extra));
		Assert.False(added);
		Assert.Contains("playerchar: I can't carry more stuff!", said);
		inWorld(extra, where);

		// Unequipping with no free slot drops the crystal at the player's position with the same
		// line, while the feather keeps slot 0.
		Play.click(CastController.Instance.objectElement.gameObject);
		said = Play.log(() => Play.click(UnequipButton.Instance.gameObject));
		Assert.Contains("I can't carry more stuff!", said);
		inWorld(crystal, Player.Instance.transform.position);
		Assert.Same(more[0], slot(0).itemInSlot);
		Assert.False(CastController.Instance.objectElement.isActive);
	}

	[Fact]
	public void onlyASecondReleaseOnTheSelectedSlotEquips()
	{
		Play.island();
		Item crystal = item("crystal"), feather = item("feather");
		Play.click(Play.find("inventorybutton"));
		inv.addInventoryItem(crystal);
		inv.addInventoryItem(feather);

		// Slot 2 is empty, so clicking it selects nothing and shows no drop button.
		Play.click(slot(2).gameObject);
		Assert.False(DropButton.Instance.isVisible);
		Assert.Null(inv.currentlyActiveInventorySlot);

		Play.click(slot(0).gameObject);
		Play.click(slot(1).gameObject);
		Assert.Equal("inventoryslot", sprite(slot(0)));
		Assert.Equal("inventoryslot_active", sprite(slot(1)));
		Assert.Same(slot(1), inv.currentlyActiveInventorySlot);

		// Back on slot 0, the first click only selects it and the rune stays empty; the second
		// equips, resets the sprite and hides the drop button.
		Play.click(slot(0).gameObject);
		Assert.Same(crystal, slot(0).itemInSlot);
		Assert.Null(inv.elementObject.itemInSlot);

		Play.click(slot(0).gameObject);
		Assert.Same(crystal, inv.elementObject.itemInSlot);
		Assert.Equal("inventoryslot", sprite(slot(0)));
		Assert.False(DropButton.Instance.isVisible);
		Assert.Same(feather, slot(1).itemInSlot);
	}

	[Fact]
	public void swapPlaceAndDragDoWhatTheirCodeSays()
	{
		Play.island();
		Item crystal = item("crystal"), feather = item("feather");
		Play.click(Play.find("inventorybutton"));
		inv.addInventoryItem(crystal);
		inv.addInventoryItem(feather);

		// swapSlot trades slots between the active item and the given one, moves both to their
		// slots' positions and clears currentlyActiveItem.
		inv.currentlyActiveItem = crystal;
		inv.swapSlot(feather);
		Assert.Equal(new[] { 1, 0 }, new[] { crystal.inventorySlot, feather.inventorySlot });
		Assert.Same(feather, slot(0).itemInSlot);
		Assert.Same(crystal, slot(1).itemInSlot);
		Assert.Equal(slot(0).transform.position, feather.transform.position);
		Assert.Equal(slot(1).transform.position, crystal.transform.position);
		Assert.Null(inv.currentlyActiveItem);

		inv.currentlyActiveItem = crystal;
		inv.setActiveItemInSlot(slot(0));
		Assert.Same(crystal, slot(0).itemInSlot);
		Assert.Equal(slot(0).transform.position, crystal.transform.position);
		Assert.Null(inv.currentlyActiveItem);

		Host.Pointer(-5, -60, true);
		Host.Step(0.1f);
		inv.startDragingItem(feather);
		Host.Pointer(5, -62, true);
		Host.Step(0.1f);
		Vector3 p = feather.transform.position;
		// The pointer x of 5 becomes world x hudX + 5, the reverse of Play.at, which subtracts
		// hudX over the HUD; after release, moving the pointer leaves the feather where it was.
		Assert.Equal(new[] { Levels.hudX + 5, -62f }, new[] { p.x, p.z });
		Play.release();
		Host.Pointer(-5, -60, true);
		Host.Step(0.1f);
		Assert.Equal(p, feather.transform.position);
	}
}
