/*
 * A wardrobe where clicking starts a two-second interaction that changes the player's clothes, as
 * long as the player is inside its trigger and the cursor is over it. If the optional blocker
 * reports blocked, the click instead adds stress and shows a suggestion icon in the player's
 * thoughts. When the timer runs out, mesh1 is hidden and mesh2 shown, stress drops by 2 and one
 * action is counted on the job for jobId. Day resets restore mesh1 and rearm the wardrobe.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Wardrobe where the player changes clothes when clicking on it.
/// </summary>
public class Wardrobe : MonoBehaviour {
    public string jobId;
    public OCDSpriteControl hint;
    public Day day;
    public Blocker blocker;

    public Sprite suggestionIcon;

    public GameObject mesh1;
    public GameObject mesh2;

    private bool isCloseEnough;
    private bool hasMouseControl;
    private PlayerScript playerScript;

    /// <summary>
    /// A value of -1 means ready, a positive value is the seconds left in a running interaction,
    /// and 0 means the interaction has finished until the next reset.
    /// </summary>
    private float interactionTimer = -1;

    private void OnReset(int dayNumber) {
        mesh1.GetComponentInChildren<MeshRenderer>().enabled = true;
        mesh2.GetComponentInChildren<MeshRenderer>().enabled = false;
        interactionTimer = -1;
    }

    private void Start() {
        day.OnReset += OnReset;
        mesh2.GetComponentInChildren<MeshRenderer>().enabled = false;
    }

    private void ShowHint() {
        if (day.IsTiming) {
            Job thisJob = GameObject.Find("JobSentinel").GetComponent<JobList>().jobs.Find(j => j.Type == jobId);
            if (thisJob  != null) {
                hint.Set(thisJob.RequiredCount - thisJob.CompletedCount);
            } else {
                hint.Set(0);
            }
        }
    }

    private void OnTriggerEnter(Collider other) {
        if (other.tag == "Player") {
            playerScript = other.GetComponent<PlayerScript>();
            isCloseEnough = true;
            if (hasMouseControl) {
                ShowHint();
                GameObject.Find("MouseSentinel").GetComponent<MouseSentinel>().LockMouse();
            }
        }
    }

    private void OnTriggerExit(Collider other) {
        if (other.tag == "Player") {
            hint.Reset();
            isCloseEnough = false;
            GameObject.Find("MouseSentinel").GetComponent<MouseSentinel>().UnlockMouse();
        }
    }

    private void OnMouseEnter() {
        hasMouseControl = true;
        if (isCloseEnough) {
            ShowHint();
            GameObject.Find("MouseSentinel").GetComponent<MouseSentinel>().LockMouse();
        }
    }

    private void OnMouseExit() {
        if (isCloseEnough) {
            hint.Reset();
        }
        hasMouseControl = false;
        GameObject.Find("MouseSentinel").GetComponent<MouseSentinel>().UnlockMouse();
    }

    private void Update() {
        // Requiring the timer to be below zero ignores clicks both during an interaction and after
        // one has finished, until OnReset sets it back to -1.
        if (interactionTimer < 0 && hasMouseControl && isCloseEnough && Input.GetMouseButtonUp(0)) {
            bool isBlocked = blocker != null && blocker.IsBlocked;

            if (isBlocked) {
                playerScript.ModifyStress(1);
                GameObject.Find("Player/Thoughts").GetComponent<BrainWave>().SetSprite(suggestionIcon, 1, 120);
            } else if (playerScript.BeginInteracting()) {
                interactionTimer = 2;
            }
        }
    }

    private void FixedUpdate() {
        if (interactionTimer > 0) {
            interactionTimer -= Time.fixedDeltaTime;
            if (interactionTimer <= 0) {
                // The timer is clamped to 0 so the countdown stops and the completion steps run
                // only once.
                interactionTimer = 0;

                playerScript.ChangeClothes();
                mesh1.GetComponentInChildren<MeshRenderer>().enabled = false;
                mesh2.GetComponentInChildren<MeshRenderer>().enabled = true;

                playerScript.FinishInteracting();
                playerScript.ModifyStress(-2);
                GameObject.Find("JobSentinel").GetComponent<JobList>().DidAction(jobId);
                ShowHint();
            }
        }
    }
}
