using UnityEngine;

/// <summary>
/// Radar display that PlayerFire switches on and off with the dialogs.
/// </summary>
public class RadarSystem : MonoBehaviour {
}
