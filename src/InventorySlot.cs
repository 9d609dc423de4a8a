/*
 * A slot button that needs two releases to equip its item: the first selects it through
 * Inventory.changeActiveSlot and plays the active animation, the second sends the item to the
 * element slot.
 */
using UnityEngine;

public class InventorySlot : Button {
	[HideInInspector]
	public Item itemInSlot;
	
	Inventory inventory;
	tk2dAnimatedSprite spriteAnim;
	bool slotActive;
	
	bool mouseIsDown;
	Vector3 mouseStartPos;
	
	void Start()
	{
		spriteAnim = GetComponent<tk2dAnimatedSprite>();
		inventory = Inventory.Instance;
	}
	
	public override void OnMouseUp()
	{
		base.OnMouseUp();
		mouseIsDown = false;
		// Clicks on an empty slot do nothing.
		if (itemInSlot!=null) {
			if (slotActive) {
				Inventory.Instance.putItemInObjectElementSlot(itemInSlot);
				setSlotInactive();
			}
			else {
				setSlotActive();
			}
		}
	}
	
	private void setSlotActive()
	{
		inventory.changeActiveSlot(this);
		slotActive = true;
		spriteAnim.Play("inventoryslot_active");
	}
	public void setSlotInactive()
	{
		slotActive = false;
		spriteAnim.Play("inventoryslot");
	}
}
