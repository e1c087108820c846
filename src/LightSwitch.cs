/*
 * Light switch used by standing in its trigger and clicking it while the cursor is over it. The
 * trigger callbacks and the mouse callbacks each set one flag, and the hint and mouse lock appear
 * only once both flags hold. A click toggles the attached lighting and lamp, lowers stress by 0.5,
 * sets the blocker, plays a sound and reports the job action. It then refreshes the hint.
 */
using UnityEngine;

public class LightSwitch : MonoBehaviour
{
	public GameObject litObject;
	public OCDSpriteControl hint;
	public string jobIdOn;
	public string jobIdOff;
	public Light lamp;
	public Day day;
	public Blocker blocker;
	public AudioSource switchedOn;
	public AudioSource switchedOff;
	private bool isCloseEnough;
	private bool hasMouseControl;
	private PlayerScript playerScript;

	void ShowHint()
	{
		if (day.IsTiming)
		{
			// The hint shows jobs still to do: RequiredCount 3 with CompletedCount 1 shows 2, and
			// a job type missing from the list shows 0.
			Job job =GameObject.Find("JobSentinel").GetComponent<JobList>().jobs.Find(j => j.Type == jobIdOn);
			if (job != null)
				hint.Set(job.RequiredCount - job.CompletedCount);
			else
				hint.Set(0);
		}
	}

	// proximity
	void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Player")
		{
			playerScript = other.GetComponent<PlayerScript>();
			isCloseEnough = true;
			if (hasMouseControl)
			{
				ShowHint();
				GameObject.Find("MouseSentinel").GetComponent<MouseSentinel>().LockMouse();
			}
		}
	}

	void OnTriggerExit(Collider other)
	{
		if (other.tag == "Player")
		{
			hint.Reset();
			isCloseEnough = false;
			GameObject.Find("MouseSentinel").GetComponent<MouseSentinel>().UnlockMouse();
		}
	}

	// mouse cursor
	void OnMouseEnter()
	{
		hasMouseControl = true;
		if (isCloseEnough)
		{
			ShowHint();
			GameObject.Find("MouseSentinel").GetComponent<MouseSentinel>().LockMouse();
		}
	}

	void OnMouseExit()
	{
		if (isCloseEnough)
		{
			hint.Reset();
		}
		hasMouseControl = false;
		GameObject.Find("MouseSentinel").GetComponent<MouseSentinel>().UnlockMouse();
	}

	void OnReset(int dayNumber)
	{
		if (lamp != null)
			lamp.intensity = 0;
		if (blocker != null)
			blocker.SetBlocked(true, this.gameObject);
	}

	void Start()
	{
		// Each day reset turns the lamp off and sets the blocker back to blocked.
		day.OnReset += OnReset;
		if (lamp != null)
			lamp.intensity = 0;
	}

	void Update()
	{
		if (hasMouseControl && isCloseEnough)
		{
			if (Input.GetMouseButtonUp(0))
			{
				bool wasOn = false;
				if (litObject != null)
				{
					TwoTextureLighting lighting = litObject.GetComponent<TwoTextureLighting>();
					lighting.ToggleLighting();
					wasOn = lighting.isOn;
				}
				if (lamp != null)
				{
					// The lamp toggles between 0 and 0.8. wasOn is true when this click turned the
					// lamp on, and that replaces the result taken from the lighting.
					if (lamp.intensity == 0.0f)
					{
						wasOn = true;
						lamp.intensity = 0.8f;
					}
					else
						lamp.intensity = 0.0f;
				}
				
				playerScript.ModifyStress(-0.5f);

				if (blocker != null)
					blocker.SetBlocked(!wasOn, this.gameObject);

				if (wasOn)
				{
					if (switchedOn != null)
						switchedOn.Play();
				}
				else
				{
					if (switchedOff != null)
						switchedOff.Play();
				}

				if (wasOn && jobIdOn != string.Empty)
					GameObject.Find("JobSentinel").GetComponent<JobList>().DidAction(jobIdOn);
				else if (jobIdOff != string.Empty)
					GameObject.Find("JobSentinel").GetComponent<JobList>().DidAction(jobIdOff);
				ShowHint();
			}
		}
	}
}
