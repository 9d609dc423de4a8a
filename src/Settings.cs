/*
 * Static tuning values shared across the game, grouped into camera fading, enemy, player, critical
 * and resistance chances, and waiting times.
 */
using UnityEngine;

public static class Settings
{
	//Camerafading in Mobile vs Windows
	public static int fadeFramesAmountWINDOWS = 600;
	/// <summary>
	/// Android uses far fewer fade frames than Windows, 105 against 600.
	/// </summary>
	public static int fadeFramesAmountANDROID = 105;

    //Enemy
    public static float enemyDoTDefaultInterval = 1.0f;
    public static float enemyDoTDefaultDuration = 10.0f;
    public static float enemyCircleRadius = 4f;

    //Player
    public static float playerDoTDefaultInterval = 1.0f;
    public static float playerDoTDefaultDuration = 10.0f;



    public static float enemyDefaultCritRisk = 5.0f;
    public static float enemyDefaultCritDamagePercent = 10.0f;
    public static float enemyResistenceLuck = 5.0f;
    public static float playerResistenceLuck = 5.0f;
    

    /// <summary>
    /// Min and max pairs bound the default waiting times, 4 to 10 here and 3 to 10 below.
    /// </summary>
    public static float timeToWaitThereDefaultMin = 4.0f;
    public static float timeToWaitThereDefaultMax = 10.0f;

    public static float timeToWaitForFirstPPDefaultMin = 3.0f;
    public static float timeTowaitForFirstPPDefaultMax = 10.0f;

    public static float turnDamping = 6f;
    

}
