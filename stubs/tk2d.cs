// Stand-in for 2D Toolkit (not its code): tk2dAnimatedSprite keeps the clip it was told to play;
// tk2dSpriteCollectionData is a type only.
using UnityEngine;

public class tk2dAnimatedSprite : MonoBehaviour
{
	// The name of the clip that plays (null before the first Play).
	public string currentClip { get; private set; }

	public void Play(string clipName)
	{
		currentClip = clipName;
	}
}

public class tk2dSpriteCollectionData
{
}
