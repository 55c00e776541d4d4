using UnityEngine;

/// <summary>
/// Keyboard movement input: moving while the Horizontal or Vertical axis is off centre.
/// </summary>
public class FPSInputController : MonoBehaviour {
	public static bool isPlayerMoveActive;

	void Update () {
		isPlayerMoveActive = Input.GetAxis("Horizontal") != 0 || Input.GetAxis("Vertical") != 0;
	}
}
