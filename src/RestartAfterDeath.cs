/*
 * Button whose release, after the base handling, restarts the game after death.
 */
using UnityEngine;

public class RestartAfterDeath : Button 
{
	
	public override void OnMouseUp()
	{
		base.OnMouseUp();
		GameManager.Instance.restartAfterDeath();
	}
}
