/*
 * Loads a scene with Program.Load, drives it with the text commands that Run takes, and checks
 * what Look prints or the state of the game's objects. Two tests walk the days from the splash or
 * the title; the rest check which job DidAction counts, a blocker with several holders and how
 * long a thought stays shown.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The game's own classes as the house joins them, and the example from the splash.</summary>
public class GameTests : HouseTest
{
	[Fact]
	public void TheExampleRunsFromTheSplashToTheFirstDay()
	{
		Program.Load(0);
		Assert.Contains("image Splash: Team", Program.Run("look"));
		Do("click", "wait 2");
		Assert.Contains("button TitleContinue", Program.Run("look"));
		Do("press TitleContinue");
		Assert.Contains("text StoryText: It’s been 2 years", Program.Run("look"));
		Do("press StoryContinue");
		string look = Program.Run("look");
		Assert.Contains("day timing", look);
		Assert.Contains("job LockDoor 0/2: Lock the front door.", look);
		Assert.StartsWith("not understood", Program.Run("jump 3"));
		Assert.StartsWith("StoryContinue is not", Program.Run("press StoryContinue"));
	}

	[Fact]
	public void TheDaysRunFromTheTitleThroughEachDiaryAndBack()
	{
		Program.Load(1);
		// This first frame after the load runs Start, where Day records the player's start
		// position and shows the title.
		Do("wait 1");
		Day day = Find<Day>("Day");
		Text story = Find<Text>("StoryBoard/StoryText");
		List<int> resets = new List<int>();
		day.OnReset += resets.Add;
		Do("press TitleContinue");
		Assert.Null(GameObject.Find("TitleContinue"));
		Assert.Null(GameObject.Find("Credits"));
		Assert.StartsWith("It’s been 2 years", story.text);
		Assert.False(day.IsTiming);

		Do("press StoryContinue");
		Assert.Null(GameObject.Find("StoryContinue"));
		Assert.Equal(new[] { 1 }, resets);
		Assert.True(day.IsTiming);
		Assert.Equal("LockDoor", Jobs.Single().Type);

		// Finishing day 1's only job lets the next frame's Day.Update stop the timing and show the
		// second diary.
		Jobs[0].CompletedCount = 2;
		Do("wait 1");
		Assert.False(day.IsTiming);
		Assert.StartsWith("I’m nervous about work", story.text);
		Player.Teleport(new Vector3(9, 0, 0));
		Player.ModifyStress(30);
		Do("press StoryContinue");
		// Beginning the day moves the player back to the x of 0 recorded in Start and resets
		// stress.
		Assert.Equal(0, Player.transform.position.x);
		Assert.Equal("Stress: 0.0", Stress);
		Assert.Equal(new[] { "LockDoor", "Wardrobe" }, Jobs.Select(j => j.Type));

		Restart();
		Assert.Equal(new[] { 1, 2, 2 }, resets);
		Assert.Equal(PlayerScript.Status.Idling, Player.CurrentStatus);

		// Each pass finishes every job of the current day; after day 10 Day returns to the title,
		// so there is no diary to continue.
		for (int number = 2; number <= 10; number++)
		{
			Jobs.ForEach(j => j.CompletedCount = j.RequiredCount);
			Do("wait 1");
			if (number < 10)
				Do("press StoryContinue");
		}
		Assert.Equal(10, resets.Last());
		Do("press TitleContinue");
		Assert.StartsWith("It’s been 2 years", story.text);
	}

	[Fact]
	public void DidActionCountsOnTodaysFirstUnfinishedJobOfThatType()
	{
		StartDay(1);
		JobList jobList = Find<JobList>("JobSentinel");
		// Shower is not on day 1, so nothing counts; the first two LockDoor calls fill the 2-count
		// job and the third goes to the added one, giving 2 and 1.
		jobList.jobs.Add(new Job("LockDoor", 1, "Lock it once more."));
		jobList.DidAction("Shower");
		jobList.DidAction("LockDoor");
		jobList.DidAction("LockDoor");
		jobList.DidAction("LockDoor");
		Assert.Equal(new[] { 2, 1 }, Jobs.Select(j => j.CompletedCount));
	}

	[Fact]
	public void ABlockerStaysBlockedWhileAnyObjectHoldsIt()
	{
		StartDay(1);
		Blocker blocker = Find<Blocker>("BedroomBlocker");
		Assert.True(blocker.IsBlocked);
		blocker.SetBlocked(true, GameObject.Find("Wardrobe"));
		blocker.SetBlocked(false, GameObject.Find("BedroomSwitch"));
		Assert.True(blocker.IsBlocked);
		blocker.SetBlocked(false, GameObject.Find("Wardrobe"));
		Assert.False(blocker.IsBlocked);
	}

	[Fact]
	public void TheThoughtHidesAfterItsSteps()
	{
		StartDay(1);
		SpriteRenderer bubble = Find<SpriteRenderer>("Player/Thoughts");
		// One FixedUpdate runs per frame, so after 119 frames one step is left and the 120th frame
		// hides the bubble.
		Find<BrainWave>("Player/Thoughts").SetSprite(new Sprite { name = "Worry" }, 1, 120);
		Do("wait 119");
		Assert.True(bubble.enabled);
		Assert.Equal("Worry", bubble.sprite.name);
		Do("wait 1");
		Assert.False(bubble.enabled);
	}
}
