/*
 * Holds an item's data and its display state: Start records the world scale and rotation that
 * resizeToStartSize restores after a drop, while addInventoryItem applies the inventory scale and
 * rotation fields.
 */
using UnityEngine;

public class Item : MonoBehaviour
{
	public int itemID;
	public string itemSpellCode;
	public string itemName;
	public string itemDescription;
	
	//art of presenting
	public float startScale;
	public float inventoryStartRotationX;
	public float inventoryStartRotationY;
	public float inventoryStartRotationZ;
	public float inventoryScale;
	public float inventoryRotationX;
	public float inventoryRotationY;
	public float inventoryRotationZ;
	public int inventorySlot;
	public GameObject glimmerEffect;
	
	//operational kram
	protected Inventory inventory;
	public bool isSpellConsumed;
	public float mainDamage;
	public float Damage;
	// Use this for initialization
	void Start()
	{
		inventory = Inventory.Instance;
		// -1 means not in a slot; addInventoryItem sets the real index.
		inventorySlot = -1;
		// Scale is treated as uniform, so only x is recorded.
		startScale = transform.localScale.x;
		inventoryStartRotationX = transform.eulerAngles.x;
		inventoryStartRotationY = transform.eulerAngles.y;
		inventoryStartRotationZ = transform.eulerAngles.z;
		tag = "item";
		
	}
	
	public void addToInventory()
	{
		inventory.addInventoryItem(this);
	}
	void OnMouseDown()
	{
		// Only items sitting in a slot flag a mouse-down action.
		if (inventorySlot>-1) {
			ThirdPersonController.Instance.mouseDownForAction = true;
		}
	}
	
	public void resizeToStartSize()
	{
		transform.eulerAngles = new Vector3(inventoryStartRotationX, inventoryStartRotationY, inventoryStartRotationZ);
		transform.localScale = new Vector3(startScale, startScale, startScale);
	}
	
	void OnMouseUp()
	{
	}
	
}
