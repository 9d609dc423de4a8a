using UnityEngine;

/// <summary>
/// Hit points of a character, between 0 and maxHP. At 0 the character dies once: an enemy leaves
/// the controllers and is hidden, the player is blocked and the death menu shows.
/// </summary>
public class HealthManager : MonoBehaviour {

	public float maxHP = 100f;
	public float HP;
	[HideInInspector]
	public bool isDead;

	private Character character;

	void Awake() {
		HP = maxHP;
		character = GetComponent<Character>();
	}

	public void addHP(float amount) {
		HP = Mathf.Clamp(HP + amount, 0, maxHP);
		Debug.Log(name + " healed " + amount + ", HP: " + HP);
	}

	public void removeHP(float amount) {
		if(!isDead) {
			HP = Mathf.Clamp(HP - amount, 0, maxHP);
			Debug.Log(name + " lost " + amount + " HP, HP: " + HP);
			if(HP <= 0) {
				die();
			}
		}
	}

	private void die() {
		Debug.LogWarning(name + " is dead");
		isDead = true;
		character.isDead = true;
		Enemy enemy = GetComponent<Enemy>();
		if(enemy != null) {
			enemy.doDeadStuff();
			if(CheckIfEnemiesDead.Instance != null) {
				CheckIfEnemiesDead.Instance.removeEnemy(enemy);
			}
			gameObject.SetActive(false);
		}
		else if(GetComponent<Player>() != null) {
			character.animator.SetBool("isDead", true);
			ThirdPersonController.Instance.blocked = true;
			GameManager.Instance.showDeathMenu();
		}
	}
}
