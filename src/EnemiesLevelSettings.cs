using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The enemies placed in this level.
/// </summary>
public class EnemiesLevelSettings : MonoBehaviour {

	public static EnemiesLevelSettings Instance;
	public List<Enemy> enemiesInLevel = new List<Enemy>();

	void Awake() {
		Instance = this;
	}
}
