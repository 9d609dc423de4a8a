using UnityEngine;

/// <summary>
/// The loading text shown while a level loads; SceneChanger and CameraFading switch its object on
/// and off.
/// </summary>
public class LoadingText : MonoBehaviour {
}
