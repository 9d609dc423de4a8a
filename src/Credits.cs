/*
 * Runs the base button handling, which flags the controller, then has Intro show a fixed credits
 * text.
 */
using UnityEngine;

public class Credits : Button {
	
	public override void OnMouseDown()
	{
		Debug.LogWarning("credits pressed, launching villager...");
		
		base.OnMouseDown();
		
		
		Intro.Instance.throwThisText("I heard Kevin MacLeod (incompetech.com) did all \n the music in this world. He composed Arcadia, Darkest Child,\n Five Armies, Frost Waltz, Moonlight Hall and The Snow Queen!");
		
		
		
	}
}
