using UnityEngine;

/// <summary>
/// Player control script (movement) that PlayerFire switches on and off with the dialogs.
/// </summary>
public class FirstPersonControl : MonoBehaviour {
}
