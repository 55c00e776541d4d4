using UnityEngine;

/// <summary>
/// Sniper enemy. enemiesStop hides the player's joystick and gameplay buttons.
/// </summary>
public class SniperEnemyAI : MonoBehaviour {
	public static bool enemiesStop;
}
