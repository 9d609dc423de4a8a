/*
 * Turns a chain of touched elements into a launched spell. Element presses call startSpellCrafting
 * and addElementToCurrentSpell, which append to currentSpell and extend the line drawn between
 * element hooks. finishSpell marks the spell ready, starts each element's loop audio and hands the
 * chain to the spell circle. createSpell then raycasts from the pointer, picks prefabs by the
 * hit's tag, sums the element effects into one dictionary and launches a Spell at the target.
 * cleanUpSpell drops a chain mid-crafting, and other scripts reach this component through the
 * static Instance set in Awake.
 */
using UnityEngine;
using System.Collections.Generic;

public class CastController : MonoBehaviour {
    public ObjectElement objectElement;
    public Camera interfaceCam;
    public List<Element> elements = new List<Element>();

	[HideInInspector]
	public List<Element> currentSpell = new List<Element>();
	/// <summary>
	/// Prefabs chosen in createSpell for the hit's tag. Without a special spell, entry i belongs to
	/// currentSpell[i]; with one, the list holds a single entry. It is emptied after each launch.
	/// </summary>
	public List<GameObject> currentSpellTargetEffects = new List<GameObject>();
    public GameObject castPositionEnemy;
    public GameObject castPositionPlayer;
    public GameObject markerAreaSpellCrash;
    public AreaSpellMarker areaSpellMarker;
    private Vector3 castPosition;
	public float spellSpeed;
	/// <summary>
	/// Percent lost per chain position; with 10, the element at index 2 contributes 80% of its
	/// values.
	/// </summary>
	public float spellStrenghtReducingInPercent;
	/// <summary>
	/// Percent lost by non-special area spells; 25 gives an areaWeakening factor of 0.75.
	/// </summary>
	public float areaspellReducingInPercent;
	public AudioSource activeFire;
	public AudioSource activeIce;
	public AudioSource activeAir;
	public AudioSource activeHeal;
	[HideInInspector]
	public SavedSpellInCircle spellCircle;
	/// <summary>
	/// Running attribute totals for the spell being built, keyed by the names
	/// SpellEffect.getSpellEffect uses.
	/// </summary>
	private Dictionary<string, float> spellEffects;
	public static CastController Instance;
	[HideInInspector]
	public bool spellCraftingStarted = false;
	[HideInInspector]
	public bool spellReady = false;
	private LineRenderer lineRenderer;
	public Color linerendererColor1 = Color.yellow;
	public Color linerendererColor2 = Color.red;
	private Spell activeSpell;
	private string targetType;
	private float areaWeakening;
	private Item itemToDestroyAfterSpellcast;

    /// <summary>
    /// Instance and lineRenderer are set here, before any Start runs, so Start and other scripts
    /// can use them; the LineRenderer must sit on this same GameObject.
    /// </summary>
    void Awake() {
		Instance = this;
		lineRenderer = gameObject.GetComponent<LineRenderer>();
    }

    void Start() {
		lineRenderer.material = new Material(Shader.Find("Mobile/Particles/Additive"));
		lineRenderer.SetColors (linerendererColor1, linerendererColor2);
		lineRenderer.SetWidth(0.5f,5);
    }
   
    /// <summary>
    /// Runs on every press of an active element, so each press discards the previous chain. It
    /// fades out loop audio started by finishSpell, clears the chain and effect totals, and resets
    /// every element's symbol count to 0. Nothing happens while the player is dead.
    /// </summary>
    public void startSpellCrafting() {
		if(!Player.Instance.isDead) {
			for(int i=0 ; i<currentSpell.Count ; i++) {
				if(currentSpell[i].audio != null) {
					currentSpell[i].fadeOutLoopAudio();
				}
			}
			currentSpell.Clear ();
			itemToDestroyAfterSpellcast = null;
			if(spellEffects!=null) {
				spellEffects.Clear();
			}
			for(int i=0 ; i<elements.Count ; i++) {
				elements[i].clearElementCounts();
			}
			spellCraftingStarted = true;
			Player.Instance.animator.SetBool("isCasting",true);
		}
    }

    /// <summary>
    /// An object-slot element joins only when its slot holds an item; otherwise the call adds
    /// nothing. The line gets one vertex per element, but the first hook's position is written only
    /// when the second element arrives, and after that only the newest vertex is set. For example,
    /// at 3 elements vertex 2 takes the third hook.
    /// </summary>
    public void addElementToCurrentSpell(Element elementToAdd) {
		if(!Player.Instance.isDead) {
			if(elementToAdd.elementHasObjectSlot) {
				Item itemInSlot = elementToAdd.GetComponent<ObjectElement>().itemInSlot;
				if(itemInSlot) {
					currentSpell.Add(elementToAdd);
					lineRenderer.SetVertexCount(currentSpell.Count);
					
					if(currentSpell.Count == 2) {
						lineRenderer.SetPosition(currentSpell.Count-2, currentSpell[currentSpell.Count-2].hook.transform.position);
						lineRenderer.SetPosition(currentSpell.Count-1, currentSpell[currentSpell.Count-1].hook.transform.position);
					} 
					if(currentSpell.Count>2) {
						lineRenderer.SetPosition(currentSpell.Count-1, currentSpell[currentSpell.Count-1].hook.transform.position);
					}
					// Remembered so createSpell can consume the item after the cast; a new chain
					// forgets it.
					if(itemInSlot.isSpellConsumed) {
						itemToDestroyAfterSpellcast = itemInSlot;
					}
				}
			}
			else {
				currentSpell.Add(elementToAdd);
				lineRenderer.SetVertexCount(currentSpell.Count);
			
				if(currentSpell.Count == 2) {
					lineRenderer.SetPosition(currentSpell.Count-2, currentSpell[currentSpell.Count-2].hook.transform.position);
					lineRenderer.SetPosition(currentSpell.Count-1, currentSpell[currentSpell.Count-1].hook.transform.position);
				} 
				if(currentSpell.Count>2) {
					lineRenderer.SetPosition(currentSpell.Count-1, currentSpell[currentSpell.Count-1].hook.transform.position);
				}
			}
			// At five elements every element is deactivated, and Element ignores input on inactive
			// ones, so the chain stops growing; createSpell also uses each chain index as a
			// particle colour slot.
			if(currentSpell.Count >= 5) {
				for (int i = 0; i < elements.Count; i++)
				{
					print("i: " + i);
					elements[i].deactivateElement();
				}
			}
		}
    }

    /// <summary>
    /// Abandons a chain before it is finished; DestroySpell calls it on hover while crafting. Each
    /// element is re-enabled unless its object slot is empty, then shows its idle or inactive
    /// sprite.
    /// </summary>
    public void cleanUpSpell() {
        currentSpell.Clear();
        for (int i = 0; i < elements.Count; i++) {
			if(!elements[i].elementHasObjectSlot || elements[i].GetComponent<ObjectElement>().itemInSlot != null) {
				elements[i].activateElement();
			}
			elements[i].changeSymbolStateDepending();
        }
		spellCraftingStarted = false;
		spellReady = false;
		print("deletedSpell");
    }

    /// <summary>
    /// Closes the chain so it can be cast. Each chained element starts its loop audio, and elements
    /// are re-enabled by the same empty-slot rule as cleanUpSpell. The animator then leaves the
    /// casting pose.
    /// </summary>
    public void finishSpell() {
		if(!Player.Instance.isDead) {
			string totalSpelldigits = string.Empty;
			for (int i = 0; i < currentSpell.Count; i++) {
				totalSpelldigits += currentSpell[i].syllable;
				if(currentSpell[i].audio != null) {
					currentSpell[i].fadeInLoopAudio();
				}	
			}
			
			//activate spellcircle
			spellCircle.currentlySavedSpell = currentSpell;
			// The circle was given the same List object, not a copy, so later clearing or adding
			// to currentSpell changes the circle's saved chain too.
			spellCircle.changeState(false);
			spellReady = true;
			spellCraftingStarted = false;

			for (int i = 0; i < elements.Count; i++) {
				if(elements[i].elementHasObjectSlot) {
					if(elements[i].GetComponent<ObjectElement>().itemInSlot != null) {
						elements[i].activateElement();
					}
				}
				else {
					elements[i].activateElement();
				}
			}
			Player.Instance.animator.SetBool("spellReleased",false);
			Player.Instance.animator.SetBool("isCasting",false);
		}
    }


    /// <summary>
    /// Does nothing while the player is dead. Everything that spawns a spell sits inside the
    /// raycast hit branch. The closing steps after it (clearing spellReady, lighting the circle,
    /// consuming a remembered item) run even when the ray hits nothing.
    /// </summary>
    public void createSpell() {
		if(!Player.Instance.isDead) {
			areaWeakening = 1.0f;
			// Layer 0 lets the raycast hit the player's own collider. After a successful launch
			// the player returns to layer 2, Unity's Ignore Raycast layer.
			Player.Instance.gameObject.layer = 0;
			if(spellEffects!=null) {
				spellEffects.Clear();
			}
			List <string> currentSpellEffects = new List<string>();
			string spellCode = string.Empty;


			for(int i=0 ; i < currentSpell.Count ; i++) {
				if(currentSpell[i].audio != null) {
					currentSpell[i].fadeOutLoopAudio();
				}
				currentSpellEffects.Add(currentSpell[i].elementIdentifier);
			}
			// Sorting makes the code independent of chaining order: identifiers B then A, or A
			// then B, both give "AB". lookUpSpell builds the same key from this list.
			currentSpellEffects.Sort();

			for (int i = 0; i < currentSpellEffects.Count; ++i)
			{
				spellCode += currentSpellEffects[i];
			}
			Debug.Log("spellidentifier: " + spellCode);
			SpecialSpellContainer foundSpecialSpell = SpellDictionary.Instance.lookUpSpell(currentSpellEffects);


			RaycastHit hit;
		    Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		    // With exactly one touch, a touch that began this frame replaces the mouse ray;
		    // otherwise the mouse position is used.
		    if(Input.touchCount == 1)
		    {
				print ("this is a touchinput!");
		        foreach(Touch touch in Input.touches)
		        {
		            if (touch.phase == TouchPhase.Began)
		            {
		                ray = Camera.main.ScreenPointToRay(touch.position);
		            }
		        }
		    }

			if(Physics.Raycast(ray,out hit,100)) {
				Debug.Log("hit what name? " + hit.collider.name);
				if(!ThirdPersonController.Instance.blocked)
					Player.Instance.transform.LookAt(new Vector3(hit.point.x, Player.Instance.transform.position.y, hit.point.z));
				SpellTarget spellTarget = hit.transform.GetComponent<SpellTarget>();

				targetType = hit.collider.tag;

				// Player targets take each element's PlayerSpell prefab, even when a special spell
				// matched.
				if(hit.collider.tag == "Player" ) {
					for(int i = 0 ; i < currentSpell.Count ; i++) {
						currentSpellTargetEffects.Add(currentSpell[i].elementEffect.PlayerSpell);
					}
					castPosition = castPositionPlayer.transform.position;
					print ("spell is cast on player");
				}
				else if(hit.collider.tag == "enemy" || hit.collider.tag == "bespellable") {
					if(foundSpecialSpell == null) {
						for(int i = 0 ; i < currentSpell.Count ; i++) {
							currentSpellTargetEffects.Add(currentSpell[i].elementEffect.EnemySpell);
						}
					}
					else {
						currentSpellTargetEffects.Add(foundSpecialSpell.EnemySpell);
					}
					castPosition = castPositionEnemy.transform.position;
				}
				else if(hit.collider.tag == "puzzle") {
					if(foundSpecialSpell == null) {
						for(int i = 0 ; i < currentSpell.Count ; i++) {
							currentSpellTargetEffects.Add(currentSpell[i].elementEffect.PuzzleSpell);
						}
					}
					else {
							currentSpellTargetEffects.Add(foundSpecialSpell.PuzzleSpell);
					}
					castPosition = castPositionEnemy.transform.position;
					print ("spell is cast on puzzle");
				}
				else {
					targetType = "area";
					if(foundSpecialSpell == null) {
						areaWeakening = (100.0f - areaspellReducingInPercent) / 100.0f;
						for(int i = 0 ; i < currentSpell.Count ; i++) {
							currentSpellTargetEffects.Add(currentSpell[i].elementEffect.AreaSpell);
						}
					}
					else {
						currentSpellTargetEffects.Add(foundSpecialSpell.AreaSpell);
					}
					spellTarget = markerAreaSpellCrash.GetComponent<SpellTarget>();
					markerAreaSpellCrash.transform.position = hit.point;
					castPosition = new Vector3(hit.point.x,hit.point.y+5.0f,hit.point.z);
					print ("spell is an areaspell");
				}

				SpellEffect additionalSpellEffect = null;
				GameObject spell = null;
				// Without a special spell, element 0's attributes form the base (copied, with
				// multiplyRate raised by 1). Each later element adds its values times
				// orderWeakening and areaWeakening; slowRate is added unscaled and reach ignores
				// areaWeakening. For example, at 10% per position and areaWeakening 0.8, a third
				// element with directDamage 50 adds 50 × 0.8 × 0.8 = 32.
				if(foundSpecialSpell == null) {
					Debug.Log ("------------------starting to fill Dictionary-------------");
					for(int i = 0 ; i < currentSpell.Count ; i++) {
						float orderWeakening = (100.0f - (i * spellStrenghtReducingInPercent)) / 100.0f ;
						Debug.Log ("*******************  " + i + "  ************************************************");

						// An object-slot element spawns its prefab at once, with the slotted
						// item's mesh on it and on its transparent child. Holding it in spell
						// skips the default Instantiate below.
						if(currentSpell[i].elementHasObjectSlot) {
							//spawn different mesh on object element
							spell = Instantiate(currentSpellTargetEffects[i] , castPosition, currentSpellTargetEffects[i].transform.rotation) as GameObject;
							spell.GetComponent<MeshFilter>().mesh = currentSpell[i].GetComponent<ObjectElement>().itemInSlot.GetComponent<MeshFilter>().mesh;
							spell.GetComponent<ObjectElementEffect>().transparentMeshObject.GetComponent<MeshFilter>().mesh = currentSpell[i].GetComponent<ObjectElement>().itemInSlot.GetComponent<MeshFilter>().mesh;

						}

						if(i == 0) {
							if(currentSpellTargetEffects[i].GetComponent<SpellEffect>() != null) {
								additionalSpellEffect = currentSpellTargetEffects[i].GetComponent<SpellEffect>().getAdditionalSpellEffect();
							}
							// Copied so the increment and the sums below leave the prefab's cached
							// dictionary unchanged.
							spellEffects = new Dictionary<string, float>(currentSpellTargetEffects[i].GetComponent<SpellEffect>().getSpellEffect());
							spellEffects["multiplyRate"]++;
						}
						else {

							print ("Element: " + currentSpellTargetEffects[i].name);
							print ("Element: " + currentSpellTargetEffects[i].GetComponent<SpellEffect>());
							Dictionary<string, float> currentlyOpenSpellEffect = new Dictionary<string, float>(currentSpellTargetEffects[i].GetComponent<SpellEffect>().getSpellEffect());

							Debug.Log("Weakenings: Area -> " + areaWeakening + " / order: " + orderWeakening);
							Debug.Log ("currentspelleffect ignite: " + currentlyOpenSpellEffect["ignite"] + " and after weakenings" + currentlyOpenSpellEffect["ignite"] * orderWeakening * areaWeakening);
							spellEffects["ignite"] += currentlyOpenSpellEffect["ignite"] * orderWeakening * areaWeakening;
							spellEffects["freezeChance"] += currentlyOpenSpellEffect["freezeChance"] * orderWeakening * areaWeakening;
							spellEffects["slowRate"] += currentlyOpenSpellEffect["slowRate"];
							spellEffects["knockOverChance"] += currentlyOpenSpellEffect["knockOverChance"] * orderWeakening * areaWeakening;
							spellEffects["reach"] += currentlyOpenSpellEffect["reach"] * orderWeakening;
							spellEffects["throwBack"] += currentlyOpenSpellEffect["throwBack"] * orderWeakening * areaWeakening;
							spellEffects["multiplyRate"] += currentlyOpenSpellEffect["multiplyRate"] * orderWeakening * areaWeakening;
							spellEffects["directDamage"] += currentlyOpenSpellEffect["directDamage"] * orderWeakening * areaWeakening;
							spellEffects["directHeal"] += currentlyOpenSpellEffect["directHeal"] * orderWeakening * areaWeakening;
						}
					}
				}
				else {
					// No copy is made here, so this is the prefab's own cached dictionary; the
					// spell gets its own copy below.
					spellEffects = currentSpellTargetEffects[0].GetComponent<SpellEffect>().getSpellEffect();
					if(currentSpellTargetEffects[0].GetComponent<SpellEffect>().getAdditionalSpellEffect() != null) {
						additionalSpellEffect = currentSpellTargetEffects[0].GetComponent<SpellEffect>().getAdditionalSpellEffect();
					}
				}

				if(spell == null) {
					spell = Instantiate(currentSpellTargetEffects[0] , castPosition, Quaternion.identity) as GameObject;
				}

				// Prefabs without a Spell get AreaSpell for ground hits and a plain Spell
				// otherwise.
				if(spell.GetComponent<Spell>() == null) {
					if(targetType == "area") {
						spell.AddComponent<AreaSpell>();
					}
					else {
						spell.AddComponent<Spell>();
					}
				}
				activeSpell = spell.GetComponent<Spell>();
				activeSpell.additionalSpellEffect = additionalSpellEffect;

				// Each cast gets a fresh copy, so the spell never shares a dictionary with a
				// prefab or with the next cast.
				activeSpell.spellEffects = new Dictionary<string, float>(spellEffects);
				// A SpellTarget supplies the transform to fly to (for ground hits, the marker's).
				// targetCharacter is always the hit object.
				if(spellTarget != null) {
					activeSpell.target = spellTarget.spellTargetObj.transform;
					activeSpell.targetCharacter = hit.transform.gameObject;
				}
				else {
					activeSpell.target = hit.transform;
					activeSpell.targetCharacter = hit.transform.gameObject;
				}

				// Element i's colour goes into particle colour slot i and is kept on the spell as
				// modifiedColors. Special spells keep their prefab colours and use spellReference
				// as their code.
				if(foundSpecialSpell == null) {
					ParticleAnimator particleAnimator = spell.GetComponent<ParticleAnimator>();
					Color[] colors = particleAnimator.colorAnimation;
					for(int i = 0 ; i < currentSpell.Count ; i++) {
						colors[i] = currentSpell[i].elementColor;
					}
					particleAnimator.colorAnimation = colors;
					activeSpell.modifiedColors = colors;
					activeSpell.spellCode = spellCode;
				}
				else {
					activeSpell.spellCode = foundSpecialSpell.spellReference;
				}
				activeSpell.transform.LookAt( new Vector3(hit.point.x, activeSpell.transform.position.y, hit.point.z));
				// Spell.launchIt keeps only the speed; the flight itself homes on target.
				activeSpell.launchIt( new Vector3(hit.point.x, activeSpell.transform.position.y, hit.point.z),spellSpeed);
				activeSpell.renderer.enabled = true;
				Player.Instance.animator.SetBool("spellReady",false);
				Player.Instance.animator.SetBool("spellReleased",true);
				currentSpellTargetEffects.Clear();
				Player.Instance.gameObject.layer = 2;
				foundSpecialSpell = null;

			}
			// Runs whether or not the ray hit: the ready state ends and the circle plays its
			// active animation.
			spellReady = false;
			spellCircle.changeState(true);

			// The remembered item is consumed through the objectElement field, even if the ray
			// missed.
			if(itemToDestroyAfterSpellcast != null) {
				objectElement.consumeSpellItem();
			}

		}
    }

	




	private void deactivateSpell() {
		spellReady = false;
		spellCircle.changeState(false);
	}



}
