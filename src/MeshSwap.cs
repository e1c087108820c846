/*
 * Object the player changes by clicking it while standing in its trigger with the cursor over it.
 * Update only starts a two-second interaction. FixedUpdate counts it down and then completes it:
 * it hides the first mesh, shows the second, calls FinishInteracting, lowers stress and reports
 * the job. If the blocker is blocked, the click instead raises stress and shows a suggestion
 * thought. A day reset shows the first mesh again.
 */
using UnityEngine;

public class MeshSwap : MonoBehaviour
{
	public string jobId;
	public OCDSpriteControl hint;
	public GameObject mesh1;
	public GameObject mesh2;
	public Day day;
	public Blocker blocker;
	public Sprite suggestionIcon;
	private bool isCloseEnough;
	private bool hasMouseControl;
	private PlayerScript playerScript;
	/// <summary>
	/// The timer is -1 before any interaction, counts down from 2 while one runs and is 0
	/// afterwards. Clicks are accepted only at 0 or below.
	/// </summary>
	private float interactionTimer = -1f;

	void ShowHint()
	{
		if (day.IsTiming)
		{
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

	void OnReset(int dayNumber)
	{
		mesh1.GetComponentInChildren<MeshRenderer>().enabled = true;
		mesh2.GetComponentInChildren<MeshRenderer>().enabled = false;
		interactionTimer = -1f;
	}

	void Start()
	{
		day.OnReset += OnReset;
		mesh2.GetComponentInChildren<MeshRenderer>().enabled = false;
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
				{
					AudioSource audio = GetComponent<AudioSource>();
					if (audio != null)
						audio.Play();
					interactionTimer = 2f;
				}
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
				// Setting 0 stops the countdown and lets a later click start again. At a 0.02
				// fixed step, 2 seconds completes around the hundredth step.
				interactionTimer = 0f;
				mesh1.GetComponentInChildren<MeshRenderer>().enabled = false;
				mesh2.GetComponentInChildren<MeshRenderer>().enabled = true;
				playerScript.FinishInteracting();
				playerScript.ModifyStress(-2f);
				GameObject.Find("JobSentinel").GetComponent<JobList>().DidAction(jobId);
				ShowHint();
			}
		}
	}
}
