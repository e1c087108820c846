using UnityEngine;

/// <summary>
/// This light shines when the player enters the the zone.
/// </summary>
public class ZoneLight : MonoBehaviour {
    public Light lamp;

    private void Start() {
        lamp.intensity = 0f;
    }

    /// <summary>
    /// Any collider entering the zone turns the lamp on, not only the player.
    /// </summary>
    private void OnTriggerEnter(Collider other) {
        lamp.intensity = 0.8f;
    }

    private void OnTriggerExit(Collider other) {
        lamp.intensity = 0f;
    }

    private void Update() {

    }
}
