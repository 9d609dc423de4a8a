/*
 * A HUD button that publishes itself as Instance and starts hidden, so other code must call showIt
 * to reveal it. showIt activates it and tweens it up by moveUpAnimAmount in local space. Releasing
 * the pointer on it drops the item of the inventory's selected slot.
 */
using UnityEngine;

/// <summary>
/// Appears while an inventory slot is selected, and drops that slot's item at the player.
/// </summary>
public class DropButton : Button
{
	public static DropButton Instance;
	public bool isVisible;
	private float moveUpAnimAmount = 1f;
	private float showupAnimTime = 1f;
	private float removeAnimTime = 0.5f;

	void Awake()
	{
		Instance = this;
		gameObject.SetActive(false);
	}

	public void showIt()
	{
		gameObject.SetActive(true);
		isVisible = true;
		iTween.MoveTo(gameObject, iTween.Hash("y",moveUpAnimAmount, "time", showupAnimTime, "easetype", "easeOutQuint", "oncomplete", "finishedShowingUp", "islocal", true));
	}
	public void hideIt()
	{
		gameObject.SetActive(false);
		isVisible = false;
		iTween.MoveTo(gameObject, iTween.Hash("y",-moveUpAnimAmount, "time", removeAnimTime, "easetype", "linear", "oncomplete", "finishedAnimatingAway", "islocal", true));
	}
	public override void OnMouseUp()
	{
		base.OnMouseUp();
		// The item is read from the selected slot before removal, so dropItem still receives the
		// same reference.
		Item itemToDrop = Inventory.Instance.currentlyActiveInventorySlot.itemInSlot;
		Debug.Log("dropping " + itemToDrop.name);
		Inventory.Instance.removeInventoryItem(itemToDrop);
		Inventory.Instance.dropItem(itemToDrop);
	}
}
