/*
 * Registers two scene builders with Host and builds each scene entirely in code. buildStartMenu
 * makes the menu's camera, a kept object that changes scenes, music, dialogue and two clickable
 * boxes. buildIsland wires the HUD, player, casting runes, inventory, puzzles, villagers and
 * enemies. Small factories add the components and placeholder sizes, so each builder reads as a
 * list of placements. The three materials are shared static state created at the start of
 * buildIsland, and shown, character and materials read them, so they must exist before any of
 * those run.
 */
using UnityEngine;

/// <summary>
/// The game's two levels, built from its classes as the editor's scenes would hold them, with plain
/// placeholders for the art. Layout: the main camera looks down from (0, 30, 0), so pointer (x, y) is
/// world (x, z); the HUD camera looks down from (1000, 30, 0), so pointer (x, y) reaches HUD objects at
/// (1000 + x, 0, y), all at pointer y -20 or lower. Everything stands on the ground's top, y 0.
/// </summary>
public static class Levels
{
	/// <summary>
	/// Program's pointerAt treats any x at or above half of this (500) as a HUD object, so world
	/// objects must stay below x 500.
	/// </summary>
	public const float hudX = 1000f;

	/// <summary>
	/// Null until buildIsland assigns them; shown, character and materials read them afterward.
	/// </summary>
	static Material plain, frozen, burnt;

	public static void register()
	{
		// The second name must match the sceneToJumpTo that buildIsland gives the level trigger.
		Host.AddScene("startmenu", buildStartMenu);
		Host.AddScene("island_of_moribound", buildIsland);
	}

	static void buildStartMenu()
	{
		// Depth 0 also gives this camera the bloom effect, since camera adds MobileBloom only at
		// depth 0.
		camera("maincamera", 0, 0).tag = "MainCamera";

		GameObject keep = obj("DontDestroy", 0, 0, 0);
		keep.AddComponent<DontDestroy>();
		// The loading text is a child of the kept object, and it is switched off only after its
		// LoadingText has been handed to the changer.
		GameObject loading = obj("LoadingText", 0, 0, 0, keep);
		SceneChanger changer = keep.AddComponent<SceneChanger>();
		changer.loadingText = loading.AddComponent<LoadingText>();
		changer.glowIsOn = true;
		loading.SetActive(false);
		keep.AddComponent<CameraFading>();

		music();
		dialogue();
		GameObject villager = obj("menuvillager", 0, 0, 6);
		villager.AddComponent<TalkyVillager>();
		// GetComponent reads the TalkyVillager added just above, so that line must come first.
		obj("intro", 0, 0, 0).AddComponent<Intro>().villager = villager.GetComponent<TalkyVillager>();
		// Program clicks these boxes by name: x 6 and z -6 are below 500, so pointerAt reaches
		// credits at pointer (6, -6) and start_from_menu at (-6, -6).
		box("credits", 6, 0, -6, 3, 1, 2).AddComponent<Credits>();
		box("start_from_menu", -6, 0, -6, 3, 1, 2).AddComponent<start_from_menu>();
	}

	static void buildIsland()
	{
		// These come first because shown, character and materials below read the statics.
		plain = mat("plain");
		frozen = mat("frozen");
		burnt = mat("burnt");

		// First the objects whose Awake others read.
		GameManager manager = obj("gamemanager", 0, 0, 0).AddComponent<GameManager>();
		manager.elementsAreVisibleAtStart = true;
		// At hudX + 10 and z -70 the menu lies under pointer (10, -70); the restart button is its
		// child at the same spot.
		manager.deathMenu = obj("deathmenu", hudX + 10, 0, -70);
		hudBox("restartbutton", 10, -70, manager.deathMenu).AddComponent<RestartAfterDeath>();
		// It is deactivated after its child is built, so both start hidden and show together
		// later.
		manager.deathMenu.SetActive(false);
		obj("mobiledebugger", 0, 0, 0).AddComponent<MobileDebugger>();
		PauseManager pause = obj("pausemanager", 0, 0, 0).AddComponent<PauseManager>();
		pause.pauseMenu = obj("pausemenu", hudX, 0, -70);
		hudBox("resumebutton", 0, -70, pause.pauseMenu).AddComponent<ResumeGameButton>();
		pause.pauseMenu.SetActive(false);
		Interface hud = obj("interface", hudX, 0, 0).AddComponent<Interface>();
		// Depth 10 makes the HUD camera draw after the main camera's depth 0, and by camera's rule
		// it gets no bloom.
		hud.interfaceCam = camera("interfacecam", hudX, 10).GetComponent<Camera>();
		GameObject circle = hudBox("spellcircle", 20, -25);
		circle.AddComponent<tk2dAnimatedSprite>();
		hud.spellCircle = circle.AddComponent<SavedSpellInCircle>();
		circle.AddComponent<SpellCircleTutorial>();
		// Starts hidden at y 1; Interface switches it on and moves it under the pointer.
		hud.mouseParticles = obj("mouseparticles", hudX, 1, 0);
		hud.mouseParticles.AddComponent<ParticleEmitter>();
		hud.mouseParticles.SetActive(false);

		// The ground is 1 high and centred at y -0.5, so its top is y 0. Being 200 wide, it spans
		// -100 to 100 in x and z, which covers the spawn at x 70 but not the HUD at x 1000.
		box("ground", 0, -0.5f, 0, 200, 1, 200);
		camera("maincamera", 0, 0).tag = "MainCamera";
		obj("settimescale", 0, 0, 0).AddComponent<SetTimeScaleToOne>();
		music();
		dialogue();
		obj("gamesaver", 0, 0, 0).AddComponent<GameSaver>();

		// The player, at the start spot.
		GameObject player = obj("playerchar", 0, 0, 0);
		player.tag = "Player";
		// Layer 2 is Unity's built-in Ignore Raycast layer, shared here with the level trigger and
		// the enemy weapons.
		player.layer = 2;
		// 100 HP and a speed of 6, with a shown body child at the player's x and z.
		character<Player>(player, 100, 6);
		player.AddComponent<ThirdPersonController>();
		player.AddComponent<QuestHealSelf>();
		obj("playermarker", 0, 0.1f, 0).AddComponent<FollowPlayer>();
		SettingsActionLevel settings = obj("settingsactionlevel", 0, 0, 0).AddComponent<SettingsActionLevel>();
		// This reads the Animator that character added, so it depends on that call running first.
		settings.playerAnimator = player.GetComponent<Animator>();
		// This level plays the heal quest, so the shortcut that marks it solved stays off.
		settings.enabled = false;

		// Casting: the controller, its markers, the special combinations, the runes.
		GameObject cast = obj("castcontroller", 0, 0, 0);
		cast.AddComponent<LineRenderer>();
		CastController caster = cast.AddComponent<CastController>();
		caster.interfaceCam = hud.interfaceCam;
		// Both markers are children of the player at 1 and 4 units above its origin, so they move
		// with it.
		caster.castPositionEnemy = obj("castpositionenemy", 0, 1, 0, player);
		caster.castPositionPlayer = obj("castpositionplayer", 0, 4, 0, player);
		caster.markerAreaSpellCrash = obj("spellcrashmarker", 0, 0, 0);
		caster.markerAreaSpellCrash.AddComponent<SpellTarget>();
		caster.spellSpeed = 10;
		caster.spellStrenghtReducingInPercent = 20;
		caster.areaspellReducingInPercent = 25;
		GameObject areaMarker = obj("areaspellmarker", 0, 0, 0);
		caster.areaSpellMarker = areaMarker.AddComponent<AreaSpellMarker>();
		// At 0.05 the marker sits just above the ground's top at y 0.
		caster.areaSpellMarker.marker = shown(obj("marker", 0, 0.05f, 0, areaMarker));
		caster.areaSpellMarker.scaleUpTime = 0.5f;
		caster.areaSpellMarker.scaleDownTime = 0.5f;

		SpellDictionary dictionary = obj("spelldictionary", 0, 0, 0).AddComponent<SpellDictionary>();
		GameObject steam = obj("steam", 0, 0, 0, dictionary.gameObject);
		SpecialSpellContainer steamSpells = steam.AddComponent<SpecialSpellContainer>();
		steamSpells.spellReference = "fireice";
		// Traced through spellEffect, these values give slowRate 20, multiplyRate 1 and
		// directDamage 35, with all others 0. The reference "fireice" matches the solution of the
		// move-down puzzle below.
		fillEffects(steamSpells, "steam", false, 0, 0, 20, 0, 0, 1, 35, 0);
		dictionary.steam = steamSpells;
		dictionary.specialSpellGO.Add(steam);

		// SpellEffect values: ignite, freezeChance, slowRate, knockOverChance, throwBack, multiplyRate, directDamage, directHeal.
		caster.elements.Add(rune<StandardElement>("fire", -20, "fire", "ig", Color.red, 5, 0, 0, 0, 0, 0, 15, 0));
		caster.elements.Add(rune<StandardElement>("ice", -15, "ice", "glac", Color.cyan, 0, 30, 30, 0, 0, 0, 10, 0));
		caster.elements.Add(rune<StandardElement>("air", -10, "air", "ven", Color.white, 0, 0, 0, 20, 3, 0, 5, 0));
		caster.elements.Add(rune<StandardElement>("heal", -5, "heal", "sal", Color.green, 0, 0, 0, 0, 0, 0, 0, 20));
		// Because T is ObjectElement here, rune makes all four of its effect prefabs carry an
		// ObjectElementEffect; all its values are 0.
		caster.objectElement = rune<ObjectElement>("objectrune", 0, "", "res", Color.yellow, 0, 0, 0, 0, 0, 0, 0, 0);
		caster.objectElement.elementHasObjectSlot = true;
		caster.elements.Add(caster.objectElement);
		// A rune hidden until the pushable stone shows it.
		StandardElement secretRune = rune<StandardElement>("secretrune", -25, "earth", "terr", Color.gray, 0, 0, 0, 30, 4, 0, 10, 0);
		// It is not added to caster.elements here; the stone below holds it as showElementObject.
		secretRune.gameObject.SetActive(false);
		// Pointer (10, -25) is on the rune row, between the object rune at 0 and the spell circle
		// at 20.
		hudBox("destroyspell", 10, -25).AddComponent<DestroySpell>();

		// The inventory, its button and the buttons of its slots.
		Inventory inventory = obj("inventory", hudX, 0, -45).AddComponent<Inventory>();
		for(int i = 0; i < 4; i++) {
			// Slots land at x -15, -10, -5 and 0 under pointer y -45, named slot1 to slot4;
			// Program clicks slot1 by that name.
			GameObject slot = hudBox("slot" + (i + 1), -15 + 5 * i, -45, inventory.gameObject);
			slot.AddComponent<tk2dAnimatedSprite>();
			inventory.inventorySlots.Add(slot.AddComponent<InventorySlot>());
		}
		// A HUD sprite's scale (the button pulses by 60 when an item comes in), with a box of 3 like the others.
		GameObject inventoryButton = box("inventorybutton", hudX + 30, 0, -25, 0.05f, 0.05f, 0.05f);
		inventoryButton.transform.localScale = new Vector3(60, 60, 60);
		inventory.inventoryButton = inventoryButton.AddComponent<InventoryButton>();
		inventory.elementObject = caster.objectElement;
		// The object rune's four prefabs already exist because rune ran fillEffects for it, so
		// each GetComponent finds the SpellEffect that spellEffect added.
		SpellContainer objectSpells = caster.objectElement.elementEffect;
		inventory.elementObjectPlayerSpell = objectSpells.PlayerSpell.GetComponent<SpellEffect>();
		inventory.elementObjectEnemySpell = objectSpells.EnemySpell.GetComponent<SpellEffect>();
		inventory.elementObjectAreaSpell = objectSpells.AreaSpell.GetComponent<SpellEffect>();
		inventory.elementObjectPuzzleSpell = objectSpells.PuzzleSpell.GetComponent<SpellEffect>();
		// These HUD buttons sit under pointers (30, -35), (35, -35) and (40, -25).
		hudBox("dropbutton", 30, -35).AddComponent<DropButton>();
		hudBox("unequipbutton", 35, -35).AddComponent<UnequipButton>();
		hudBox("menubutton", 40, -25).AddComponent<ButtonStartMenu>();

		// Tutorial messages, shown one at a time.
		TutorialManager tutorials = obj("tutorialmanager", hudX - 20, 0, -70).AddComponent<TutorialManager>();
		// These names match the tutorial messages that the burn puzzle and the bird ask for below.
		// Each one starts hidden at the manager's spot, under pointer (-20, -70).
		foreach(string message in new string[] { "pathisfree", "lootthebird", "openinventory" }) {
			GameObject shownMessage = obj(message, hudX - 20, 0, -70, tutorials.gameObject);
			shownMessage.SetActive(false);
			tutorials.messages.Add(shownMessage);
		}

		// Puzzles, west of the start spot, row z 8.
		ActionHandler burnPuzzle = puzzle("burnpuzzle", -15, 0, 8, "fire", "burnAndDestroy");
		burnPuzzle.gameObject.AddComponent<ParticleEmitter>().emit = false;
		burnPuzzle.burnTime = 1;
		burnPuzzle.showTutorialMsgAfterDestruction = "pathisfree";
		burnPuzzle.unlockOffmeshLinkOnDestroy = true;
		// The link starts off, and unlockOffmeshLinkOnDestroy above is set so that destroying the
		// puzzle can switch it on.
		burnPuzzle.gameObject.AddComponent<OffMeshLink>().activated = false;
		ActionHandler freezePuzzle = puzzle("freezepuzzle", -23, 0, 8, "ice", "freeze");
		materials(freezePuzzle.gameObject.AddComponent<Bespellable>());
		ActionHandler growPuzzle = puzzle("growpuzzle", -31, 0, 8, "heal", "grow");
		growPuzzle.gameObject.AddComponent<Plant>().grownScale = 2;
		// The crystal's values give freezeChance 20, slowRate 20 and directDamage 20; it is
		// consumed on use.
		growPuzzle.GetComponent<PuzzleObject>().loot = item("crystal", -31, 0, 11, "crystal", true, 0, 20, 20, 0, 0, 0, 20, 0);
		puzzle("movedownpuzzle", -39, 0, 8, "fireice", "moveDown").transform.localScale = new Vector3(2, 2, 2);

		// The frozen bird, row z -8: an air spell drops it, then it can be looted.
		ActionHandler bird = puzzle("bird", -15, 2, -8, "air", "dropToFloor");
		bird.showTutorialMessage = "lootthebird";
		bird.doAfterLooting = "BirdUnfreezeAndFly";
		// The feather lies 2 units east of the bird on the ground, with directHeal 15, and is not
		// consumed.
		bird.GetComponent<PuzzleObject>().loot = item("feather", -13, 0, -8, "feather", false, 0, 0, 0, 0, 0, 0, 0, 15);
		bird.gameObject.AddComponent<Animator>();
		bird.gameObject.AddComponent<Bird>();
		materials(bird.gameObject.AddComponent<Bespellable>());
		// bird.renderer exists because puzzle gave the box a MeshRenderer through shown; the bird
		// starts with the frozen material.
		bird.renderer.material = frozen;

		// Bespellable objects, row z -8.
		Bespellable stone = bespellable("pushablestone", -23, -8);
		stone.pushable = true;
		stone.showElementObject = secretRune;
		stone.diaologueText = "Something glows under the stone!";
		// The stone's dialogue line is spoken from the player.
		stone.dialogueOriginObj = player;
		stone.removeCurrentTutorialMsg = true;
		Bespellable bush = bespellable("burnablebush", -31, -8);
		bush.burnForSeconds = 3;
		bush.gameObject.AddComponent<ParticleEmitter>().emit = false;
		Bespellable pond = bespellable("freezablepond", -39, -8);
		pond.freezeForSeconds = 3;
		pond.gameObject.AddComponent<Animator>();

		// The dog that fetches the stick home.
		GameObject dog = obj("dog", -47, 0, -8);
		dog.AddComponent<NavMeshAgent>();
		dog.AddComponent<SimpleNPC>();
		dog.AddComponent<ActionHandler>();
		// The stick lies 8 units west of the dog, and the dog's home lies 4 units south of the
		// dog.
		shown(obj("stick", -55, 0, -8));
		obj("doghome", -47, 0, -12);

		// Villagers, row z 14.
		obj("villager", -15, 0, 14).AddComponent<TalkyVillager>();
		obj("elder", -23, 0, 14).AddComponent<AuthorityVillager>();
		AfterDialogueAction afterDialogue = obj("afterdialogue", -31, 0, 14).AddComponent<AfterDialogueAction>();
		afterDialogue.scriptToAddAndExecute = "SpellMixingTutorial";
		afterDialogue.objToAddScriptTo = cast;

		// Small helpers, east of the start spot.
		WayMarkerManager wayMarkers = obj("waymarkers", 10, 0, -12).AddComponent<WayMarkerManager>();
		for(int i = 0; i < 4; i++) {
			// For i 0 to 3 the markers land at (7, -15), (13, -15), (7, -9) and (13, -9), around
			// the manager at (10, -12). The array is written by index, so it must already hold at
			// least four entries.
			GameObject marker = shown(obj("waymarker" + (i + 1), 10 + (i % 2 == 0 ? -3 : 3), 0, -12 + (i < 2 ? -3 : 3), wayMarkers.gameObject));
			wayMarkers.waymarkers[i] = marker.AddComponent<WayMarker>();
		}
		GameObject particleMesh = obj("particlemesh", 10, 0, 12);
		particleMesh.AddComponent<MeshFilter>().mesh = mesh("particle");
		particleMesh.AddComponent<ChangeParticleMesh>().meshToUse = mesh("star");
		GameObject responsive = obj("responsive", 14, 0, 12);
		responsive.AddComponent<Animator>();
		responsive.AddComponent<Responsive>();
		// The box is 1 high, centred at y 1, so it spans y 0.5 to 1.5 and is reached at pointer
		// (0, 12); it reloads this same level.
		GameObject levelTrigger = box("leveltrigger", 0, 1, 12, 2, 1, 2);
		levelTrigger.collider.isTrigger = true;
		levelTrigger.layer = 2;
		levelTrigger.AddComponent<SceneChangeTrigger>().sceneToJumpTo = "island_of_moribound";

		// Enemies, far east: one patrolling, a spawner, and the portal that opens when the level's enemies are dead.
		PatrolPoint[] points = { patrolPoint("patrolpoint1", 50, -8), patrolPoint("patrolpoint2", 50, 8) };
		// The enemy stands at x 50, halfway between its patrol points at z -8 and z 8.
		Enemy enemy = makeEnemy(obj("enemy", 50, 0, 0));
		enemy.isOnPatrol = true;
		enemy.patrolPoints.AddRange(points);
		GameObject enemySettings = obj("enemysettings", 0, 0, 0);
		// Only this placed enemy is listed; spawned enemies are not added here.
		enemySettings.AddComponent<EnemiesLevelSettings>().enemiesInLevel.Add(enemy);
		enemySettings.AddComponent<EnemyAttackController>();
		GameObject portal = shown(obj("portal", 60, 0, -12));
		portal.SetActive(false);
		enemySettings.AddComponent<CheckIfEnemiesDead>().portal = portal;
		SpawnController spawn = obj("spawn", 70, 0, 0).AddComponent<SpawnController>();
		spawn.portalParticleEmitter = obj("spawnportal", 70, 0, 0, spawn.gameObject).AddComponent<ParticleEmitter>();
		// The prefab gets the same enemy setup as the placed one, at the position the prefab
		// holds.
		GameObject spawned = Host.Prefab("spawnedenemy");
		makeEnemy(spawned);
		spawn.enemyPrefab = spawned;
		spawn.enemiesInWave = 2;
	}

	static GameObject obj(string name, float x, float y, float z, GameObject parent = null)
	{
		GameObject go = new GameObject(name);
		if(parent != null) {
			// The parent is set before position, and position is in world space, so (x, y, z) is
			// always the final world spot. Child coordinates in this file are therefore given in
			// world terms, as with rune's hook at hudX + x.
			go.transform.parent = parent.transform;
		}
		go.transform.position = new Vector3(x, y, z);
		return go;
	}

	static GameObject box(string name, float x, float y, float z, float sizeX, float sizeY, float sizeZ, GameObject parent = null)
	{
		GameObject go = obj(name, x, y, z, parent);
		go.AddComponent<Collider>().size = new Vector3(sizeX, sizeY, sizeZ);
		return go;
	}

	// A HUD object under pointer (x, y).
	static GameObject hudBox(string name, float x, float y, GameObject parent = null)
	{
		// Every HUD box is 3 by 1 by 3 at y 0, and pointer (x, y) maps to world (hudX + x, 0, y).
		return box(name, hudX + x, 0, y, 3, 1, 3, parent);
	}

	static GameObject shown(GameObject go)
	{
		// Every shown object shares the one plain material, so it must be created before this
		// runs.
		go.AddComponent<MeshRenderer>().material = plain;
		return go;
	}

	static Material mat(string name)
	{
		Material material = new Material(Shader.Find("Diffuse"));
		material.name = name;
		return material;
	}

	static Mesh mesh(string name)
	{
		Mesh placeholder = new Mesh();
		placeholder.name = name;
		return placeholder;
	}

	// A camera looking down from height 30, with the bloom effect on the main one.
	static GameObject camera(string name, float x, float depth)
	{
		// The camera sits at height 30 and z 0 over x; its depth also decides bloom.
		GameObject go = obj(name, x, 30, 0);
		go.AddComponent<Camera>().depth = depth;
		if(depth == 0) {
			go.AddComponent<MobileBloom>();
		}
		return go;
	}

	// Each level's own music, played from its start.
	static void music()
	{
		GameObject music = obj("music", 0, 0, 0);
		music.AddComponent<AudioSource>();
		music.AddComponent<MusicManager>();
	}

	static void dialogue()
	{
		Dialogue dialogue = obj("dialogue", 0, 0, 0).AddComponent<Dialogue>();
		// The box is a child 2 units above the dialogue object and starts hidden.
		dialogue.dialogueBox = obj("dialoguebox", 0, 2, 0, dialogue.gameObject);
		dialogue.dialogueBox.SetActive(false);
	}

	static T character<T>(GameObject go, float hp, float speed) where T : Character
	{
		go.AddComponent<HealthManager>().maxHP = hp;
		go.AddComponent<NavMeshAgent>().speed = speed;
		go.AddComponent<Animator>();
		go.AddComponent<Collider>().size = new Vector3(1, 2, 1);
		// The body sits at the character's x and z on the ground, and it serves as the size
		// reference and as the object that takes the materials.
		GameObject body = shown(obj("body", go.transform.position.x, 0, go.transform.position.z, go));
		T character = go.AddComponent<T>();
		character.sizeReferenceObject = body;
		character.affectedObjects.Add(body);
		character.defaultMaterial.Add(plain);
		character.frozenMaterial.Add(frozen);
		return character;
	}

	// An enemy with its weapon, in the scene or in a prefab.
	static Enemy makeEnemy(GameObject go)
	{
		go.tag = "enemy";
		// Enemies get 60 HP and a speed of 2.
		Enemy enemy = character<Enemy>(go, 60, 2);
		enemy.attractionRadius = 6;
		Vector3 p = go.transform.position;
		// At 1.4 wide, the weapon reaches 0.2 past each side of the 1-wide character collider.
		GameObject weapon = box("weapon", p.x, 1, p.z, 1.4f, 0.6f, 1.4f, go);
		weapon.collider.isTrigger = true;
		weapon.tag = "weapon";
		weapon.layer = 2;
		// The owner is set here, so DamageDealer.Start skips its parent lookup.
		weapon.AddComponent<DamageDealer>().damageDealerOwner = enemy;
		return enemy;
	}

	static PatrolPoint patrolPoint(string name, float x, float z)
	{
		return obj(name, x, 0, z).AddComponent<PatrolPoint>();
	}

	// A rune on the HUD's row, pointer y -25, with its four effect prefabs.
	static T rune<T>(string name, float x, string identifier, string syllable, Color color, params float[] values) where T : Element
	{
		GameObject go = hudBox(name, x, -25);
		go.AddComponent<tk2dAnimatedSprite>();
		T element = go.AddComponent<T>();
		element.elementName = name;
		element.elementIdentifier = identifier;
		element.syllable = syllable;
		element.elementColor = color;
		// For the fire rune this gives fire_idle, fire_1, fire_2, fire_3 and fire_inactive.
		element.symbolStateNames = new string[] { name + "_idle", name + "_1", name + "_2", name + "_3", name + "_inactive" };
		// The hook sits at z -24, one unit above the rune on the pointer's y.
		element.hook = obj("hook", hudX + x, 0, -24, go);
		SpellContainer effects = go.AddComponent<SpellContainer>();
		fillEffects(effects, name, typeof(T) == typeof(ObjectElement), values);
		element.elementEffect = effects;
		return element;
	}

	static void fillEffects(SpellContainer container, string name, bool objectRune, params float[] values)
	{
		container.PlayerSpell = spellPrefab(name + "_player", false, objectRune, values);
		container.EnemySpell = spellPrefab(name + "_enemy", false, objectRune, values);
		// Only the area prefab is built with area set, so it alone gets an AreaSpell; the names
		// end in _player, _enemy, _area and _puzzle.
		container.AreaSpell = spellPrefab(name + "_area", true, objectRune, values);
		container.PuzzleSpell = spellPrefab(name + "_puzzle", false, objectRune, values);
	}

	static GameObject spellPrefab(string name, bool area, bool objectRune, float[] values)
	{
		GameObject prefab = Host.Prefab(name);
		spellEffect(prefab, values);
		prefab.AddComponent<ParticleEmitter>();
		prefab.AddComponent<ParticleAnimator>();
		shown(prefab);
		GameObject explosion = obj("particleExplosion", 0, 0, 0, prefab);
		// The explosion child starts without emitting.
		explosion.AddComponent<ParticleEmitter>().emit = false;
		explosion.AddComponent<ParticleAnimator>();
		explosion.AddComponent<AudioSource>();
		explosion.AddComponent<ParticleExplosion>();
		ElementEffect effect;
		if(objectRune) {
			prefab.AddComponent<MeshFilter>();
			ObjectElementEffect objectEffect = prefab.AddComponent<ObjectElementEffect>();
			objectEffect.transparentMeshObject = obj("transparentMesh", 0, 0, 0, prefab);
			objectEffect.transparentMeshObject.AddComponent<MeshFilter>();
			effect = objectEffect;
		}
		else {
			effect = prefab.AddComponent<ElementEffect>();
		}
		effect.particleExplosion = explosion;
		if(area) {
			prefab.AddComponent<AreaSpell>();
		}
		return prefab;
	}

	static SpellEffect spellEffect(GameObject go, float[] values)
	{
		SpellEffect effect = go.AddComponent<SpellEffect>();
		// Values are read by index 0 to 7, so a call needs at least eight values or indexing
		// throws; every call in this file passes exactly eight.
		effect.ignite = values[0];
		effect.freezeChance = values[1];
		effect.slowRate = values[2];
		effect.knockOverChance = values[3];
		effect.throwBack = values[4];
		effect.multiplyRate = values[5];
		effect.directDamage = values[6];
		effect.directHeal = values[7];
		return effect;
	}

	static Item item(string name, float x, float y, float z, string spellCode, bool consumed, params float[] values)
	{
		// The item is a shown 1-unit cube with a placeholder mesh named after it; its glimmer is a
		// shown child at the same spot.
		GameObject go = shown(box(name, x, y, z, 1, 1, 1));
		go.AddComponent<MeshFilter>().mesh = mesh(name);
		spellEffect(go, values);
		Item item = go.AddComponent<Item>();
		item.itemName = name;
		item.itemSpellCode = spellCode;
		item.isSpellConsumed = consumed;
		item.inventoryScale = 1;
		item.glimmerEffect = shown(obj("glimmer", x, y, z, go));
		return item;
	}

	static ActionHandler puzzle(string name, float x, float y, float z, string solution, string action)
	{
		// Puzzles are shown 2-unit cubes tagged "puzzle".
		GameObject go = shown(box(name, x, y, z, 2, 2, 2));
		go.tag = "puzzle";
		ActionHandler handler = go.AddComponent<ActionHandler>();
		handler.ActionIdentifier = action;
		go.AddComponent<PuzzleObject>().solution = solution;
		return handler;
	}

	static Bespellable bespellable(string name, float x, float z)
	{
		// The bespellable object stands on the ground at y 0 and gets one each of the plain,
		// frozen and burnt materials.
		Bespellable bespellable = shown(box(name, x, 0, z, 2, 2, 2)).AddComponent<Bespellable>();
		bespellable.markAsBespellable = true;
		materials(bespellable);
		return bespellable;
	}

	static void materials(Bespellable bespellable)
	{
		bespellable.defaultMaterial.Add(plain);
		bespellable.frozenMaterial.Add(frozen);
		bespellable.burntMaterial.Add(burnt);
	}
}
