/*
 * Keeps the player's items in a row of slots, shows and hides that panel, and moves items between
 * the world, the slots and one element slot. addInventoryItem takes the first free slot from
 * getNextFreeSlot and moves and restyles the item to sit in it. Slot clicks go through
 * changeActiveSlot and then putItemInObjectElementSlot, which empties the slot and copies the
 * item's spell stats into four SpellEffect targets. unequipItemInObjSlot clears the element slot
 * and sends the item back to a slot, or drops it at the player when every slot is full.
 * currentlyActiveItem, currentlyActiveInventorySlot and itemObjectElementSlot carry state between
 * these calls.
 */
using UnityEngine;
using System.Collections.Generic;

public class Inventory : MonoBehaviour
{
	/// <summary>
	/// Set in Awake; InventoryButton, InventorySlot and Item cache it in their Start, which Unity
	/// runs after the Awake of objects active at load.
	/// </summary>
	public static Inventory Instance;
	public InventoryButton inventoryButton;
	/// <summary>
	/// The equipped item, or null; show and hide switch its collider along with the panel.
	/// </summary>
	public Item itemObjectElementSlot;
	public ObjectElement elementObject;
	/// <summary>
	/// The four spell targets below get identical copies of the equipped item's stats in
	/// putItemInObjectElementSlot.
	/// </summary>
	public SpellEffect elementObjectPlayerSpell;
	public SpellEffect elementObjectEnemySpell;
	public SpellEffect elementObjectAreaSpell;
	public SpellEffect elementObjectPuzzleSpell;
	
	[HideInInspector]
	public bool isOpen;
	/// <summary>
	/// List order matters: getNextFreeSlot picks the lowest free index, and Item.inventorySlot
	/// stores an index into this list.
	/// </summary>
	public List<InventorySlot> inventorySlots = new List<InventorySlot>();
	[HideInInspector]
	public Item currentlyActiveItem;
	private Item currentlyDragedItem;
	/// <summary>
	/// Only addInventoryItem and removeInventoryItem change this list; whether a slot is free is
	/// decided by the slots' itemInSlot, not by this list.
	/// </summary>
	protected List<Item> itemsInInventory = new List<Item>();
	[HideInInspector]
	public InventorySlot currentlyActiveInventorySlot;
	
	
	void Awake()
	{
		Instance = this;
		// Starts hidden, matching isOpen's default of false.
		hide();
		
	}
	
	// Use this for initialization
	void Start()
	{
	}
	
	/// <summary>
	/// Setting null here also deactivates elementObject; direct writes to itemObjectElementSlot, as
	/// in putItemInObjectElementSlot and unequipItemInObjSlot, skip that.
	/// </summary>
	public Item itemInObjectElementSlot {
		get {
			return itemObjectElementSlot;
		}
		set {
			itemObjectElementSlot = value;
			if (itemObjectElementSlot==null) {
				elementObject.isActive = false;
			}
		}
	}
	
	/// <summary>
	/// Toggles the panel and turns the button 180 degrees when open and back to 0 when closed.
	/// </summary>
	public void changeState()
	{
		if (isOpen) {
			
			hide();
			isOpen = false;
			
			inventoryButton.transform.eulerAngles = new Vector3(0,0,0);
			return;
		}
		
		show();
		inventoryButton.transform.eulerAngles = new Vector3(0,0,180);
		
		isOpen = true;
	}
	
	public void show()
	{
	    gameObject.SetActive(true);
		
		if (itemObjectElementSlot!=null) {
			itemObjectElementSlot.collider.enabled = true;
		}
	}
	public void hide()
	{
		gameObject.SetActive(false);
		if (itemObjectElementSlot!=null) {
			itemObjectElementSlot.collider.enabled = false;
		}
		// Hiding the panel re-enables the spell circle through Interface.
		Interface.Instance.enableSpellCircle();
	}
	
	
	/// <summary>
	/// Returns true when the item was stored, or false with a dialogue line when no slot is free.
	/// Example: slots 0 and 1 filled, slot 2 empty, so the item goes to slot 2, 10 units lower on z
	/// than that slot.
	/// </summary>
	public bool addInventoryItem(Item parItem)
	{
		int slotToAdd = getNextFreeSlot();
		if (slotToAdd!=-1) {
			// Off while stored; dropItem turns it back on.
			parItem.collider.enabled = false;
			inventoryButton.doAddItemAnim();
			print("item to add: "+parItem);
			itemsInInventory.Add(parItem);
			// An index of -1 means not in a slot, as set by Item.Start, dropItem and
			// putItemInObjectElementSlot.
			parItem.inventorySlot = slotToAdd;
			
			//alle die für das inventar wichtig sind
			parItem.transform.position = new Vector3(inventorySlots[slotToAdd].transform.position.x, inventorySlots[slotToAdd].transform.position.y, inventorySlots[slotToAdd].transform.position.z-10);
			// dropItem puts the item back on layer 0.
			parItem.gameObject.layer = 8;
			parItem.transform.parent = gameObject.transform;
			// Rotation and uniform scale come from the item's inventory fields; resizeToStartSize
			// restores the values Item.Start captured.
			parItem.transform.eulerAngles = new Vector3(parItem.inventoryRotationX, parItem.inventoryRotationY, parItem.inventoryRotationZ);
			parItem.transform.localScale = new Vector3(parItem.inventoryScale, parItem.inventoryScale, parItem.inventoryScale);
			parItem.glimmerEffect.renderer.enabled = false;
			// Marking the slot occupied makes getNextFreeSlot skip it next time.
			inventorySlots[slotToAdd].itemInSlot = parItem;
			// The item ends up a child of the slot; the parent set above is replaced here.
			parItem.transform.parent = inventorySlots[slotToAdd].transform;
			
			// Cleared so unequipItemInObjSlot, which sets it before calling here, leaves no active
			// item behind.
			currentlyActiveItem = null;
			return true;
		}
		else {
			Dialogue.Instance.showDialogueText("I can't carry more stuff!", Player.Instance.gameObject, true, false);
			return false;
			
		}
	}
	
	public void removeInventoryItem(Item parItem)
	{
		// Only the list changes; slot, parent, layer and collider stay as they were.
		itemsInInventory.Remove(parItem);
	}
	
	/// <summary>
	/// Undoes what addInventoryItem changed: slot, layer, parent, size, collider and glimmer. The
	/// selected slot is deselected, and emptied only when it holds this item.
	/// </summary>
	public void dropItem(Item parItem)
	{
		DropButton.Instance.hideIt();
		if (currentlyActiveInventorySlot!=null) {
			if (currentlyActiveInventorySlot.itemInSlot==parItem) {
				currentlyActiveInventorySlot.itemInSlot = null;
			}
			currentlyActiveInventorySlot.setSlotInactive();
			currentlyActiveInventorySlot = null;
		}
		parItem.gameObject.layer = 0;
		parItem.transform.parent = null;
		parItem.resizeToStartSize();
		parItem.transform.position = GameManager.Instance.PlayerChar.transform.position;
		// With -1, Item.OnMouseDown no longer sets mouseDownForAction for this item.
		parItem.inventorySlot = -1;
		parItem.collider.enabled = true;
		parItem.glimmerEffect.renderer.enabled = true;
	}
	
	/// <summary>
	/// Exchanges the slot indices of currentlyActiveItem and item, then moves each one onto its new
	/// slot. Example: active item in slot 1, item in slot 3, so the active item goes to slot 3 and
	/// item to slot 1. Both indices must be valid slots, not -1. Positions are the slot positions
	/// exactly, without addInventoryItem's z offset.
	/// </summary>
	public void swapSlot(Item item)
	{
		int temporary;
		temporary = currentlyActiveItem.inventorySlot; //slot von aktivem
		currentlyActiveItem.inventorySlot = item.inventorySlot;
		item.inventorySlot = temporary;
		item.transform.position = inventorySlots[item.inventorySlot].transform.position;
		currentlyActiveItem.transform.position = inventorySlots[currentlyActiveItem.inventorySlot].transform.position;
		inventorySlots[item.inventorySlot].itemInSlot = item;
		inventorySlots[currentlyActiveItem.inventorySlot].itemInSlot = currentlyActiveItem;
		currentlyActiveItem = null;
	}
	/// <summary>
	/// Requires item to sit in a slot and to carry a SpellEffect component.
	/// </summary>
	public void putItemInObjectElementSlot(Item item)
	{
		DropButton.Instance.hideIt();
		elementObject.setItemInSlot(item);
		elementObject.elementIdentifier = item.itemSpellCode;
		print(name+"is now set as objectelement");
		itemObjectElementSlot = item;
		// This must run before the index is reset to -1 below, because it looks up the slot by
		// that index.
		inventorySlots[item.inventorySlot].itemInSlot = null;
		currentlyActiveItem = null;
		item.inventorySlot = -1;
		
		SpellEffect itemSpell = item.GetComponent<SpellEffect>();
		// A null additional effect on the item replaces the previously copied one too.
		elementObjectPlayerSpell.additionalSpellEffect = itemSpell.additionalSpellEffect;
		elementObjectEnemySpell.additionalSpellEffect  = itemSpell.additionalSpellEffect;
		elementObjectAreaSpell.additionalSpellEffect   = itemSpell.additionalSpellEffect;
		elementObjectPuzzleSpell.additionalSpellEffect = itemSpell.additionalSpellEffect;
		//für player
		elementObjectPlayerSpell.ignite = itemSpell.ignite;
		elementObjectPlayerSpell.freezeChance = itemSpell.freezeChance;
		elementObjectPlayerSpell.slowRate = itemSpell.slowRate;
		elementObjectPlayerSpell.knockOverChance = itemSpell.knockOverChance;
		elementObjectPlayerSpell.reach = itemSpell.reach;
		elementObjectPlayerSpell.throwBack = itemSpell.throwBack;
		elementObjectPlayerSpell.multiplyRate = itemSpell.multiplyRate;
		elementObjectPlayerSpell.directDamage = itemSpell.directDamage;
		elementObjectPlayerSpell.directHeal = itemSpell.directHeal;
		
		//für enemy
		elementObjectEnemySpell.ignite = itemSpell.ignite;
		elementObjectEnemySpell.freezeChance = itemSpell.freezeChance;
		elementObjectEnemySpell.slowRate = itemSpell.slowRate;
		elementObjectEnemySpell.knockOverChance = itemSpell.knockOverChance;
		elementObjectEnemySpell.reach = itemSpell.reach;
		elementObjectEnemySpell.throwBack = itemSpell.throwBack;
		elementObjectEnemySpell.multiplyRate = itemSpell.multiplyRate;
		elementObjectEnemySpell.directDamage = itemSpell.directDamage;
		elementObjectEnemySpell.directHeal = itemSpell.directHeal;
		
		//für areaspell
		elementObjectAreaSpell.ignite = itemSpell.ignite;
		elementObjectAreaSpell.freezeChance = itemSpell.freezeChance;
		elementObjectAreaSpell.slowRate = itemSpell.slowRate;
		elementObjectAreaSpell.knockOverChance = itemSpell.knockOverChance;
		elementObjectAreaSpell.reach = itemSpell.reach;
		elementObjectAreaSpell.throwBack = itemSpell.throwBack;
		elementObjectAreaSpell.multiplyRate = itemSpell.multiplyRate;
		elementObjectAreaSpell.directDamage = itemSpell.directDamage;
		elementObjectAreaSpell.directHeal = itemSpell.directHeal;
		
		//für puzzlespell
		elementObjectPuzzleSpell.ignite = itemSpell.ignite;
		elementObjectPuzzleSpell.freezeChance = itemSpell.freezeChance;
		elementObjectPuzzleSpell.slowRate = itemSpell.slowRate;
		elementObjectPuzzleSpell.knockOverChance = itemSpell.knockOverChance;
		elementObjectPuzzleSpell.reach = itemSpell.reach;
		elementObjectPuzzleSpell.throwBack = itemSpell.throwBack;
		elementObjectPuzzleSpell.multiplyRate = itemSpell.multiplyRate;
		elementObjectPuzzleSpell.directDamage = itemSpell.directDamage;
		elementObjectPuzzleSpell.directHeal = itemSpell.directHeal;
	}
	/// <summary>
	/// Returns the lowest index whose itemInSlot is null, or -1 when all are filled or the list is
	/// empty. Example: slots holding A, empty, B, empty gives 1.
	/// </summary>
	public int getNextFreeSlot()
	{
		int freeSlot = -1;
		
		print("inventoryslots.count: "+inventorySlots.Count);
		for (int i = 0; i < inventorySlots.Count; i++) {
			print("item in slot: "+inventorySlots[i].itemInSlot);
			if (inventorySlots[i].itemInSlot==null)
			{
				freeSlot = i;
				break;
			}
		}
		
		print("returned free slot");
		return freeSlot;
	}
	public void startDragingItem(Item itemToDrag)
	{
		currentlyDragedItem = itemToDrag;
		// Interface moves the item's object along with the mouse.
		Interface.Instance.addMouseFollowUp(itemToDrag.gameObject);
		
	}
	/// <summary>
	/// Only the target slot's itemInSlot and the item's position are written; the item's
	/// inventorySlot index is left unchanged.
	/// </summary>
	public void setActiveItemInSlot(InventorySlot inventorySlot)
	{
		print("set active item("+currentlyActiveItem+") in selected slot");
		
		print("index of slot: "+inventorySlots.IndexOf(inventorySlot));
		// Moves currentlyActiveItem to the slot's position before the slot is given it.
		currentlyActiveItem.gameObject.transform.position = inventorySlot.gameObject.transform.position;
		inventorySlot.itemInSlot = currentlyActiveItem;
		
		currentlyActiveItem = null;
	}
	
	/// <summary>
	/// Shows the drop button if it is hidden and turns the previously selected slot's highlight
	/// off; the new slot plays its own active animation.
	/// </summary>
	public void changeActiveSlot(InventorySlot slotToSetActive)
	{
		if (DropButton.Instance.isVisible==false) {
			DropButton.Instance.showIt();
		}
		
		if (currentlyActiveInventorySlot!=null) {
			currentlyActiveInventorySlot.setSlotInactive(); //schalte die bisher aktive inaktiv
		}
		currentlyActiveInventorySlot = slotToSetActive; //setze die gedrückte als aktiv
	}
	
	public void showUpUnequipButton()
	{
		UnequipButton.Instance.showIt();
	}
	/// <summary>
	/// Clears the element slot first, then stores the item through addInventoryItem.
	/// </summary>
	public void unequipItemInObjSlot(Item itemToPutInInventorySlot)
	{
		elementObject.itemInSlot = null; //remove item in elementslot
		itemObjectElementSlot = null;
		elementObject.isActive = false;
		CastController.Instance.cleanUpSpell(); //remove spellcontroller stuff so that when a new object element is set the new one can be assigned straight ahead so that you would not have to click that slots button again
		currentlyActiveItem = itemToPutInInventorySlot; //set this item to active item
		
		int freeSlot = getNextFreeSlot();
		// When every slot is full, addInventoryItem shows its dialogue line and returns false, and
		// dropItem then places the item at the player.
		if (addInventoryItem(itemToPutInInventorySlot)==false) {
			dropItem(itemToPutInInventorySlot);
		}
		
		UnequipButton.Instance.hideIt();
	}
}
