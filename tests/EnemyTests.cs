/*
 * Drives the island level through Play and Host.Step and checks enemies from outside, by position,
 * flags, animator bools and list contents. Each test starts from Play.island, which resets the
 * host, seeds Random with 7, loads level 1 and runs it 1.5 s, so every step below adds to that.
 * Most step lengths sit just either side of a threshold, so changing one can flip a check.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class EnemyTests
{
	static Enemy levelEnemy()
	{
		return Play.find("enemy").GetComponent<Enemy>();
	}

	// The spawner's enemies, in the order they came.
	static List<Enemy> spawned()
	{
		// Instantiated copies carry the (Clone) suffix Unity adds, which keeps the placed level
		// enemy out; as a filter of enemiesInLevel, an enemy drops out once it leaves that list.
		return SpawnController.Instance.enemiesInLevel.FindAll(e => e.name == "spawnedenemy(Clone)");
	}

	static void kill(Character c)
	{
		// 1000 is ten times the player's starting 100 HP; each test expects one call to leave its
		// target dead.
		c.healthManager.removeHP(1000);
	}

	[Fact]
	public void enemyPatrolsToItsFirstPointWaitsThereAndGoesOn()
	{
		Play.island();
		Enemy enemy = levelEnemy();
		PatrolPoint first = Play.find("patrolpoint1").GetComponent<PatrolPoint>();
		first.timeToWaitThereMin = first.timeToWaitThereMax = 2;

		// At 2.6 s the enemy stands on the point, 1.2 s later it is expected still inside the 2 s
		// wait, and 1.5 s after that it has walked over one unit along +z with patrolpoint2 as its
		// agent's destination.
		Host.Step(2.6f);
		Assert.Equal(first.pos, enemy.transform.position);
		Host.Step(1.2f);
		Assert.Equal(first.pos, enemy.transform.position);
		Host.Step(1.5f);
		Assert.True(enemy.transform.position.z > first.pos.z + 1);
		Assert.Equal(Play.find("patrolpoint2").transform.position, enemy.GetComponent<NavMeshAgent>().destination);
	}

	[Fact]
	public void patrolSwitchedOnAtRuntimeWaitsThenGoesToTheFirstPoint()
	{
		Play.island();
		GameObject copy = (GameObject)Object.Instantiate(levelEnemy().gameObject, new Vector3(60, 0, 0), Quaternion.identity);
		Enemy enemy = copy.GetComponent<Enemy>();
		enemy.isOnPatrol = false;
		copy.GetComponent<NavMeshAgent>().ResetPath();
		Host.Step(1);
		Assert.Equal(new Vector3(60, 0, 0), copy.transform.position);
		enemy.isPatroling = true;
		Host.Step(10.5f);
		Vector3 first = Play.find("patrolpoint1").transform.position;
		Assert.True(Vector3.Distance(first, copy.transform.position) < Vector3.Distance(first, new Vector3(60, 0, 0)) - 1);
	}

	[Fact]
	public void aFreezeAfterBurningIsNotEndedByTheEarlierThaw()
	{
		Play.island();
		Enemy enemy = levelEnemy();
		// Times from this line: the first freeze would thaw at 2 s and the second, made at 1 s
		// after a burn, at 3 s; frozen at 2.5 s and thawed at 3.5 s shows the older thaw no longer
		// applies.
		enemy.freeze(2);
		Host.Step(1);
		enemy.burn();
		enemy.freeze(2);
		Host.Step(1.5f);
		Assert.True(enemy.frozen);
		Host.Step(1);
		Assert.False(enemy.frozen);
	}

	[Fact]
	public void enemyChasesAttacksHurtsThePlayerAndIsFrozenByAReflectCharge()
	{
		Play.island();
		Enemy enemy = levelEnemy();
		Player player = Player.Instance;
		Play.find("ice").GetComponent<SpellContainer>().PlayerSpell.GetComponent<SpellEffect>().freezeChance = 100;
		Play.chain("ice", "heal");
		Play.click(Play.find("playerchar"));
		Host.Step(1);
		// From five units away the enemy must be under 4.6 within 0.3 s, and 2 s later it is
		// attacking, the player is under 100 HP, and the charge from the ice and heal chain has
		// frozen and stopped it.
		player.transform.position = enemy.transform.position + new Vector3(5, 0, 0);

		Host.Step(0.3f);
		Assert.True(enemy.distanceToPlayer < 4.6f);
		Assert.False(enemy.frozen);
		Host.Step(2);
		Assert.True(enemy.isAttacking);
		Assert.True(player.healthManager.HP < 100);
		Assert.True(enemy.frozen);
		Assert.True(enemy.stopped);
	}

	[Fact]
	public void enemyAtZeroHPDiesGoesAndTheLastOneOpensThePortal()
	{
		Play.island();
		Enemy enemy = levelEnemy();
		GameObject portal = CheckIfEnemiesDead.Instance.portal;
		Assert.False(portal.activeSelf);

		// Only the level enemy lives 1.5 s after load, before the five-second first wave, so its
		// death is the last one and the portal opens within the same 0.1 s step.
		kill(enemy);
		Host.Step(0.1f);

		Assert.True(enemy.isDead);
		Assert.Null(Play.find("enemy"));
		Assert.DoesNotContain(enemy, SpawnController.Instance.enemiesInLevel);
		Assert.True(portal.activeSelf);
	}

	[Fact]
	public void playerAtZeroHPDiesAndRestartLoadsTheLevelWithALivingPlayer()
	{
		Play.island();
		Player player = Player.Instance;

		kill(player);
		Host.Step(0.1f);
		Assert.True(player.isDead);
		Assert.True(player.animator.GetBool("isDead"));
		Assert.True(ThirdPersonController.Instance.blocked);
		Assert.True(GameManager.Instance.deathMenu.activeSelf);

		Play.click(Play.find("restartbutton"));
		Host.Step(5);
		Assert.Equal("island_of_moribound", Application.loadedLevelName);
		Assert.NotSame(player, Player.Instance);
		Assert.False(Player.Instance.isDead);
		Assert.Equal(100, Player.Instance.healthManager.HP);
		Assert.False(ThirdPersonController.Instance.blocked);
		Assert.False(GameManager.Instance.deathMenu.activeSelf);
	}

	[Fact]
	public void spawnerMakesAWaveAfterFiveSecondsAndTheNextOnceAllAreDead()
	{
		Play.island();
		Vector3 spawnAt = SpawnController.Instance.transform.position;
		List<PatrolPoint> points = new List<PatrolPoint> { Play.find("patrolpoint1").GetComponent<PatrolPoint>(), Play.find("patrolpoint2").GetComponent<PatrolPoint>() };

		// 1.5 s after load plus 3.3 is 4.8 s, before the first wave; 0.4 more makes 5.2 s, after
		// it.
		Host.Step(3.3f);
		Assert.Empty(spawned());
		Host.Step(0.4f);
		List<Enemy> wave = spawned();
		Assert.Equal(2, wave.Count);
		Assert.NotSame(wave[0].patrolPoints, wave[1].patrolPoints);
		foreach(Enemy e in wave) {
			Assert.True(Vector3.Distance(spawnAt, e.transform.position) < 1);
			Assert.Equal(points, e.patrolPoints);
			Assert.True(e.isOnPatrol);
			Assert.Equal(points[0].pos, e.GetComponent<NavMeshAgent>().destination);
		}

		// ToArray copies the list first, as enemies leave enemiesInLevel when they die; the level
		// enemy is included, so every enemy is dead here.
		foreach(Enemy e in SpawnController.Instance.enemiesInLevel.ToArray()) {
			kill(e);
		}
		Host.Step(4.8f);
		Assert.Empty(spawned());
		Host.Step(0.4f);
		Assert.Equal(2, spawned().Count);
	}

	[Fact]
	public void oneEnemyAttacksAtATimeAndTheTurnPassesWhenTheAttackerLeavesOrDies()
	{
		Play.island();
		Host.Step(3.7f);
		Player player = Player.Instance;
		player.transform.position = new Vector3(67, 0, 0);
		Enemy first = levelEnemy();
		// Set about 2.2 units from the player as the wave arrives at 5.2 s, the level enemy is
		// expected to take the attack turn.
		first.transform.position = new Vector3(68, 0, 2);
		List<Enemy> wave = spawned();

		Host.Step(0.5f);
		Assert.True(first.isAttacking);
		Vector3 waiting = wave[0].transform.position;
		Host.Step(0.5f);
		foreach(Enemy e in wave) {
			Assert.False(e.isAttacking);
			Assert.True(e.animator.GetBool("circling"));
		}
		Assert.Equal(waiting, wave[0].transform.position);

		// Sent to x 90, out of reach, the attacker gives its turn to wave[0] alone within 0.1 s;
		// when wave[0] dies the turn goes on to wave[1].
		first.transform.position = new Vector3(90, 0, 0);
		Host.Step(0.1f);
		Assert.True(wave[0].isAttacking);
		Assert.False(wave[1].isAttacking);

		kill(wave[0]);
		Host.Step(0.1f);
		Assert.True(wave[1].isAttacking);
	}

	[Fact]
	public void enemyOutsideAttractionRadiusChasesOnlyOnceHit()
	{
		Play.island();
		Enemy enemy = levelEnemy();
		// Eight units along x is outside the attraction radius: after 1 s the enemy is still over
		// 8 away, and only after takeDamage does it close to under 7.
		Player.Instance.transform.position = enemy.transform.position + new Vector3(8, 0, 0);

		Host.Step(1);
		Assert.True(enemy.distanceToPlayer > 8);
		enemy.takeDamage(1);
		Host.Step(1);
		Assert.True(enemy.distanceToPlayer < 7);
	}

	[Fact]
	public void enemyDeathLeavesThePlayerPlayingPlayerDeathKeepsItsObject()
	{
		Play.island();
		kill(levelEnemy());
		Host.Step(3.7f);
		Assert.False(Player.Instance.isDead);
		Assert.False(ThirdPersonController.Instance.blocked);
		Assert.False(GameManager.Instance.deathMenu.activeSelf);

		Enemy alive = spawned()[0];
		kill(Player.Instance);
		Host.Step(0.1f);
		Assert.Equal(0, Player.Instance.healthManager.HP);
		Assert.NotNull(Play.find("playerchar"));
		Assert.False(alive.isDead);
		Assert.True(alive.animator.GetBool("playerDead"));
	}

	[Fact]
	public void nextWaveWaitsUntilTheSpawnListIsEmpty()
	{
		Play.island();
		Host.Step(3.7f);
		GameObject portal = CheckIfEnemiesDead.Instance.portal;
		foreach(Enemy e in spawned()) {
			kill(e);
		}
		// Killing only the wave leaves the level enemy alive, so 6 s later no wave has come and
		// the portal is still shut; once it dies too, 5.2 s brings two more and the portal opens.
		Host.Step(6);
		Assert.Empty(spawned());
		Assert.False(portal.activeSelf);

		kill(levelEnemy());
		Host.Step(5.2f);
		Assert.Equal(2, spawned().Count);
		Assert.True(portal.activeSelf);
	}
}
