using UnityEngine;

/// <summary>
/// An enemy's weapon: a trigger child of its owner that hurts the player it touches.
/// </summary>
public class DamageDealer : MonoBehaviour {

	public float damage = 10f;
	public Character damageDealerOwner;

	void Start() {
		if(damageDealerOwner == null) {
			damageDealerOwner = transform.parent.GetComponent<Character>();
		}
		damageDealerOwner.registerDamageDealer(this);
	}

	public void dealDamage() {
		Debug.Log(damageDealerOwner.name + " hits the player for " + damage);
		Player.Instance.takeDamage(damage);
	}
}
