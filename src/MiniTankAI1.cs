using UnityEngine;

/// <summary>
/// Mini tank enemy. PlayerFire clears chkforsomanyenemies on a restart.
/// </summary>
public class MiniTankAI1 : MonoBehaviour {
	public static bool chkforsomanyenemies;
}
