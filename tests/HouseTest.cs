using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using Xunit;

// The engine's scene is global, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the house as the example builds it, through the example's own commands.</summary>
public abstract class HouseTest
{
	/// <summary>Each test starts from the engine's fixed step and reads numbers the invariant way.</summary>
	protected HouseTest()
	{
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Time.fixedDeltaTime = 0.02f;
	}

	protected static void Do(params string[] commands)
	{
		foreach (string command in commands)
			Assert.Equal("", Program.Run(command));
	}

	protected static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();
	protected static PlayerScript Player => Find<PlayerScript>("Player");
	protected static List<Job> Jobs => Find<JobList>("JobSentinel").jobs;
	protected static string Stress => Find<UnityEngine.UI.Text>("StressLabel").text;

	/// <summary>The house at the start of a day, reached through the title and each earlier day's diary.</summary>
	protected static void StartDay(int number)
	{
		Program.Load(1);
		Do("wait 1", "press TitleContinue", "press StoryContinue");
		for (int day = 1; day < number; day++)
		{
			Jobs.ForEach(j => j.CompletedCount = j.RequiredCount);
			Do("wait 1", "press StoryContinue");
		}
	}

	/// <summary>Collapses the player, so the same day's diary shows, and starts that day again.</summary>
	protected static void Restart()
	{
		Player.ModifyStress(100);
		Do("wait 1", "press StoryContinue");
	}

	/// <summary>Walks the player to the named thing and leaves the cursor on it.</summary>
	protected static void GoTo(string name)
	{
		Do("mouse " + name, "click", "wait 400", "mouse " + name, "wait 1");
	}
}
