using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The HUD: its camera, the spell circle, the pointer's trail particles and objects that follow
/// the pointer while it is held.
/// </summary>
public class Interface : MonoBehaviour {

	public static Interface Instance;
	public Camera interfaceCam;
	public SavedSpellInCircle spellCircle;
	public GameObject mouseParticles;

	private List<GameObject> mouseFollowUps = new List<GameObject>();

	void Awake() {
		Instance = this;
	}

	void Start() {
		CastController.Instance.spellCircle = spellCircle;
	}

	void Update() {
		if(Input.GetMouseButtonUp(0)) {
			changeParticlesShowing(false);
			mouseFollowUps.Clear();
		}
		else if(Input.GetMouseButton(0)) {
			if(mouseParticles.activeSelf) {
				moveUnderPointer(mouseParticles);
			}
			for(int i = 0; i < mouseFollowUps.Count; i++) {
				moveUnderPointer(mouseFollowUps[i]);
			}
		}
	}

	/// <summary>
	/// The HUD camera looks straight down, so pointer (x, y) lies at (cam.x + x, cam.z + y).
	/// </summary>
	private void moveUnderPointer(GameObject obj) {
		obj.transform.position = new Vector3(interfaceCam.transform.position.x + Input.mousePosition.x,
		                                     obj.transform.position.y,
		                                     interfaceCam.transform.position.z + Input.mousePosition.y);
	}

	public void changeParticlesShowing(bool show) {
		mouseParticles.SetActive(show);
	}

	public void enableSpellCircle() {
		spellCircle.gameObject.SetActive(true);
	}

	public void addMouseFollowUp(GameObject followUp) {
		mouseFollowUps.Add(followUp);
	}
}
