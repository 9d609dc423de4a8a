using UnityEngine;

public class ChangeParticleMesh : MonoBehaviour {
	public Mesh meshToUse;
	// Use this for initialization
	void Start () {
		
	
	}
	
	// Update is called once per frame
	void Update () {
	
		// Swaps the mesh every frame while A is held. It needs a MeshFilter on this object.
		if (Input.GetKey(KeyCode.A)) {
			GetComponent<MeshFilter>().mesh = meshToUse;
		}
		
	}
}
