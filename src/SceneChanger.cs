/*
 * Singleton that runs scene transitions: changeScene records the target, disables the player's
 * NavMeshAgent and starts a camera fade-out, and OnLevelWasLoaded undoes this after the load.
 */
using UnityEngine;

public class SceneChanger : MonoBehaviour {
	
    public static SceneChanger Instance;

    private string sceneToLoad;
    public LoadingText loadingText;

	public bool glowIsOn;
	
	
	void Awake()
    {
        Instance = this;
    }

    public void changeScene(string sceneName)
    {

        sceneToLoad = sceneName;
        if (Player.Instance != null)
        {

            // The agent stays off until OnLevelWasLoaded turns it back on.
            Player.Instance.GetComponent<NavMeshAgent>().enabled = false;
        }


        Debug.Log("SCENECHANGER: changing scene, with camerafading ->" + CameraFading.Instance);
		CameraFading.Instance.FadeOut (sceneName);
    }
	
	
    void OnLevelWasLoaded()
    {
        Debug.LogWarning("LEVEL HAS BEEN LOADED!");
        sceneToLoad = string.Empty;

        if (Player.Instance != null)
        {

            Player.Instance.GetComponent<NavMeshAgent>().enabled = true;
        }

        if (loadingText != null)
        {
            loadingText.gameObject.SetActive(false);
        }

		// glowIsOn decides whether the new scene's MobileBloom is enabled or disabled.
		if (glowIsOn) {

			MobileBloom glow = FindObjectOfType(typeof(MobileBloom)) as MobileBloom;
			glow.enabled = true;
		} else {
			MobileBloom glow = FindObjectOfType(typeof(MobileBloom)) as MobileBloom;
			glow.enabled = false;
		}


		Debug.LogWarning ("Fading cam back in");
		// Fading in last means the screen reappears only after the player and bloom are set up.
		CameraFading.Instance.FadeIn ();
    }
}
