using UnityEngine;
using System.Collections;

/// <summary>
/// Plays the music from its AudioSource and fades it out before a level change.
/// </summary>
public class MusicManager : MonoBehaviour {

	public static MusicManager Instance;
	public float fadeOutTime = 2f;

	void Awake() {
		Instance = this;
	}

	void Start() {
		audio.Play();
	}

	public void fadeOutAndStop() {
		StartCoroutine(fadeOut());
	}

	private IEnumerator fadeOut() {
		float startVolume = audio.volume;
		float timeDone = 0;
		while(timeDone < fadeOutTime) {
			timeDone += Time.deltaTime;
			audio.volume = startVolume * (1 - timeDone / fadeOutTime);
			yield return null;
		}
		audio.volume = 0;
		audio.Stop();
		Debug.Log("music faded out");
	}
}
