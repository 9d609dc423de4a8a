/*
 * A singleton button, hidden in Awake; Inventory.showUpUnequipButton shows it with an upward local
 * tween, and a release sends the element slot's item back to the inventory.
 */
using UnityEngine;

public class UnequipButton : Button
{
	Inventory inventory;
	public bool isVisible;
	public static UnequipButton Instance;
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
	private void OnMouseUp()
	{
		// unequipItemInObjSlot receives the equipped item and then clears elementObject.itemInSlot
		// itself.
		Inventory.Instance.unequipItemInObjSlot(Inventory.Instance.elementObject.itemInSlot);
	}
}
