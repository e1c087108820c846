using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Today's jobs, set from the table below on each day reset, and counted as the furniture reports actions.
/// </summary>
public class JobList : MonoBehaviour
{
	public Day day;
	public List<Job> jobs = new List<Job>();

	/// <summary>
	/// Counts one done on today's job of that type, the first one not yet done when there are several; nothing when
	/// today has none.
	/// </summary>
	public void DidAction(string type)
	{
		Job job = jobs.Find(j => j.Type == type && j.CompletedCount < j.RequiredCount) ?? jobs.Find(j => j.Type == type);
		if (job != null)
			job.CompletedCount++;
	}

	void OnReset(int dayNumber)
	{
		jobs = GetJobs(dayNumber);
	}

	void Start()
	{
		day.OnReset += OnReset;
	}

	private static Job NewJob(string type, int requiredCount)
	{
		switch (type)
		{
		case "LockDoor":
			return new Job(type, requiredCount, "Lock the front door.");
		case "Wardrobe":
			return new Job(type, requiredCount, "Change clothes.");
		case "Shower":
			return new Job(type, requiredCount, "Take a shower.");
		case "Dishes":
			return new Job(type, requiredCount, "Wash the dishes.");
		case "Picture":
			return new Job(type, requiredCount, "Straighten the picture.");
		}
		// The table's one other type, LightOff.
		return new Job(type, requiredCount, "Turn the bedroom light off.");
	}

	private static List<Job> GetJobs(int dayNumber)
	{
		switch (dayNumber)
		{
		case 1:
			return new List<Job> { NewJob("LockDoor", 2) };
		case 2:
			return new List<Job> { NewJob("LockDoor", 3), NewJob("Wardrobe", 1) };
		case 3:
			return new List<Job> { NewJob("Shower", 2), NewJob("LockDoor", 3) };
		case 4:
			return new List<Job> { NewJob("Dishes", 2), NewJob("Shower", 3) };
		case 5:
			return new List<Job> { NewJob("Picture", 4), NewJob("LightOff", 2) };
		case 6:
			return new List<Job> { NewJob("Picture", 2), NewJob("Shower", 3), NewJob("LockDoor", 4) };
		case 7:
			return new List<Job> { NewJob("Dishes", 5), NewJob("LightOff", 3) };
		case 8:
			return new List<Job> { NewJob("Wardrobe", 1), NewJob("LightOff", 4), NewJob("LockDoor", 5) };
		case 9:
			return new List<Job> { NewJob("LockDoor", 7), NewJob("Shower", 7), NewJob("Dishes", 7) };
		case 10:
			return new List<Job> { NewJob("LockDoor", 1), NewJob("Wardrobe", 1) };
		}
		return new List<Job>();
	}
}
