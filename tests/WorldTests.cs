/*
 * Checks how the island reacts to spells and clicks: bespellable objects burning, freezing and
 * being pushed, puzzles running their actions and giving loot, the bird flying off after looting,
 * the dog fetching, and ground clicks walking the player. The cast helper chains runes, clicks the
 * target and steps the host until no Spell is left, so checks made after it see the spell's full
 * effect. mat and near read material names and compare positions.
 */
using UnityEngine;
using Xunit;

public class WorldTests
{
	static string mat(GameObject go)
	{
		// The asserts compare material names such as plain, frozen or burnt.
		return go.renderer.material.name;
	}

	static void cast(string target, params string[] runes)
	{
		Play.chain(runes);
		Play.click(Play.find(target));
		// Steps of 0.1 up to 80 times, 8 in all, stopping once no Spell object is left in the
		// scene.
		for(int i = 0; i < 80 && Object.FindObjectOfType(typeof(Spell)) != null; i++) {
			Host.Step(0.1f);
		}
	}

	static void near(Vector3 expected, Vector3 actual)
	{
		// Positions match within 0.05, and both vectors go into the failure message.
		Assert.True(Vector3.Distance(expected, actual) < 0.05f, expected + " != " + actual);
	}

	[Fact]
	public void spellsPushBurnAndFreezeBespellableObjects()
	{
		Play.island();
		Play.find("ice").GetComponent<SpellContainer>().EnemySpell.GetComponent<SpellEffect>().multiplyRate = 1;
		TutorialManager.Instance.showMessage("lootthebird", 0);
		GameObject stone = Play.find("pushablestone"), bush = Play.find("burnablebush"), pond = Play.find("freezablepond");
		// The stone should end 3 units further along the line from the player to the stone. For
		// example, a stone 4 east of the player ends 7 east.
		Vector3 pushedTo = stone.transform.position + (stone.transform.position - Play.find("playerchar").transform.position).normalized * 3;

		cast("pushablestone", "air");
		cast("burnablebush", "fire");
		near(pushedTo, stone.transform.position);
		Assert.NotNull(Play.find("secretrune"));
		// After the push, secretrune exists and the dialogue box is open 2 above the player. The
		// lootthebird message shown earlier is gone.
		Assert.True(Dialogue.Instance.dialogueBox.activeSelf);
		near(Play.find("playerchar").transform.position + Vector3.up * 2, Dialogue.Instance.dialogueBox.transform.position);
		Assert.Null(Play.find("lootthebird"));
		Assert.True(bush.particleEmitter.emit);
		Assert.Equal("plain", mat(bush));

		cast("freezablepond", "ice");
		// By the time the ice spell has landed, the bush's burn has ended: no emission, and the
		// material is burnt.
		Assert.False(bush.particleEmitter.emit);
		Assert.Equal("burnt", mat(bush));
		Assert.Equal("frozen", mat(pond));
		Assert.Equal(0, pond.GetComponent<Animator>().speed);
		// The pond is still frozen after 5 more and plain after 6.5, so the freeze ends between
		// the two.
		Host.Step(5);
		Assert.Equal("frozen", mat(pond));
		Host.Step(1.5f);
		Assert.Equal("plain", mat(pond));
	}

	[Fact]
	public void matchingSpellsRunThePuzzlesActions()
	{
		Play.island();
		GameObject burn = Play.find("burnpuzzle"), down = Play.find("movedownpuzzle");
		OffMeshLink link = burn.GetComponent<OffMeshLink>();

		cast("freezepuzzle", "ice");
		cast("growpuzzle", "heal");
		cast("bird", "air");
		cast("movedownpuzzle", "fire", "ice");
		cast("burnpuzzle", "fire");

		Assert.True(burn.particleEmitter.emit);
		Assert.Equal("frozen", mat(Play.find("freezepuzzle")));
		Assert.Equal(new Vector3(2, 2, 2), Play.find("growpuzzle").transform.localScale);
		Assert.Equal(RigidbodyConstraints.FreezeAll, Play.find("bird").rigidbody.constraints);
		Assert.NotNull(Play.find("lootthebird"));
		near(new Vector3(-39, -2, 8), down.transform.position);
		// After 1.2 more, the burn puzzle is removed, its OffMeshLink is activated and pathisfree
		// is shown, while the freeze puzzle is still frozen.
		Host.Step(1.2f);

		Assert.Null(Play.find("burnpuzzle"));
		Assert.True(link.activated);
		Assert.NotNull(Play.find("pathisfree"));
		Assert.Equal("frozen", mat(Play.find("freezepuzzle")));
	}

	[Fact]
	public void aLootedBirdThawsAndFliesOff()
	{
		Play.island();
		GameObject bird = Play.find("bird");
		Item feather = Play.find("feather").GetComponent<Item>();
		cast("bird", "air");
		Host.Step(3);

		// Looting puts the feather in the first slot, adds BirdUnfreezeAndFly and removes the
		// rigidbody. The bird then turns plain, flies at animator speed 1, rises above 3 and is
		// destroyed.
		Play.click(bird);
		Host.Step(3.5f);
		Assert.Same(feather, Inventory.Instance.inventorySlots[0].itemInSlot);
		Assert.NotNull(bird.GetComponent<BirdUnfreezeAndFly>());
		Assert.Null(bird.rigidbody);

		Host.Step(1.5f);
		Assert.Equal("plain", mat(bird));
		Assert.True(bird.GetComponent<Animator>().GetBool("isFlying"));
		Assert.Equal(1, bird.GetComponent<Animator>().speed);
		Host.Step(1);
		Assert.NotNull(Play.find("openinventory"));
		Assert.True(bird.transform.position.y > 3);
		Host.Step(3);
		Assert.Null(Play.find("bird"));
	}

	[Fact]
	public void theDogFetchesTheStickHome()
	{
		Play.island();
		GameObject dog = Play.find("dog"), stick = Play.find("stick"), home = Play.find("doghome");

		// Within 4, the dog carries the stick one unit above itself through FollowSomething; 3
		// more bring both home, where the follow is removed.
		dog.GetComponent<ActionHandler>().goAndFetch(stick.transform, stick, home.transform);
		Host.Step(4);
		Assert.NotNull(stick.GetComponent<FollowSomething>());
		near(dog.transform.position + Vector3.up, stick.transform.position);

		Host.Step(3);
		Assert.Null(stick.GetComponent<FollowSomething>());
		near(home.transform.position, dog.transform.position);
		near(home.transform.position + Vector3.up, stick.transform.position);
	}

	[Fact]
	public void theGroundWalksThePlayerButAButtonDoesNot()
	{
		Play.island();
		GameObject player = Play.find("playerchar");

		// A ground click walks the player there and puts playermarker 0.1 above the point.
		Play.click(5, -5);
		Host.Step(2);
		near(new Vector3(5, 0, -5), player.transform.position);
		near(new Vector3(5, 0.1f, -5), Play.find("playermarker").transform.position);

		// A click on the inventory button opens the inventory without moving the player.
		Play.click(Play.find("inventorybutton"));
		Host.Step(2);
		Assert.True(Inventory.Instance.isOpen);
		near(new Vector3(5, 0, -5), player.transform.position);
	}

	[Fact]
	public void burningAndFreezingOneObjectUndoEachOther()
	{
		Play.island();
		GameObject bush = Play.find("burnablebush");
		Bespellable b = bush.GetComponent<Bespellable>();

		// Burning after a freeze cancels it: the material is plain, with emission, and is still
		// plain after 2.5.
		b.freeze(2);
		b.burn(3);
		Assert.Equal("plain", mat(bush));
		Assert.True(bush.particleEmitter.emit);
		Host.Step(2.5f);
		Assert.Equal("plain", mat(bush));

		// Freezing during a burn stops the emission and shows frozen. When the 1-unit freeze runs
		// out, between 0.6 and 1.2, the bush turns burnt.
		b.freeze(1);
		Assert.False(bush.particleEmitter.emit);
		Assert.Equal("frozen", mat(bush));
		Host.Step(0.6f);
		Assert.Equal("frozen", mat(bush));
		Host.Step(0.6f);
		Assert.Equal("burnt", mat(bush));
	}

	[Fact]
	public void shortMaterialListsReuseTheirFirstMaterial()
	{
		Play.island();
		Bespellable pond = Play.find("freezablepond").GetComponent<Bespellable>();
		GameObject stick = Play.find("stick");
		// stick and doghome join affectedObjects, so the pond's material changes reach them; stick
		// takes frozen, plain and burnt like the pond itself.
		pond.affectedObjects.Add(stick);
		pond.affectedObjects.Add(Play.find("doghome"));

		pond.freeze(0);
		Assert.Equal("frozen", mat(stick));
		pond.unfreeze();
		Assert.Equal("plain", mat(stick));
		pond.burn(0.5f);
		Host.Step(0.6f);
		Assert.Equal("burnt", mat(stick));
		Assert.Equal("burnt", mat(pond.gameObject));
	}

	[Fact]
	public void aPuzzleIgnoresOtherCodesAndAreaSpellsUnlessAreaActivated()
	{
		Play.island();
		GameObject burn = Play.find("burnpuzzle"), freeze = Play.find("freezepuzzle");
		// A burn puzzle hit by ice is, 2 later, neither removed nor emitting.
		cast("burnpuzzle", "ice");
		Host.Step(2);
		Assert.NotNull(Play.find("burnpuzzle"));
		Assert.False(burn.particleEmitter.emit);

		Play.chain("ice");
		// A ground ice cast at this point leaves freezepuzzle plain until areaSpellActivated is
		// set; after that the same cast freezes it.
		Play.click(-23, 10.5f);
		Host.Step(1);
		Assert.Equal("plain", mat(freeze));
		freeze.GetComponent<PuzzleObject>().areaSpellActivated = true;
		Play.chain("ice");
		Play.click(-23, 10.5f);
		Host.Step(1);
		Assert.Equal("frozen", mat(freeze));
	}

	[Fact]
	public void aPuzzleIsLootedOnlyOnceAndOnlyOnceSolved()
	{
		Play.island();
		Item crystal = Play.find("crystal").GetComponent<Item>();
		InventorySlot first = Inventory.Instance.inventorySlots[0], second = Inventory.Instance.inventorySlots[1];
		// A click before the heal solves the puzzle loots nothing. After the heal, one click loots
		// the crystal into slot 0, and a second click leaves slot 1 empty.
		Play.click(Play.find("growpuzzle"));
		Host.Step(6);
		Assert.Null(first.itemInSlot);

		cast("growpuzzle", "heal");
		Play.click(Play.find("growpuzzle"));
		Host.Step(1);
		Assert.Same(crystal, first.itemInSlot);
		Play.click(Play.find("growpuzzle"));
		Host.Step(1);
		Assert.Null(second.itemInSlot);
	}
}
