/*
 * Writes pending PlayerPrefs changes to disk when saveGame is called.
 */
using UnityEngine;

public class GameSaver : MonoBehaviour {

	public void saveGame()
    {
        PlayerPrefs.Save();
    }
}
