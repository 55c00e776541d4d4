using UnityEngine;

/// <summary>
/// Touch move stick: moving while a touch is held on the lower-left quarter of the screen.
/// </summary>
public class Joystick : MonoBehaviour {
	public static bool isPlayerMoveActive;

	void Update () {
		isPlayerMoveActive = false;
		for (int i = 0; i < Input.touchCount; i++) {
			Vector2 p = Input.GetTouch(i).position;
			if (p.x < Screen.width / 2 && p.y < Screen.height / 2)
				isPlayerMoveActive = true;
		}
	}
}
