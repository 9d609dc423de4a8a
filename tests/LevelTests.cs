/*
 * Runs level changes and the level's helper objects: the menu's fade out, load and fade in, the
 * trigger, villager and menu button that change level, talky villager countdowns, tutorial
 * messages, pause and save, way and area markers, and the HUD rules of showInterface. Fades are
 * watched through the iTween camera fade overlay, whose amount climbs from 0 toward 1 as the
 * screen covers and which is expected gone once a fade in has ended. Scenes and objects are found
 * by name strings, so a rename shows here as a null or a failed equality.
 */
using UnityEngine;
using Xunit;

public class LevelTests
{
	// Sees the loading text on in the frame the fade out ends (the level loads at that frame's end).
	class Watch : MonoBehaviour
	{
		/// <summary>
		/// The |= keeps a single frame's sighting after the text turns off again.
		/// </summary>
		public bool sawLoading;
		void Update() { sawLoading |= SceneChanger.Instance.loadingText.gameObject.activeSelf; }
	}

	static iTween fade()
	{
		// Null once CameraFadeDestroy has removed the overlay, which tells a finished fade from a
		// running one.
		GameObject overlay = Play.find("iTween Camera Fade");
		return overlay == null ? null : overlay.GetComponent<iTween>();
	}

	static bool shown(string name)
	{
		// GameObject.Find only finds active objects, so false means missing or inactive.
		return Play.find(name) != null;
	}

	[Fact]
	public void startFromMenuFadesOutLoadsTheIslandAndFadesBackIn()
	{
		Play.menu();
		AudioSource music = MusicManager.Instance.audio;
		Assert.True(music.isPlaying);

		Play.click(Play.find("start_from_menu"));
		Watch watch = new GameObject("watch").AddComponent<Watch>();
		Assert.InRange(fade().amount, 0.01f, 0.1f);
		Assert.InRange(music.volume, 0.8f, 0.99f);
		// 3.1 s on, the menu is still the loaded level with the screen nearly covered, and the
		// music has stopped at volume 0.
		Host.Step(3.1f);
		Assert.Equal("startmenu", Application.loadedLevelName);
		Assert.InRange(fade().amount, 0.9f, 0.99f);
		Assert.False(music.isPlaying);
		Assert.Equal(0f, music.volume);

		// By 3.3 s after the click the island is loaded, and the loading text the watch caught is
		// already off again.
		Host.Step(0.2f);
		Assert.Equal("island_of_moribound", Application.loadedLevelName);
		Assert.True(watch.sawLoading);
		Assert.False(SceneChanger.Instance.loadingText.gameObject.activeSelf);
		Assert.True(shown("DontDestroy") && shown("playerchar") && shown("fire"));
		Assert.False(shown("menuvillager") || shown("intro") || shown("credits") || shown("start_from_menu"));
		Assert.True((Object.FindObjectOfType(typeof(MobileBloom)) as MobileBloom).enabled);
		music = MusicManager.Instance.audio;
		Assert.True(music.isPlaying && music.volume > 0);
		Host.Step(0.8f);
		Assert.NotNull(fade());
		Host.Step(0.3f);
		Assert.Null(fade());
	}

	[Fact]
	public void aFadeBackIntoALevelWithoutTheHUDEnds()
	{
		Play.menu();
		// As at a fresh start, before any level with the HUD.
		Interface.Instance = null;
		// changeScene reloads the start menu; 5 s covers fading out, loading and fading in, and
		// the log line plus the missing overlay show the fade in finished with no HUD.
		string said = Play.log(() => { SceneChanger.Instance.changeScene("startmenu"); Host.Step(5); });
		Assert.Contains("finished fading back in", said);
		Assert.Null(fade());
	}

	[Fact]
	public void walkingIntoTheSceneChangeTriggerLoadsItsLevel()
	{
		Play.island();
		SceneChanger.Instance.glowIsOn = false;
		GameObject hudCam = Interface.Instance.interfaceCam.gameObject;
		GameObject player = Play.find("playerchar");

		// A click at (0, 12) sends the player into the trigger; 2.2 s later the fade runs, the HUD
		// camera is off, the controller is blocked and the player object is unchanged.
		Play.click(0, 12);
		Host.Step(2.2f);
		Assert.NotNull(fade());
		Assert.False(hudCam.activeSelf);
		Assert.True(ThirdPersonController.Instance.blocked);
		Assert.Same(player, Play.find("playerchar"));

		// 4.5 s more loads the level: a new player object, no overlay, bloom off.
		Host.Step(4.5f);
		Assert.NotSame(player, Play.find("playerchar"));
		Assert.Null(fade());
		Assert.False((Object.FindObjectOfType(typeof(MobileBloom)) as MobileBloom).enabled);
	}

	[Fact]
	public void menuButtonLoadsTheStartMenuAndALoadedIslandRunsAtFullSpeed()
	{
		Play.island();
		// A press alone, with no release, loads the start menu within its 0.1 s step.
		Play.press(Play.find("menubutton"));
		Assert.Equal("startmenu", Application.loadedLevelName);
		Assert.True(shown("start_from_menu"));

		// Loaded with time scale 0, the island must set it back to 1 within one 0.02 s step.
		Time.timeScale = 0;
		Application.LoadLevel(1);
		Host.Step(0.02f);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void authorityVillagerChangesTheLevelOnceHisWordsHaveShown()
	{
		Play.island();
		GameObject elder = Play.find("elder");
		GameObject box = Dialogue.Instance.dialogueBox;

		elder.GetComponent<AuthorityVillager>().sayIt("Go to the island.");
		// At 1.9 s the words still show and no fade has begun; by 2.1 s the box is closed and the
		// fade running, and 3.5 s later the island has loaded anew, as the elder is a new object.
		Host.Step(1.9f);
		Assert.True(box.activeSelf);
		Assert.Null(fade());
		Host.Step(0.2f);
		Assert.False(box.activeSelf);
		Assert.NotNull(fade());
		Host.Step(3.5f);
		Assert.Equal("island_of_moribound", Application.loadedLevelName);
		Assert.NotSame(elder, Play.find("elder"));
	}

	[Fact]
	public void talkyVillagerSaysItsLineAndCountsDownUntilReady()
	{
		Play.island();
		GameObject speaker = Play.find("villager");
		TalkyVillager villager = speaker.GetComponent<TalkyVillager>();

		villager.sayIt("Nice weather today.");
		Assert.False(villager.isReady);
		Assert.Equal(5, villager.readyInSeconds);
		// The count drops by one per second from the first frame: 4 at 0.1 s, 2 at 2.1 s, 0 at 4.1
		// s, where the villager is ready and the box closed; 2 s later it is still 0.
		Host.Step(0.1f);
		GameObject box = Play.find("dialoguebox");
		Assert.Equal(speaker.transform.position + Vector3.up * 2, box.transform.position);
		Assert.Equal(4, villager.readyInSeconds);
		Host.Step(2f);
		Assert.Equal(2, villager.readyInSeconds);
		Host.Step(2f);
		Assert.Equal(0, villager.readyInSeconds);
		Assert.True(villager.isReady);
		Assert.False(box.activeSelf);
		Host.Step(2f);
		Assert.Equal(0, villager.readyInSeconds);
	}

	[Fact]
	public void creditsMakeTheIntroVillagerTalkAndAfterDialogueActionAddsItsScript()
	{
		Play.menu();
		GameObject speaker = Play.find("menuvillager");
		Play.click(Play.find("credits"));
		Assert.True(Play.find("dialoguebox").activeSelf);
		Assert.Equal(speaker.transform.position + Vector3.up * 2, Play.find("dialoguebox").transform.position);
		Assert.True(speaker.GetComponent<TalkyVillager>().readyInSeconds > 0);

		Play.island();
		// The castcontroller has SpellMixingTutorial but afterdialogue does not, so the lone new
		// object shows AfterDialogueAction adding the component named by its string within one
		// 0.02 s step.
		Assert.NotNull(Play.find("castcontroller").GetComponent<SpellMixingTutorial>());
		Assert.Null(Play.find("afterdialogue").GetComponent<SpellMixingTutorial>());
		GameObject alone = new GameObject("alone");
		alone.AddComponent<AfterDialogueAction>().scriptToAddAndExecute = "SpellMixingTutorial";
		Host.Step(0.02f);
		Assert.NotNull(alone.GetComponent<SpellMixingTutorial>());
	}

	[Fact]
	public void tutorialMessagesShowAfterTheirDelayAndAreRemovedByTheirCallers()
	{
		Play.island();
		GameObject loot = TutorialManager.Instance.messages[1];
		TutorialManager.Instance.showMessage("lootthebird", 1);
		// With delay 1 the message is hidden at 0.9 s and shown at 1.1 s;
		// removeCurrentlyShownMessage hides it at once.
		Host.Step(0.9f);
		Assert.False(loot.activeSelf);
		Host.Step(0.2f);
		Assert.True(loot.activeSelf);
		TutorialManager.Instance.removeCurrentlyShownMessage();
		Assert.False(loot.activeSelf);

		TutorialManager.Instance.showMessage("lootthebird", 0);
		Host.Step(0.02f);
		// solved() hides the shown message and takes SpellCircleTutorial off the spell circle.
		Play.find("castcontroller").GetComponent<SpellMixingTutorial>().solved();
		Host.Step(0.02f);
		Assert.False(loot.activeSelf);
		Assert.Null(Play.find("spellcircle").GetComponent<SpellCircleTutorial>());

		Animator animator = Play.find("playerchar").GetComponent<Animator>();
		Assert.False(animator.GetBool("hurtQuestSolved"));
		Play.find("settingsactionlevel").GetComponent<SettingsActionLevel>().enabled = true;
		Host.Step(0.02f);
		Assert.True(animator.GetBool("hurtQuestSolved"));
	}

	[Fact]
	public void aMessageReplacesTheShownOneOnlyWhenItsDelayEnds()
	{
		Play.island();
		GameObject free = TutorialManager.Instance.messages[0];
		GameObject loot = TutorialManager.Instance.messages[1];
		TutorialManager.Instance.showMessage("pathisfree", 0);
		TutorialManager.Instance.showMessage("lootthebird", 1);
		// The delayed lootthebird does not hide pathisfree early: pathisfree stays until
		// lootthebird replaces it at 1.1 s.
		Host.Step(0.9f);
		Assert.True(free.activeSelf);
		Assert.False(loot.activeSelf);
		Host.Step(0.2f);
		Assert.False(free.activeSelf);
		Assert.True(loot.activeSelf);

		// An unknown name hides the shown message and shows none.
		TutorialManager.Instance.showMessage("nosuchmessage", 0);
		Host.Step(0.02f);
		Assert.False(free.activeSelf || loot.activeSelf);
	}

	[Fact]
	public void escapePausesResumeGoesOnAndTheGameSaves()
	{
		Play.island();
		// Escape held through one 0.1 s step, then released, pauses: time scale 0 and the pause
		// menu shown.
		Host.Key(KeyCode.Escape, true);
		Host.Step(0.1f);
		Host.Key(KeyCode.Escape, false);
		Assert.Equal(0f, Time.timeScale);
		Assert.True(Play.find("pausemenu").activeSelf);
		// While paused, a press on the fire rune starts no crafting and leaves its sprite off the
		// fire_1 clip.
		Play.press(Play.find("fire"));
		Assert.False(CastController.Instance.spellCraftingStarted);
		Assert.NotEqual("fire_1", Play.find("fire").GetComponent<tk2dAnimatedSprite>().currentClip);
		Play.release();

		Play.click(Play.find("resumebutton"));
		Assert.Equal(1f, Time.timeScale);
		Assert.False(PauseManager.Instance.pauseMenu.activeSelf);
		// After resume a one-rune chain readies a spell, and saveGame writes the prefs file
		// deleted just before.
		Play.chain("fire");
		Assert.True(CastController.Instance.spellReady);

		System.IO.File.Delete(PlayerPrefs.path);
		Play.find("gamesaver").GetComponent<GameSaver>().saveGame();
		Assert.True(System.IO.File.Exists(PlayerPrefs.path));
	}

	[Fact]
	public void markersMoveInResetShowAndHideAndTheHelpersFollowTheirInput()
	{
		// Output is captured by hand rather than through Play.log, so the check after finally sees
		// everything logged over all the steps, and the old writer comes back even if an assert
		// throws.
		System.IO.TextWriter output = System.Console.Out;
		System.IO.StringWriter log = new System.IO.StringWriter();
		System.Console.SetOut(log);
		try {
			Play.island();
			WayMarkerManager markers = WayMarkerManager.Instance;
			WayMarker marker = markers.waymarkers[3];
			Vector3 start = marker.transform.position;
			Assert.False(marker.renderer.enabled);
			// moveThemIn brings marker 3 to the manager's position within 1.1 s; resetToStartPos
			// returns it at once, and a reset halfway through a move still holds 0.6 s later.
			markers.moveThemIn();
			Host.Step(1.1f);
			Assert.Equal(markers.transform.position, marker.transform.position);
			markers.resetToStartPos();
			Assert.Equal(start, marker.transform.position);
			markers.moveThemIn();
			Host.Step(0.5f);
			markers.resetToStartPos();
			Host.Step(0.6f);
			Assert.Equal(start, marker.transform.position);
			markers.show();
			Assert.True(marker.renderer.enabled);
			markers.hide();
			Assert.False(marker.renderer.enabled);

			GameObject area = AreaSpellMarker.Instance.marker;
			// The area marker is active at scale 1 0.6 s after showIt, and 0.6 s after hideIt it
			// is inactive with its scale left at 0.6.
			AreaSpellMarker.Instance.showIt();
			Host.Step(0.6f);
			Assert.True(area.activeSelf);
			Assert.Equal(Vector3.one, area.transform.localScale);
			AreaSpellMarker.Instance.hideIt();
			Host.Step(0.6f);
			Assert.False(area.activeSelf);
			Assert.Equal(new Vector3(0.6f, 0.6f, 0.6f), area.transform.localScale);

			MeshFilter mesh = Play.find("particlemesh").GetComponent<MeshFilter>();
			Assert.Equal("particle", mesh.mesh.name);
			// Holding A swaps the particle mesh from particle to star within one 0.04 s step.
			Host.Key(KeyCode.A, true);
			Host.Step(0.04f);
			Assert.Equal("star", mesh.mesh.name);
		}
		finally {
			System.Console.SetOut(output);
		}
		// Responsive reads the stick every frame without a fault.
		Assert.DoesNotContain("Exception", log.ToString());
	}

	[Fact]
	public void showInterfaceKeepsThePlayerBlockedOnLevelOneAndTheHudHiddenOnLevelZero()
	{
		Play.island();
		GameObject hudCam = Interface.Instance.interfaceCam.gameObject;
		hudCam.SetActive(false);
		ThirdPersonController.Instance.blocked = true;
		// On the island, level 1, showInterface turns the HUD camera back on but leaves a blocked
		// player blocked.
		CameraFading.Instance.showInterface();
		Assert.True(hudCam.activeSelf);
		Assert.True(ThirdPersonController.Instance.blocked);

		Play.menu();
		Interface hud = new GameObject("hud").AddComponent<Interface>();
		hud.interfaceCam = new GameObject("hudcam").AddComponent<Camera>();
		hud.interfaceCam.gameObject.SetActive(false);
		// On the menu, level 0, a hand-made HUD keeps its camera off.
		CameraFading.Instance.showInterface();
		Assert.False(hud.interfaceCam.gameObject.activeSelf);
	}
}
