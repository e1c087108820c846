/*
 * Shows or hides the title screen. ShowTitle stores a callback, locks the mouse through the object
 * named MouseSentinel and reveals both buttons, while Update makes the panel's image and text
 * opaque or transparent from isActive. A continue click, routed from ClickMenu's event, unlocks
 * the mouse and runs the stored callback.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// This manages the first page of the game.
/// </summary>
public class TitlePage : MonoBehaviour {
    public GameObject continueButton;
    public GameObject creditsButton;

    private Image image;
    private Text label;
    private Action OnContinue;
    private bool isActive;

    public void ShowTitle(Action onContinue) {
        // OnClickContinue invokes this directly, so ShowTitle must have run before the continue
        // button is clicked.
        OnContinue = onContinue;
        GameObject.Find("MouseSentinel").GetComponent<MouseSentinel>().LockMouse();
        isActive = true;
        continueButton.SetActive(true);
        creditsButton.gameObject.SetActive(true);
    }

    public void Hide() {
        GameObject.Find("MouseSentinel").GetComponent<MouseSentinel>().UnlockMouse();
        isActive = false;
        continueButton.SetActive(false);
        creditsButton.gameObject.SetActive(false);
    }

    private void Update() {
        if (isActive) {
            image.color = new Color(1, 1, 1, 1);
            label.color = new Color(0, 0, 0, 1);
        } else {
            image.color = new Color(1, 1, 1, 0);
            label.color = new Color(0, 0, 0, 0);
        }
    }

    private void OnClickContinue() {
        creditsButton.gameObject.SetActive(false);
        GameObject.Find("MouseSentinel").GetComponent<MouseSentinel>().UnlockMouse();
        isActive = false;
        OnContinue();
    }

    private void Start() {
        image = GetComponent<Image>();
        label = GetComponentInChildren<Text>();

        continueButton.GetComponent<ClickMenu>().OnContinueEvent += OnClickContinue;
    }
}
