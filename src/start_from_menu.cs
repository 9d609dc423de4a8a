/*
 * Clicking this object's collider asks SceneChanger to load the named scene.
 */
using UnityEngine;

public class start_from_menu : MonoBehaviour
{
	void OnMouseDown()
	{
		SceneChanger.Instance.changeScene("island_of_moribound");
	}
}
