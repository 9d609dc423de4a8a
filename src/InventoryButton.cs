/*
 * Toggles the inventory panel on release, and gives a punch-scale pulse over two seconds each time
 * addInventoryItem stores an item.
 */
using UnityEngine;

public class InventoryButton : Button
{
	Inventory inventory;
	
	
	// Use this for initialization
	void Start()
	{
		inventory = Inventory.Instance;
	}
	
	public override void OnMouseUp()
	{
		inventory.changeState();
		base.OnMouseUp ();
	}
	
	
	public void doAddItemAnim()
	{
		print("doing anim of inventorybutton");
		iTween.PunchScale(gameObject, iTween.Hash("amount", new Vector3(60f, 60f), "time", 2f));
	}
}
