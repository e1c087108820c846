/*
 * Swaps the MeshRenderer's material between materialOne and materialTwo on each ToggleLighting
 * call, and isOn reports whether materialTwo is showing. Whenever the Day raises OnReset, it
 * returns to materialOne.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Lighting with one texture, and one night texture.
/// </summary>
public class TwoTextureLighting : MonoBehaviour {
    public Day day;
    public Material materialOne;
    public Material materialTwo;

    private bool isDefaultMaterial = true;

    public bool isOn {
        get {
            return !isDefaultMaterial;
        }
    }

    public void ToggleLighting() {
        if (isDefaultMaterial) {
            this.GetComponent<MeshRenderer>().material = materialTwo;
        } else {
            this.GetComponent<MeshRenderer>().material = materialOne;
        }

        isDefaultMaterial = !isDefaultMaterial;
    }

    /// <summary>
    /// Toggles only when materialTwo is on, so a reset always ends on materialOne without flipping
    /// a light that is already default.
    /// </summary>
    private void OnReset(int dayNumber) {
        if (! isDefaultMaterial) {
            ToggleLighting();
        }
    }

    private void Start() {
        this.GetComponent<MeshRenderer>().material = materialOne;
        day.OnReset += OnReset;
    }

    private void Update() {

    }
}
