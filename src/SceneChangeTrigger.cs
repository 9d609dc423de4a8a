/*
 * Trigger volume that switches to sceneToJumpTo through the SceneChanger singleton when an object
 * tagged Player enters it.
 */
using UnityEngine;

public class SceneChangeTrigger : MonoBehaviour {

	public bool ontriggerenter;
	public string sceneToJumpTo;

	
	void Start () {

	}

	void Update () {
	
	}

    void OnTriggerEnter(Collider other)
    {
        Debug.Log("scenechangeTriger: chaning to scene " + sceneToJumpTo + " with scenechanger: " + SceneChanger.Instance);
        if(other.tag == "Player")
        {
            Debug.Log("SceneChanger.Instance: " + SceneChanger.Instance);
            SceneChanger.Instance.changeScene(sceneToJumpTo);
        }


	}

	/// <summary>
	/// Draws a one-unit cyan cube in the editor so the trigger position can be seen.
	/// </summary>
	void OnDrawGizmos()
	{
		float cubeSize = 1.0f;
		Gizmos.color = Color.cyan;
		Gizmos.DrawCube (this.transform.position, new Vector3 (cubeSize, cubeSize, cubeSize));
	}
}
