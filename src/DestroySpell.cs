using UnityEngine;

public class DestroySpell : MonoBehaviour {




	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Hovering this object while crafting cancels the chain being built.
	/// </summary>
	void OnMouseOver() {
		if(CastController.Instance.spellCraftingStarted) {
			CastController.Instance.cleanUpSpell();
		}
	}
}
