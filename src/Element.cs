/*
 * A tappable spell element in the casting interface. Pressing it restarts crafting with this
 * element first, and hovering adds it again after another element. Each add raises its symbol
 * state, whose sprite shows how often it is in the chain; deactivation shows the last sprite and
 * blocks input. CastController also drives its loop-audio fades, which run as chained coroutines.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Element : MonoBehaviour {

	public bool elementHasObjectSlot;

    public string elementIdentifier;
    public string elementName;
    public string nomen;
    public string syllable;

	/// <summary>
	/// Sprite names by state: 0 is idle, 4 is inactive, and the values between count uses in the
	/// chain. With the chain capped at five and no element added twice in a row, the count stays at
	/// 3 or below.
	/// </summary>
	public string[] symbolStateNames = new string[5];

	public float mainDamage;
    public float damage;
    public float damagemultiplier;

	public AudioSource activationSound;

	/// <summary>
	/// A fade lasts about 1 s in 5 steps: each step moves the volume by a fifth of
	/// audioStartVolume, 0.2 s apart.
	/// </summary>
	private float soundFadeTime = 1.0f;
	private float soundFadeSteps = 5.0f;

	private float audioStartVolume;
	private float fadedTime;

	public Texture2D ActiveTex;
	public Texture2D InActiveTex;

	public Color elementColor;
    public SpellContainer elementEffect;
    public List<string> adjectivs = new List<string>();

	public List<SpellEffect> elementSpellEffects = new List<SpellEffect>();

	public  GameObject hook;

	public bool isActive;

	private int symbolState;
	private tk2dAnimatedSprite spriteAnim;

	/// <summary>
	/// Reads GameManager.Instance, so that singleton must already be set when this Awake runs.
	/// </summary>
	void Awake() {
		isActive = true;
		spriteAnim = GetComponent<tk2dAnimatedSprite>();
		symbolState = 0;
		if(!GameManager.Instance.elementsAreVisibleAtStart) {
			gameObject.SetActive(false);
		}
		if(audio != null) {
			audioStartVolume = audio.volume;
		}
		fadedTime = 0.0f;
	}

	/// <summary>
	/// The setter plays the named sprite for the new index; an index outside symbolStateNames
	/// throws.
	/// </summary>
	public int currentSymbolState {
		get {
			return symbolState;
		}
		set {
			symbolState = value;
			changeSymbolState (symbolStateNames[symbolState]);
			MobileDebugger.Instance.debug("should change symbolstate now to " + symbolState);
		}
	}

    public virtual void OnMouseDown() {
		MobileDebugger.Instance.debug("isactive? " + isActive + "  ispaused? " + PauseManager.Instance.isPaused + "   Inventory.Instance.isOpen? " + Inventory.Instance.isOpen);
			if(!PauseManager.Instance.isPaused && isActive) {
			    CastController.Instance.startSpellCrafting();
				CastController.Instance.addElementToCurrentSpell(this);
				if(activationSound != null && !activationSound.isPlaying) {
					activationSound.Play();
				}
				currentSymbolState = 1;
				Interface.Instance.changeParticlesShowing(true);

			}
    }

    /// <summary>
    /// Unity calls this every frame while the element is hovered; comparing with the chain's last
    /// element stops one hover from adding repeatedly.
    /// </summary>
    void OnMouseOver() {
			if(!PauseManager.Instance.isPaused && CastController.Instance.spellCraftingStarted) {
				if(isActive) {
					MobileDebugger.Instance.debug("should check for doublespell now");
					if(CastController.Instance.spellCraftingStarted && CastController.Instance.currentSpell[CastController.Instance.currentSpell.Count-1] != this && isActive) {
						Debug.Log ("changing state");
						currentSymbolState += 1;
						CastController.Instance.addElementToCurrentSpell(this);
						if(activationSound != null && !activationSound.isPlaying) {
							activationSound.Play();
						}
					}
				}
			}
    }

	public void changeSymbolState(string symbolState) {
		spriteAnim.Play(symbolState);
		
	}
	public void changeSymbolStateDepending() {	
		if(isActive) {
			changeSymbolState(symbolStateNames[0]);
		}
		else {
			changeSymbolState(symbolStateNames[4]);
		}
	}

	public void deactivateElement() {
		print ("element: " + elementName + " is DEACTIVATED-----------------------");
		changeSymbolState(symbolStateNames[4]);
		isActive = false;
	}
	/// <summary>
	/// Shows the sprite for the current count, so after finishSpell chained elements keep their
	/// counts until the next crafting resets them.
	/// </summary>
	public virtual void activateElement() {
		changeSymbolState(symbolStateNames[symbolState]);
		isActive = true;
	}


	public void clearElementCounts() {
	  symbolState = 0;
	  changeSymbolState (symbolStateNames[0]);
	}

	//SoundFading
	//--------------------------------------------------------------------------
	public void fadeInLoopAudio() {
		StopAllCoroutines();
		audio.volume = 0;
		audio.Play();
		fadeIn();
	}
	public void fadeOutLoopAudio() {
		StopAllCoroutines();
		fadeOut();
	}


	private IEnumerator waitForFadeIn() {
		yield return new WaitForSeconds(soundFadeTime/soundFadeSteps);
		fadeIn();
	}
	private IEnumerator waitForFadeOut() {
		yield return new WaitForSeconds(soundFadeTime/soundFadeSteps);
		fadeOut();
	}
	/// <summary>
	/// Steps up until the start volume is reached; for example, 0.5 climbs 0.1, 0.2 and so on up to
	/// 0.5.
	/// </summary>
	private void fadeIn() {
		if(audio.volume < audioStartVolume) {
			audio.volume +=audioStartVolume /soundFadeSteps;
			StartCoroutine("waitForFadeIn");
		}
	}
	/// <summary>
	/// Steps down to zero, then stops playback.
	/// </summary>
	private void fadeOut() {
		if(audio.volume > 0.0f) {
			audio.volume -=audioStartVolume /soundFadeSteps;
			StartCoroutine("waitForFadeOut");
		}
		else {
			audio.volume = 0.0f;
			audio.Stop();
		}
	}
	//--------------------------------------------------------------------------
	
}
