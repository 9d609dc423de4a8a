/*
 * Spawns enemy waves at this object's position: Awake gathers the scene's patrol points, Start
 * opens the portal and schedules the first wave five seconds later, and whenever removeEnemy
 * empties the tracked list the portal opens again and another wave follows after five seconds.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpawnController : MonoBehaviour {

	public ParticleEmitter portalParticleEmitter; 
	public GameObject enemyPrefab;
	public static SpawnController Instance;
	public int enemiesInWave;
	[HideInInspector]
	public List<Enemy>enemiesInLevel = new List<Enemy>();
	[HideInInspector]
	public List<PatrolPoint> patrolpoints = new List<PatrolPoint>();

	
	void Awake () {
		Instance = this;
		portalParticleEmitter.emit = false;

		PatrolPoint[] foundPatrolpoints = FindObjectsOfType(typeof(PatrolPoint)) as PatrolPoint[];
		for(int i = 0; i<foundPatrolpoints.Length ; i++){
			patrolpoints.Add(foundPatrolpoints[i]);
		}
	}
	

	void Start () 
	{
		portalParticleEmitter.emit = true;
		Invoke("WaitForSpawning", 5f);
	}
	
	//Spawn new Enemy(s)
	private void spawnNewEnemies(int numEnemies)
	{
		Debug.Log ("spawnEnemies "+ numEnemies);
		for(int i = 0; i < numEnemies; ++i)
		{
		
			GameObject newEnemy = Instantiate(enemyPrefab,transform.position,enemyPrefab.transform.rotation)as GameObject;
            Enemy enemyScript = newEnemy.GetComponent<Enemy>();
            // Copying the list gives each enemy its own patrol route, so changes to one enemy's
            // list leave the others unaffected.
            enemyScript.patrolPoints = new List<PatrolPoint>(patrolpoints);
			Debug.LogWarning("added patrolpoints to enemy "+i);
            enemyScript.isOnPatrol = true;
            EnemyAttackController.Instance.addEnemyToList(enemyScript);
        }



        // The portal effect stays on only between a wave being scheduled and its enemies
        // appearing.
        portalParticleEmitter.emit = false;
	}

	public void addEnemy(Enemy enemy)
    {
		enemiesInLevel.Add (enemy);
    }

	public void removeEnemy(Enemy enemy)
	{
		enemiesInLevel.Remove (enemy);
		// Only an empty list starts a new wave, so enemies count only if registered through
		// addEnemy.
		if (enemiesInLevel.Count == 0) 
		{
			portalParticleEmitter.emit = true;
			Invoke("WaitForSpawning", 5f); 
		}
	}

	public void WaitForSpawning()
	{
		spawnNewEnemies(enemiesInWave);

	}
}
