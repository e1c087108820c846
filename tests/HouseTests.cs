/*
 * Each test starts a day through the base class helpers, steers the player with cursor moves,
 * clicks and frame waits sent through Do, and then asserts on scene objects found by name. It
 * checks the player's status and x position, the stress label's text, job completion counts,
 * lights, sounds and meshes. Restart raises stress to the collapse level and replays the same day,
 * so several tests check what a restarted day puts back. The base constructor sets each test's
 * fixed step to 0.02 seconds, and a few tests raise it to 0.25 partway through.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The jobs of the house, driven by the cursor, clicks and frames.</summary>
public class HouseTests : HouseTest
{
	/// <summary>
	/// GameObject.Find treats a name with a slash, such as Dishes/DishesDirty, as a path to a child
	/// object.
	/// </summary>
	private static bool Shows(string mesh) => Find<MeshRenderer>(mesh).enabled;
	private static float X => Player.transform.position.x;

	[Fact]
	public void ThePlayerWalksToTheClickAndRunsOnADoubleClick()
	{
		StartDay(1);
		// The screen point 0 300 lies left of the player, so the player walks left and, 100 frames
		// later, stands at x -2 with the camera at the same x.
		Do("mouse 0 300", "click", "wait 30");
		Assert.Equal(PlayerScript.Status.Walking, Player.CurrentStatus);
		Assert.Equal(PlayerScript.Direction.Left, Player.direction);
		Do("wait 100");
		Assert.Equal(-2, X);
		Assert.Equal(-2, Camera.main.transform.position.x);

		// Two clicks in a row make a run instead of a walk, and the run ends at the shower's x of
		// 15, checked to three decimals.
		Do("mouse Shower", "click", "click", "wait 30");
		Assert.Equal(PlayerScript.Status.Running, Player.CurrentStatus);
		Do("wait 100");
		Assert.Equal(15, X, 3);
		Assert.False(Player.Running);

		// A stress of 25 is at the skulking level shown in the next test, so the same double click
		// gives Skulking and no run.
		Player.ModifyStress(25);
		Do("mouse 0 300", "click", "click", "wait 30");
		Assert.Equal(PlayerScript.Status.Skulking, Player.CurrentStatus);
		Assert.False(Player.Running);
	}

	[Fact]
	public void StressShowsSkulksAndCollapses()
	{
		StartDay(1);
		AudioSource intense = Find<AudioSource>("SoundTrackIntense");
		// A stress of 15 leaves the intense track off, 25 turns it on and skulks, and 20 idles
		// again, so the threshold lies above 20 and at most 25. Adding 90 would reach 110, but the
		// label shows 100.0, and that level collapses the player and refuses interaction.
		Player.ModifyStress(15);
		Assert.Equal("Stress: 15.0", Stress);
		Assert.False(intense.enabled);
		Player.ModifyStress(10);
		Assert.True(intense.enabled);
		Assert.Equal(PlayerScript.Status.Skulking, Player.CurrentStatus);
		Player.ModifyStress(-5);
		Assert.Equal(PlayerScript.Status.Idling, Player.CurrentStatus);
		Player.ModifyStress(90);
		Assert.Equal("Stress: 100.0", Stress);
		Assert.Equal(PlayerScript.Status.Collapsing, Player.CurrentStatus);
		Assert.False(Player.BeginInteracting());
	}

	[Fact]
	public void TheBedroomSwitchTurnsTheLampOnAndOff()
	{
		StartDay(5);
		Light lamp = Find<Light>("BedroomLamp");
		GoTo("BedroomSwitch");
		Do("click");
		// The first click sets the lamp to 0.8 and unblocks the bedroom; the second turns it off,
		// blocks the bedroom again and counts one LightOff job.
		Assert.Equal(0.8f, lamp.intensity);
		Assert.True(Find<AudioSource>("SwitchOn").isPlaying);
		Assert.False(Find<Blocker>("BedroomBlocker").IsBlocked);
		Do("click");
		Assert.Equal(0, lamp.intensity);
		Assert.True(Find<AudioSource>("SwitchOff").isPlaying);
		Assert.True(Find<Blocker>("BedroomBlocker").IsBlocked);
		Assert.Equal(1, Jobs.Single(j => j.Type == "LightOff").CompletedCount);
	}

	[Fact]
	public void TheFrontDoorCountsLockingAndAClickOnItDoesNotWalk()
	{
		StartDay(1);
		GoTo("FrontDoor");
		// The player stands beside the door, so this click lands on it and toggles the lock
		// instead of moving the player, whose x stays 35. Unlocking afterwards leaves the count at
		// 1.
		Do("mouse 440 300", "click", "wait 20");
		Assert.Equal(35, X);
		Assert.Equal("Locked", Find<MeshRenderer>("FrontDoorLock").material.name);
		Assert.Equal(1, Jobs[0].CompletedCount);
		Do("click");
		Assert.Equal("Unlocked", Find<MeshRenderer>("FrontDoorLock").material.name);
		Assert.Equal(1, Jobs[0].CompletedCount);

		Do("click");
		// Restarting the day puts the lock back to unlocked and the door job's count back to zero.
		Restart();
		Assert.Equal("Unlocked", Find<MeshRenderer>("FrontDoorLock").material.name);
		Assert.Equal(0, Jobs[0].CompletedCount);
	}

	[Fact]
	public void TheHintShowsWhatIsLeftWhileNearAndHoveringOnATimedDay()
	{
		StartDay(1);
		Image hint = Find<Image>("Hint");
		GoTo("FrontDoor");
		Assert.True(hint.enabled);
		// The hint's sprite name falls from 2 to 1 after one lock, and the hint hides once the
		// cursor moves away.
		Assert.Equal("2", hint.sprite.name);
		Do("click");
		Assert.Equal("1", hint.sprite.name);
		Do("mouse 400 500", "wait 1");
		Assert.False(hint.enabled);

		// After two more clicks on the door the day stops timing, and from then on hovering the
		// door shows no hint.
		Do("mouse FrontDoor", "click", "click", "wait 1");
		Assert.False(Find<Day>("Day").IsTiming);
		Do("mouse 400 500", "wait 1", "mouse FrontDoor", "wait 1");
		Assert.False(hint.enabled);
	}

	[Fact]
	public void TheShowerAndTheDishesTakeTwoSecondsAndCount()
	{
		StartDay(4);
		// Starting from 10, the shower leaves 8.0 and the dishes leave 6.0, so each finished job
		// takes 2 off. The first wait of 50 frames finds the work still under way.
		Player.ModifyStress(10);
		GoTo("Shower");
		Do("click", "wait 50");
		Assert.Equal(PlayerScript.Status.Interacting, Player.CurrentStatus);
		Do("wait 55");
		Assert.Equal(PlayerScript.Status.Idling, Player.CurrentStatus);
		Assert.Equal(1, Jobs.Single(j => j.Type == "Shower").CompletedCount);
		Assert.Equal("Stress: 8.0", Stress);

		GoTo("Dishes");
		Do("click", "wait 50");
		Assert.True(Shows("Dishes/DishesDirty"));
		Do("wait 55");
		Assert.False(Shows("Dishes/DishesDirty"));
		Assert.True(Shows("Dishes/DishesClean"));
		Assert.True(Find<AudioSource>("Dishes").isPlaying);
		Assert.Equal(1, Jobs.Single(j => j.Type == "Dishes").CompletedCount);
		Assert.Equal("Stress: 6.0", Stress);

		Restart();
		// Restart brings back the dirty dishes.
		Assert.True(Shows("Dishes/DishesDirty"));
		Assert.False(Shows("Dishes/DishesClean"));

		// A fixed step that divides the two seconds exactly brings the timer to zero.
		Time.fixedDeltaTime = 0.25f;
		// At 0.25 seconds a step, two seconds make 8 steps, so a wait of 9 frames finishes each
		// job.
		GoTo("Dishes");
		Do("click", "wait 9");
		Assert.True(Shows("Dishes/DishesClean"));
		GoTo("Shower");
		Do("click", "wait 9");
		Assert.Equal(PlayerScript.Status.Idling, Player.CurrentStatus);
	}

	[Fact]
	public void TheWardrobeNeedsLightAndChangesClothesOnceADay()
	{
		StartDay(2);
		SkinnedMeshRenderer body = Find<SkinnedMeshRenderer>("Player/Body");
		GoTo("Wardrobe");
		Do("click");
		// Without light, the wardrobe only adds 1 stress and a thought asking for the light, and
		// the player stays idle.
		Assert.Equal("Stress: 1.0", Stress);
		Assert.Equal("TurnTheLightOn", Find<SpriteRenderer>("Player/Thoughts").sprite.name);
		Assert.Equal(PlayerScript.Status.Idling, Player.CurrentStatus);

		GoTo("BedroomSwitch");
		Do("click");
		GoTo("Wardrobe");
		Do("click", "wait 105");
		Assert.Equal("WorkClothes", body.material.name);
		Assert.False(Find<SkinnedMeshRenderer>("Player/Bathrobe").enabled);
		Assert.True(Shows("Wardrobe/WardrobeEmpty"));
		Assert.Equal(1, Jobs.Single(j => j.Type == "Wardrobe").CompletedCount);
		// A second use on the same day changes nothing and counts nothing more.
		Do("click", "wait 105");
		Assert.Equal("WorkClothes", body.material.name);
		Assert.Equal(1, Jobs.Single(j => j.Type == "Wardrobe").CompletedCount);

		Restart();
		Time.fixedDeltaTime = 0.25f;
		// After the restart, the lamp is off and the wardrobe is full again; this time the change
		// ends in Pyjamas and is counted once.
		Assert.Equal(0, Find<Light>("BedroomLamp").intensity);
		Assert.True(Shows("Wardrobe/WardrobeFull"));
		GoTo("BedroomSwitch");
		Do("click");
		GoTo("Wardrobe");
		Do("click", "wait 105");
		Assert.Equal("Pyjamas", body.material.name);
		Assert.Equal(1, Jobs.Single(j => j.Type == "Wardrobe").CompletedCount);
	}

	[Fact]
	public void TheBedroomDoorPushesBackWhileTheLightIsOn()
	{
		StartDay(1);
		GoTo("BedroomSwitch");
		Do("click");
		GoTo("Shower");
		// While the bedroom light is on, the walk to the shower is pushed back short of x 10 and
		// costs 2 stress. Once the light is off, the shower at x 15 is reached.
		Assert.True(X < 10);
		Assert.Equal("Stress: 2.0", Stress);
		Assert.Equal("TurnTheLightOff", Find<SpriteRenderer>("Player/Thoughts").sprite.name);
		GoTo("BedroomSwitch");
		Do("click");
		GoTo("Shower");
		Assert.Equal(15, X, 3);
	}

	[Fact]
	public void TheVaseFallsFromDaySixWhenRunIntoAndAClickRepairsIt()
	{
		StartDay(5);
		Assert.False(Shows("Vase/VaseMesh"));
		// Finishing every job and continuing the diary moves on to day six, where the vase shows.
		Jobs.ForEach(j => j.CompletedCount = j.RequiredCount);
		Do("wait 1", "press StoryContinue");
		Assert.True(Shows("Vase/VaseMesh"));
		Transform vase = GameObject.Find("Vase").transform;

		// Running into the vase tips it over, costs 10 stress and counts nothing; a click then
		// sets its rotation back to identity and counts the repair.
		Do("mouse Vase", "click", "click", "wait 300");
		Assert.True(vase.rotation.z > 0.7f);
		Assert.Equal(0, Jobs.Single(j => j.Type == "Vase").CompletedCount);
		Assert.Equal("Stress: 10.0", Stress);
		Do("mouse Vase", "wait 1", "click");
		Assert.Equal(Quaternion.identity, vase.rotation);
		Assert.Equal(1, Jobs.Single(j => j.Type == "Vase").CompletedCount);
	}

	[Fact]
	public void TheHallLightShinesWhileThePlayerIsInsideAndTheBedGetsMade()
	{
		StartDay(1);
		Light hallLight = Find<Light>("HallLight");
		// The hall light shines at 0.8 only while the player stands at it. Reaching it also leaves
		// MessyBed at z 15 and CleanBed at z 0.
		Assert.Equal(0, hallLight.intensity);
		GoTo("HallLight");
		Assert.Equal(0.8f, hallLight.intensity);
		Assert.Equal(15, GameObject.Find("MessyBed").transform.position.z);
		Assert.Equal(0, GameObject.Find("MessyBed/CleanBed").transform.position.z);
		GoTo("Shower");
		Assert.Equal(0, hallLight.intensity);
	}
}
