using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Lets one enemy attack at a time. When none attacks, the first enemy circling the player gets
/// the turn; leaving the circle or being removed frees it.
/// </summary>
public class EnemyAttackController : MonoBehaviour {

	public static EnemyAttackController Instance;

	private List<Enemy> enemies = new List<Enemy>();
	private Enemy attackingEnemy;

	void Awake() {
		Instance = this;
	}

	void Start() {
		if(EnemiesLevelSettings.Instance != null) {
			enemies.AddRange(EnemiesLevelSettings.Instance.enemiesInLevel);
		}
	}

	void Update() {
		if(attackingEnemy == null) {
			for(int i = 0; i < enemies.Count; i++) {
				if(!enemies[i].isDead && !enemies[i].stopped && Vector3.Distance(enemies[i].transform.position, GameManager.Instance.PlayerChar.transform.position) <= enemies[i].cirlceRadius) {
					attackingEnemy = enemies[i];
					Debug.Log(attackingEnemy.name + " attacks now");
					attackingEnemy.resetToAttack();
					break;
				}
			}
		}
	}

	public void addEnemyToList(Enemy enemy) {
		enemies.Add(enemy);
	}

	public void removeEnemyFromList(Enemy enemy) {
		enemies.Remove(enemy);
		if(enemy == attackingEnemy) {
			attackingEnemy = null;
		}
	}

	public void enemyMovedOutOfDefRange(Enemy enemy) {
		if(enemy == attackingEnemy) {
			attackingEnemy = null;
		}
	}
}
