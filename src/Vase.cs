/*
 * A vase that the player knocks over by running through its trigger and then repairs with a click.
 * Knocking it adds a one-action job to the JobList and raises the player's stress, and FixedUpdate
 * tips it 90 degrees about the z axis over 0.3 seconds before settling it through Dropping into
 * Ground. Hints and mouse locking need both the player inside the trigger and the cursor over the
 * vase, so whichever of those two events comes second triggers them. Each day reset stands the
 * vase back up.
 */
using UnityEngine;

/// <summary>
/// This vase falls over when the player hits the vase.
/// </summary>
public class Vase : MonoBehaviour {
    public string jobId;
    public OCDSpriteControl hint;
    public Day day;

    private enum Status {
        Idle,
        Falling,
        Dropping,
        Ground
    }

    /// <summary>
    /// Idle is the upright state, and every other state counts as knocked over and repairable.
    /// </summary>
    private Status currentStatus;
    private PlayerScript playerScript;
    private bool isCloseEnough;
    private bool hasMouseControl;
    private Vector3 initialPosition;
    private bool isEnabled;
    /// <summary>
    /// Seconds left in the tip-over animation, counting down from 0.3.
    /// </summary>
    private float fallingTime;

    private void OnReset(int dayNumber) {
        this.currentStatus = Status.Idle;
        this.transform.position = this.initialPosition;
        this.transform.rotation = Quaternion.identity;
        // Day 6 and later enable the vase. Earlier days hide its mesh, and the trigger handlers
        // then ignore the player.
        this.isEnabled = dayNumber >= 6;
        this.GetComponentInChildren<MeshRenderer>().enabled = this.isEnabled;
    }

    private void Start() {
        day.OnReset += OnReset;

        this.currentStatus = Status.Idle;
        this.initialPosition = this.transform.position;
        this.isEnabled = false;
        this.GetComponentInChildren<MeshRenderer>().enabled = isEnabled;
    }


    private void ShowHint() {
        if (day.IsTiming) {
            // The hint shows how many actions the job for jobId still needs, or 0 when no such job
            // exists. Nothing is shown while the day is not timing.
            Job thisJob = GameObject.Find("JobSentinel").GetComponent<JobList>().jobs.Find(j => j.Type == jobId);
            if (thisJob  != null) {
                hint.Set(thisJob.RequiredCount - thisJob.CompletedCount);
            } else {
                hint.Set(0);
            }
        }
    }

    private void OnTriggerEnter(Collider other) {
        if (isEnabled && other.tag == "Player") {
            playerScript = other.GetComponent<PlayerScript>();
            isCloseEnough = true;
            if (this.currentStatus != Status.Idle && hasMouseControl) {
                ShowHint();
                GameObject.Find("MouseSentinel").GetComponent<MouseSentinel>().LockMouse();
            }
        }
    }

    private void OnTriggerExit(Collider other) {
        if (isEnabled && other.tag == "Player") {
            hint.Reset();
            isCloseEnough = false;
            GameObject.Find("MouseSentinel").GetComponent<MouseSentinel>().UnlockMouse();
        }
    }

    private void OnMouseEnter() {
        hasMouseControl = true;
        if (this.currentStatus != Status.Idle && isCloseEnough) {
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

    private void OnTriggerStay(Collider other) {
        // The vase is knocked over only while it is Idle and the player is running, so walking
        // through it does nothing. Each fall adds another job entry to the list.
        if (isEnabled && this.currentStatus == Status.Idle && other.tag == "Player" && playerScript.CurrentStatus == PlayerScript.Status.Running) {
            GameObject.Find("JobSentinel").GetComponent<JobList>().jobs.Add(new Job(jobId, 1, "Repair the vase."));

            this.currentStatus = Status.Falling;
            this.fallingTime = 0.3f;
            playerScript.ModifyStress(10);

            if (hasMouseControl) {
                GameObject.Find("MouseSentinel").GetComponent<MouseSentinel>().LockMouse();
            }
        }
    }

    private void Update() {
        // A click repairs it in any state but Idle, restoring position and rotation and counting one
        // action on the job.
        if (this.hasMouseControl && this.isCloseEnough && this.currentStatus != Status.Idle && Input.GetMouseButtonUp(0)) {
            this.transform.position = this.initialPosition;
            this.transform.rotation = Quaternion.identity;
            this.currentStatus = Status.Idle;
            GameObject.Find("JobSentinel").GetComponent<JobList>().DidAction(jobId);
            ShowHint();
        }
    }

    private void FixedUpdate() {
        switch (currentStatus) {
            case Status.Falling:
                UpdateFalling();
                break;
            case Status.Dropping:
                UpdateDropping();
                break;
        }
    }

    private void UpdateFalling() {
        if (fallingTime > 0) {
            fallingTime -= Time.fixedDeltaTime;
        }
        if (fallingTime < 0) {
            this.currentStatus = Status.Dropping;
            fallingTime = 0;
        }

        // The angle rises from 0 when fallingTime is 0.3 to 90 when it reaches 0. With 0.15
        // seconds left, it is 90 * (1 - 0.5) = 45 degrees.
        float angle = 90 * (1 - fallingTime / 0.3f);
        this.transform.rotation = Quaternion.AngleAxis(angle, new Vector3(0, 0, 1));
    }

    /// <summary>
    /// Dropping lasts a single fixed step before the vase settles in Ground.
    /// </summary>
    private void UpdateDropping() {
        this.currentStatus = Status.Ground;
    }
}
