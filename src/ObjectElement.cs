/*
 * An element usable only with an item in its slot. It starts inactive when empty; setItemInSlot
 * parents the item and re-enables it, and consumeSpellItem destroys the item after a cast.
 */
using UnityEngine;

public class ObjectElement : Element {

	public Item itemInSlot;
	private bool firstItemInSlot;
	// Use this for initialization
	void Start () {
		if(itemInSlot == null) {
			deactivateElement();
		}
	}
	


	public void setItemInSlot(Item itemForSlot ) {
		// The first item ever placed dismisses the current tutorial message once.
		if(!firstItemInSlot) {
			firstItemInSlot = true;
			TutorialManager.Instance.removeCurrentlyShownMessage();
		}
		itemInSlot = itemForSlot;
		itemForSlot.transform.parent = transform;
		itemForSlot.transform.position = new Vector3(transform.position.x,transform.position.y,transform.position.z-10.0f);
		activateElement();
		clearElementCounts();
	}

	public void consumeSpellItem() {
		Destroy(itemInSlot.gameObject);
		itemInSlot = null;
		deactivateElement();
	}

	public void OnMouseUp() {
		Debug.Log("doing on MouseUP");
		if(Inventory.Instance.isOpen && isActive) {
			Inventory.Instance.showUpUnequipButton();
		}
	}
}
