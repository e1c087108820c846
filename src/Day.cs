using UnityEngine;

/// <summary>
/// Runs the house: the title page, each day's diary, then the timed day until its jobs are done or the player collapses.
/// </summary>
public class Day : MonoBehaviour
{
	public StoryBoard storyBoard;
	public TitlePage titlePage;
	public PlayerScript player;
	public event System.Action<int> OnReset;
	private int dayNumber;
	private bool isTiming;
	private Vector3 startPosition;

	public bool IsTiming
	{
		get
		{
			return isTiming;
		}
	}

	void ShowFirstDay()
	{
		ShowDiary(1);
	}

	void ShowDiary(int number)
	{
		dayNumber = number;
		storyBoard.ShowStory(dayNumber, BeginDay);
	}

	void BeginDay()
	{
		player.ResetStress();
		player.Teleport(startPosition);
		if (OnReset != null)
			OnReset(dayNumber);
		isTiming = true;
	}

	void Start()
	{
		startPosition = player.transform.position;
		titlePage.ShowTitle(ShowFirstDay);
	}

	void Update()
	{
		if (isTiming)
		{
			// A collapse starts the same day over; finished jobs lead to the next day, or back to the title after the last.
			if (player.CurrentStatus == PlayerScript.Status.Collapsing)
			{
				isTiming = false;
				ShowDiary(dayNumber);
			}
			else if (GameObject.Find("JobSentinel").GetComponent<JobList>().jobs.TrueForAll(j => j.CompletedCount >= j.RequiredCount))
			{
				isTiming = false;
				if (dayNumber < storyBoard.dayCount)
					ShowDiary(dayNumber + 1);
				else
					titlePage.ShowTitle(ShowFirstDay);
			}
		}
	}
}
