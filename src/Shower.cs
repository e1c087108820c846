/*
 * Spot where a click runs a two-second interaction, provided the player is in its trigger, the
 * cursor is over it and the blocker is not blocked. Update starts the interaction through
 * BeginInteracting. FixedUpdate counts it down, then finishes it, lowers stress by 2 and reports
 * the job. A click while blocked raises stress by 1 and shows a suggestion thought instead.
 */
using UnityEngine;

public class Shower : MonoBehaviour
{
	public string jobId;
	public OCDSpriteControl hint;
	public Day day;
	public Blocker blocker;
	public Sprite suggestionIcon;
	private bool isCloseEnough;
	private bool hasMouseControl;
	private PlayerScript playerScript;
	/// <summary>
	/// The timer is -1 at first and after a day reset, positive while an interaction runs and 0
	/// once it is done. New clicks need 0 or below.
	/// </summary>
	private float interactionTimer = -1f;

	void OnReset(int dayNumber)
	{
		interactionTimer = -1f;
	}

	void Start()
	{
		day.OnReset += OnReset;
	}

	void ShowHint()
	{
		if (day.IsTiming)
		{
			// The hint shows RequiredCount minus CompletedCount for jobId, or 0 when no such job
			// exists.
			Job job = GameObject.Find("JobSentinel").GetComponent<JobList>().jobs.Find(j => j.Type == jobId);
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

	void Update()
	{
		if (interactionTimer <= 0f && hasMouseControl && isCloseEnough)
		{
			if (Input.GetMouseButtonUp(0))
			{
				if (blocker != null && blocker.IsBlocked == true)
				{
					// prevent interaction
					playerScript.ModifyStress(1f);
					GameObject.Find("Player/Thoughts").GetComponent<BrainWave>().SetSprite(suggestionIcon, 1, 120);
				}
				else if (playerScript.BeginInteracting())
					interactionTimer = 2f;
			}
		}
	}

	void FixedUpdate()
	{
		if (interactionTimer > 0f)
		{
			interactionTimer -= Time.fixedDeltaTime;
			if (interactionTimer <= 0f)
			{
				interactionTimer = 0f;
				playerScript.FinishInteracting();
				playerScript.ModifyStress(-2f);
				GameObject.Find("JobSentinel").GetComponent<JobList>().DidAction(jobId);
				ShowHint();
			}
		}
	}
}
