/*
 * Runs screen fades around scene changes through the static Instance set in Awake. FadeOut blocks
 * player control, hides the interface camera and fades the music. It then tweens a black overlay
 * to full opacity over 3.4 s, after which endendFadeOut shows the loading text and loads the
 * stored scene. FadeIn tweens the overlay back to clear in 1 s, then showInterface removes it and
 * restores control and the interface camera.
 */
using UnityEngine;

public class CameraFading : MonoBehaviour {
	
	
	[HideInInspector]
	private float fadeOutTime = 3.4f;
	
	private Texture2D FadeTex;
	
	public static CameraFading Instance;
	
	private string sceneToLoad;

    void Awake() {
		
		
        Instance = this;
		
    }
	
	// Use this for initialization
	void Start () {
		
		
	}
	
	public void FadeOut(string parSceneToLoad) {
		
		if (ThirdPersonController.Instance != null) {
			ThirdPersonController.Instance.blocked = true;
		}
		
		sceneToLoad = parSceneToLoad;
		
		FadeTex = new Texture2D(1, 1);
		
		FadeTex.SetPixel(1, 1, Color.black);
		
		FadeTex.Apply();
		
		
		iTween.CameraFadeAdd(FadeTex, 10);
		
		
		Debug.LogWarning("camera fading out ...");

		if (Interface.Instance != null) {
			Interface.Instance.interfaceCam.gameObject.SetActive(false);
		}
		MusicManager.Instance.fadeOutAndStop();
		
		// oncompletetarget makes iTween send the callback to this GameObject, where the method
		// lives.
		iTween.CameraFadeTo(iTween.Hash("amount", 1f, "time", fadeOutTime, "oncomplete", "endendFadeOut", "easetype", "easeInCirc", "oncompletetarget", gameObject));
		
		
	}
	
	private void endendFadeOut() {
		Debug.Log("ended fading out, destroying camerafade");
		if (SceneChanger.Instance.loadingText != null ) {
			SceneChanger.Instance.loadingText.gameObject.SetActive(true);
		}
		Application.LoadLevel(sceneToLoad);
	}
	
	public void FadeIn() {
		iTween.CameraFadeAdd(FadeTex, 10);
		
		
		iTween.CameraFadeTo(iTween.Hash("amount", 0f, "time", 1f, "oncomplete", "showInterface", "easetype", "easeInCirc", "oncompletetarget", gameObject));
		
	}
	
	public void showInterface() {
		iTween.CameraFadeDestroy();
		
		Debug.Log("finished fading back in, showing interface... " + Interface.Instance);
		
		// Control is not returned in build index 1, and the interface camera stays off in build
		// index 0.
		if (ThirdPersonController.Instance != null && Application.loadedLevel != 1) {
			ThirdPersonController.Instance.blocked = false;
		}
		
		if (Application.loadedLevel != 0 && Interface.Instance != null) {
			Interface.Instance.interfaceCam.gameObject.SetActive(true);
		}
		
		
	}
	
	

	
}
