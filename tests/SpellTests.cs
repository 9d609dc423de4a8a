/*
 * Drives the spell system through Play and Host and checks CastController, Element, Spell, Enemy
 * and Player state after each step. Each test starts from Play.island(), builds rune chains with
 * Play.chain or hold, then fires them with castAt, which finds the new Spell by comparing the
 * Spell objects before and after the pointer release. land then steps the host until that spell is
 * destroyed, so HP and status checks made after it see the spell's effect. Several tests zero
 * critRisk before asserting exact HP values.
 */
using UnityEngine;
using System.Collections.Generic;
using Xunit;

public class SpellTests
{
	[Fact]
	public void craftingAChainMakesTheSpellReady()
	{
		Play.island();
		Element fire = Play.find("fire").GetComponent<Element>();
		Element ice = Play.find("ice").GetComponent<Element>();

		Play.chain("fire", "ice");

		// After one chain of two runes the spell is ready and holds both runes in order, and each
		// rune's currentSymbolState counts one use.
		Assert.True(CastController.Instance.spellReady);
		Assert.Equal(new[] { fire, ice }, CastController.Instance.currentSpell);
		Assert.Equal(1, fire.currentSymbolState);
		Assert.Equal(1, ice.currentSymbolState);
	}

	[Fact]
	public void aChainTakesFiveRunesAtMostAndDestroySpellCancelsIt()
	{
		Play.island();
		CastController cast = CastController.Instance;
		Element fire = Play.find("fire").GetComponent<Element>();

		// Reaching destroyspell while the button is still held empties the chain at once, so the
		// release that follows makes no spell ready.
		hold("fire", "ice", "destroyspell");
		Assert.Empty(cast.currentSpell);
		Assert.False(cast.spellCraftingStarted);
		Play.release();
		Assert.False(cast.spellReady);

		// No release comes between these two holds, so the runes add up in one chain. It stops at
		// five, fire has state 2 because it was used twice, and at the cap every rune is inactive.
		hold("fire", "ice", "air");
		Assert.Equal(3, cast.currentSpell.Count);
		Assert.All(cast.currentSpell, e => Assert.Equal(1, e.currentSymbolState));
		hold("fire", "ice", "heal");
		Assert.Equal(5, cast.currentSpell.Count);
		Assert.Equal(2, fire.currentSymbolState);
		Assert.All(cast.elements, e => Assert.False(e.isActive));
		Play.release();
		Assert.True(cast.spellReady);
		Assert.Equal(5, cast.currentSpell.Count);
	}

	[Fact]
	public void aCancelledChainLeavesTheRunesUsableAndNoSpellReady()
	{
		Play.island();
		CastController cast = CastController.Instance;

		// Five runes deactivate every rune; the bin cancels the chain and frees them.
		hold("fire", "ice", "air", "heal", "fire", "destroyspell");
		Play.release();
		Play.chain("ice", "air");
		Assert.True(cast.spellReady);
		Assert.Equal(2, cast.currentSpell.Count);

		// A chain cancelled while a spell is ready: the next release walks.
		hold("ice", "destroyspell");
		Play.release();
		Assert.False(cast.spellReady);
		// With no spell ready, a click on the ground at (5, 5) sets the player's NavMeshAgent
		// destination to (5, 0, 5).
		Play.click(5, 5);
		Assert.Equal(new Vector3(5, 0, 5), Player.Instance.GetComponent<NavMeshAgent>().destination);
	}

	[Fact]
	public void spellsInFlightLandAfterTheNextCastAndAtAnEnemyThatDied()
	{
		Play.island();
		Enemy enemy = Play.find("enemy").GetComponent<Enemy>();
		// critRisk is set to 0 so the damage checks don't depend on a roll.
		enemy.critRisk = 0;

		// Fire is cast at the enemy and ice at the stone before fire lands, so a spell still in
		// flight isn't lost to a later cast.
		Play.chain("fire");
		Spell fire = castAt(enemy.gameObject);
		Play.chain("ice");
		castAt(Play.find("pushablestone"));
		land(fire);
		// A destroyed Unity object compares equal to null only through the overloaded ==, so the
		// test uses == null rather than Assert.Null.
		Assert.True(fire == null);
		Assert.True(enemy.healthManager.HP < 60);

		// The first spell kills it; the second still reaches it and goes.
		enemy.healthManager.HP = 10;
		Play.chain("fire");
		fire = castAt(enemy.gameObject);
		Play.chain("air");
		Spell air = castAt(enemy.gameObject);
		land(fire);
		land(air);
		Assert.True(enemy.isDead);
		Assert.Null(Play.find("enemy"));
		Assert.True(air == null);
	}

	[Fact]
	public void aSpellCastAtAnEnemyFliesThereAndHurtsIt()
	{
		Play.island();
		Enemy enemy = Play.find("enemy").GetComponent<Enemy>();
		// No freeze roll: the summed slow applies.
		effect("ice").EnemySpell.GetComponent<SpellEffect>().freezeChance = 0;

		Play.chain("fire", "ice", "air");
		Spell spell = castAt(enemy.gameObject);
		// Right after the release the spell stands at castPositionEnemy, not at the target, and
		// flies from there.
		Assert.Equal(CastController.Instance.castPositionEnemy.transform.position, spell.transform.position);
		land(spell);

		Assert.True(spell == null);
		float hp = enemy.healthManager.HP;
		Assert.True(hp < 60);
		Assert.True(enemy.isBurning);
		// The summed slow drops the enemy's NavMeshAgent speed below 2, and the burn keeps taking
		// HP, so after 1.1 more the HP is below the value just read.
		Assert.True(enemy.GetComponent<NavMeshAgent>().speed < 2);
		Host.Step(1.1f);
		Assert.True(enemy.healthManager.HP < hp);
	}

	[Fact]
	public void aSpellCastAtTheGroundFallsOnTheMarkerAndHitsWithinTwoUnits()
	{
		Play.island();
		GameObject bush = Play.find("burnablebush");
		GameObject pond = Play.find("freezablepond");
		Enemy enemy = Play.find("enemy").GetComponent<Enemy>();

		// 1.5 units from the bush's side, 4.5 from the pond's.
		Play.chain("fire", "ice", "air");
		// A ground cast makes an AreaSpell that appears 5 above the point, with
		// markerAreaSpellCrash on the ground below it; after 0.6 the spell is within 0.2 of the
		// ground.
		Spell spell = castAt(-33.5f, -8);
		Assert.IsType<AreaSpell>(spell);
		Assert.Equal(new Vector3(-33.5f, 5, -8), spell.transform.position);
		Assert.Equal(new Vector3(-33.5f, 0, -8), CastController.Instance.markerAreaSpellCrash.transform.position);
		Host.Step(0.6f);
		Assert.True(Vector3.Distance(spell.transform.position, new Vector3(-33.5f, 0, -8)) < 0.2f);
		// The bush burns and the pond stays plain, which puts the reach between 1.5 and 4.5 units.
		Assert.True(bush.particleEmitter.emit);
		Assert.Equal("plain", pond.renderer.material.name);

		Play.chain("fire");
		Vector3 p = enemy.transform.position;
		// The enemy stands 1.5 from the cast point, inside the area, so it takes damage without
		// being targeted.
		castAt(p.x + 1.5f, p.z);
		Host.Step(0.6f);
		Assert.True(enemy.healthManager.HP < 60);
	}

	[Fact]
	public void aHealCastAtOneselfRaisesHPAndSolvesTheQuestOnce()
	{
		Play.island();
		Player player = Player.Instance;
		player.critRisk = 0;
		player.healthManager.HP = 50;

		Play.chain("heal");
		land(castAt(player.gameObject));
		// A plain heal adds 20 at once (50 → 70). It also removes QuestHealSelf and sets the
		// animator's hurtQuestSolved.
		Assert.Equal(70, player.healthManager.HP);
		Assert.True(player.GetComponent<QuestHealSelf>() == null);
		Assert.True(player.animator.GetBool("hurtQuestSolved"));

		// Heal with fire: no quest again (the message stays), and the HP rise over time.
		TutorialManager.Instance.showMessage("openinventory", 0);
		Host.Step(0.1f);
		Play.chain("heal", "fire");
		land(castAt(player.gameObject));
		Assert.True(TutorialManager.Instance.messages[2].activeSelf);
		// 70 when the spell lands, 74 after 1.1 more.
		Assert.Equal(70, player.healthManager.HP);
		Host.Step(1.1f);
		Assert.Equal(74, player.healthManager.HP);
	}

	[Fact]
	public void theObjectRuneCastsTheEquippedItemAndUsesItUp()
	{
		Play.island();
		Item crystal = Play.find("crystal").GetComponent<Item>();
		ObjectElement rune = CastController.Instance.objectElement;
		Inventory.Instance.addInventoryItem(crystal);
		Inventory.Instance.putItemInObjectElementSlot(crystal);
		// A chain started anew without the rune leaves the item.
		Play.chain("objectrune");
		Play.chain("fire");
		castAt(20, 0);
		Assert.Same(crystal, rune.itemInSlot);

		Play.chain("objectrune", "fire");
		Assert.Equal(new Element[] { rune, Play.find("fire").GetComponent<Element>() }, CastController.Instance.currentSpell);
		// With the rune in the chain, the spell takes the crystal's mesh for itself and for its
		// transparent copy. The crystal object is destroyed, and the rune is left empty and
		// inactive.
		Spell spell = castAt(20, 0);

		Assert.Equal("crystal", spell.GetComponent<MeshFilter>().mesh.name);
		Assert.Equal("crystal", spell.GetComponent<ObjectElementEffect>().transparentMeshObject.GetComponent<MeshFilter>().mesh.name);
		Assert.True(crystal == null);
		Assert.Null(rune.itemInSlot);
		Assert.False(rune.isActive);
	}

	[Fact]
	public void theSpellCircleMakesTheLastSpellReadyAgain()
	{
		Play.island();
		Enemy enemy = Play.find("enemy").GetComponent<Enemy>();
		GameObject circle = Play.find("spellcircle");
		Play.chain("fire");
		castAt(20, 0);
		// Casting uses up the ready spell, and the circle switches to its spellactive clip.
		Assert.False(CastController.Instance.spellReady);
		Assert.Equal("spellactive", circle.GetComponent<tk2dAnimatedSprite>().currentClip);

		// Clicking the circle makes the last spell ready again with the same runes, so the recast
		// is fire's enemy prefab.
		Play.click(circle);
		Assert.True(CastController.Instance.spellReady);
		Spell spell = castAt(enemy.gameObject);
		Assert.Equal("fire_enemy(Clone)", spell.name);
		land(spell);
		Assert.True(enemy.healthManager.HP < 60);
	}

	[Fact]
	public void laterRunesAndAreaCastsWeakenTheSummedEffects()
	{
		Play.island();
		Play.chain("fire", "ice", "air");
		// The enemy cast and the area cast use the same three runes, so their effect dictionaries
		// can be compared.
		Dictionary<string, float> enemy = castAt(Play.find("enemy")).spellEffects;
		Play.chain("fire", "ice", "air");
		Dictionary<string, float> area = castAt(20, 0).spellEffects;

		// fire whole, ice at 80 %, air at 60 %; on the ground the later ones at 75 % more; slowRate never weakened.
		Assert.Equal(24.0, enemy["freezeChance"], 3);
		Assert.Equal(12.0, enemy["knockOverChance"], 3);
		// For directDamage, fire gives 15 and the later runes 11 together, so the enemy cast has
		// 26 and the ground cast 15 + 11 × 0.75 = 23.25. freezeChance and knockOverChance come
		// wholly from the later runes, so both drop to 75 %: 24 → 18 and 12 → 9.
		Assert.Equal(26.0, enemy["directDamage"], 3);
		Assert.Equal(30.0, enemy["slowRate"], 3);
		Assert.Equal(1.0, enemy["multiplyRate"], 3);
		Assert.Equal(18.0, area["freezeChance"], 3);
		Assert.Equal(9.0, area["knockOverChance"], 3);
		Assert.Equal(23.25, area["directDamage"], 3);
		Assert.Equal(30.0, area["slowRate"], 3);
	}

	[Fact]
	public void aSpecialCombinationCastsItsPrefabInEitherOrder()
	{
		Play.island();
		GameObject enemy = Play.find("enemy");
		Play.chain("ice", "fire");
		Spell first = castAt(enemy);
		Play.chain("fire", "ice");
		Spell second = castAt(enemy);

		foreach(Spell spell in new[] { first, second }) {
			Assert.Equal("steam_enemy(Clone)", spell.name);
			Assert.Equal("fireice", spell.spellCode);
			// Either order gives spellCode fireice and the steam prefab with 35 direct damage.
			// Fire with air matches no combination and casts fire's enemy prefab.
			Assert.Equal(35, spell.spellEffects["directDamage"]);
		}
		Play.chain("fire", "air");
		Assert.Equal("fire_enemy(Clone)", castAt(enemy).name);
	}

	[Fact]
	public void anEnemyIsHealedOnlyByASpellWithoutHarm()
	{
		Play.island();
		Enemy enemy = Play.find("enemy").GetComponent<Enemy>();
		enemy.critRisk = 0;
		enemy.healthManager.HP = 30;

		Play.chain("heal");
		land(castAt(enemy.gameObject));
		// A plain heal gives 30 + 20 = 50. With fire in the chain the spell harms, so the same
		// heal lowers HP instead.
		Assert.Equal(50, enemy.healthManager.HP);
		Play.chain("heal", "fire");
		land(castAt(enemy.gameObject));
		Assert.True(enemy.healthManager.HP < 50);
	}

	[Fact]
	public void aHarmfulSpellOnOneselfHurtsByTheFriendlyFireShare()
	{
		Play.island();
		Player player = Player.Instance;
		player.critRisk = 0;
		// A resistance factor of 0.99.
		player.basicResistanceInPercent = 0.1f;

		Play.chain("fire");
		land(castAt(player.gameObject));
		// With friendlyFireWeakenedInPercent unset, fire on oneself leaves HP at 100 and starts no
		// burn.
		Assert.Equal(100, player.healthManager.HP);
		Assert.False(player.isBurning);

		player.friendlyFireWeakenedInPercent = 50;
		Play.chain("fire");
		land(castAt(player.gameObject));
		// ceil(15 * 50 % * 0.99)
		Assert.Equal(92, player.healthManager.HP);
		Assert.True(player.isBurning);
	}

	// Presses the first, then moves over the others, the button held.
	static void hold(params string[] names)
	{
		// There is no release here; the chain stays open until the caller runs Play.release.
		foreach(string name in names) {
			Play.press(Play.find(name));
		}
	}

	static SpellContainer effect(string rune)
	{
		// Gives the rune's SpellContainer so a test can tune the SpellEffect on its EnemySpell
		// prefab before casting.
		return Play.find(rune).GetComponent<Element>().elementEffect;
	}

	static Spell castAt(GameObject target)
	{
		// Play.at gives the target's ground position as (x, z) for the pointer.
		Vector2 p = Play.at(target);
		return castAt(p.x, p.y);
	}

	// Presses and releases the pointer at (x, z); one frame after the release, the spell it cast.
	static Spell castAt(float x, float z)
	{
		// Snapshot of the existing Spells; any Spell not in it after the release is the new one.
		// Returns null if none appeared.
		Object[] before = Object.FindObjectsOfType(typeof(Spell));
		Host.Pointer(x, z, true);
		Host.Step(0.1f);
		Host.Pointer(x, z, false);
		Host.Step(0.02f);
		foreach(Spell spell in Object.FindObjectsOfType(typeof(Spell))) {
			if(System.Array.IndexOf(before, spell) < 0) {
				return spell;
			}
		}
		return null;
	}

	// Until the spell has hit and is gone.
	static void land(Spell spell)
	{
		// At most 500 steps of 0.02, 10 in all, so a spell that never hits can't hang the test;
		// the loop stops as soon as the destroyed spell compares null.
		for(int i = 0; i < 500 && spell != null; i++) {
			Host.Step(0.02f);
		}
	}
}
