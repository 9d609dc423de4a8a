/*
 * Works on a copy of the level's enemy list taken at Start, so removals leave the settings list
 * untouched. The portal activates when the copy becomes empty.
 */
using UnityEngine;
using System.Collections.Generic;

public class CheckIfEnemiesDead : MonoBehaviour {

	public static CheckIfEnemiesDead Instance;
	
	private List<Enemy> enemiesInLevel = new List<Enemy>();
	
	public GameObject portal;
	
	private void Awake() {
		Instance = this;
	}
	
	private void Start () {
		
		enemiesInLevel = new List<Enemy>(EnemiesLevelSettings.Instance.enemiesInLevel); //copy list!
	}

	public void removeEnemy(Enemy enemytoremove) {
		Debug.LogWarning ("removed enemy " + enemytoremove.name);
		enemiesInLevel.Remove(enemytoremove);
		
		if (enemiesInLevel.Count == 0) {
			portal.SetActive(true);
		}
		
	}
}
