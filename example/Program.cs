/*
 * Builds both scenes from code and runs the game from typed commands. Load registers Splash and
 * House as the engine's scene builders and has one built; Main then passes each input line to Run
 * and prints what it returns. Run turns a command into a cursor move, a mouse press, some frames
 * or a Look report. Every effect reaches the game only through the static Input and Engine state,
 * so commands act in the order they are typed. A scene's behaviours get Start on the first frame
 * after it is built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// The host's part, which Unity's player does for a real build: builds the splash (scene 0) and the house (scene 1)
/// with the values the editor would hold, and passes typed mouse commands on to the engine loop. Art is blank,
/// named placeholders.
/// </summary>
public static class Program
{
	public static void Main()
	{
		Load(0);
		string line;
		while ((line = Console.ReadLine()) != null)
			Console.Write(Run(line));
	}

	public static void Load(int scene)
	{
		// Set on every load, so Load works as the very first call; the list index is the build
		// index that LoadScene takes, so Load(1) skips the splash.
		Engine.scenes = new List<Action> { Splash, House };
		// LoadScene only records the index: the frame below first runs on the old objects, then at
		// its end clears them and calls the builder, so the new scene's Start methods wait for the
		// next frame.
		SceneManager.LoadScene(scene);
		Engine.Frame();
	}

	/// <summary>Runs one command; returns what it prints.</summary>
	public static string Run(string line)
	{
		// Runs of spaces are dropped, so "  wait   3 " gives two words; a blank line, or one
		// starting with #, does nothing.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words[0].StartsWith("#"))
			return "";
		float x, y;
		int frames;
		// Only a two-word command names an object, looked up among active objects by name or by a
		// path such as Player/Thoughts.
		GameObject target = words.Length == 2 ? GameObject.Find(words[1]) : null;
		// Null when the object is not found or has no ClickMenu: Credits is built without one, so
		// "press Credits" is answered as not a button.
		ClickMenu button = target?.GetComponent<ClickMenu>();
		// Checked in order: two numbers set the cursor in screen pixels, so "mouse 400 300" is the
		// centre of the 800 x 600 screen; otherwise a named object is projected through the main
		// camera. Forms such as "mouse 400" (no object named 400) or "wait x" fall through to the
		// usage line.
		if (words[0] == "mouse" && words.Length == 3 && float.TryParse(words[1], out x) && float.TryParse(words[2], out y))
			Input.mousePosition = new Vector3(x, y, 0);
		else if (words[0] == "mouse" && target != null && Camera.main != null)
			Input.mousePosition = Camera.main.WorldToScreenPoint(target.transform.position);
		else if (words[0] == "press" && button != null)
			Click(button);
		else if (words[0] == "press" && words.Length == 2)
			return words[1] + " is not a button that is shown\n";
		else if (words[0] == "click" && words.Length == 1)
			Click(null);
		else if (words[0] == "wait" && words.Length == 2 && int.TryParse(words[1], out frames))
			for (int i = 0; i < frames; i++)
				Engine.Frame();
		else if (words[0] == "look" && words.Length == 1)
			return Look();
		else
			return "not understood: " + line.Trim() + " (mouse X Y, mouse NAME, click, press NAME, wait N, look)\n";
		return "";
	}

	/// <summary>Presses button 0 for a frame and releases it for the next; a UI button takes the click on release.</summary>
	private static void Click(ClickMenu button)
	{
		// Input keeps Down and Up for one frame only, so the press frame sees GetMouseButtonDown
		// and the release frame sees GetMouseButtonUp.
		Input.SetMouseButton(true);
		Engine.Frame();
		Input.SetMouseButton(false);
		// The button's handlers run before the release frame, so that frame already sees what they
		// changed.
		if (button != null)
			button.OnClick();
		Engine.Frame();
	}

	/// <summary>What a player would see, a short line a thing, then the day's jobs.</summary>
	private static string Look()
	{
		List<string> lines = new List<string>();
		// Texts with zero alpha are left out, and line breaks become spaces, so each thing stays
		// on one line.
		foreach (Text text in Object.FindObjectsOfType<Text>().Where(t => t.enabled && t.color.a > 0))
			lines.Add("text " + text.gameObject.name + ": " + text.text.Replace("\n", " "));
		foreach (Image image in Object.FindObjectsOfType<Image>().Where(i => i.enabled && i.color.a > 0 && i.sprite != null))
			lines.Add("image " + image.gameObject.name + ": " + image.sprite.name);
		foreach (PlayerScript player in Object.FindObjectsOfType<PlayerScript>())
			lines.Add(string.Format("player x {0:0.00} {1} facing {2}{3}", player.transform.position.x, player.CurrentStatus, player.direction, player.Running ? " running" : ""));
		if (Camera.main != null)
			lines.Add(string.Format("camera x {0:0.00}", Camera.main.transform.position.x));
		foreach (Light light in Object.FindObjectsOfType<Light>())
			lines.Add(string.Format("light {0} {1:0.0}", light.gameObject.name, light.intensity));
		// A sprite renderer is the thought bubble and is named by its sprite; any other renderer
		// is named by its object, plus the material name when one is set. BrainWave disables the
		// bubble in Start, so a thought is listed only while shown.
		foreach (Renderer mesh in Object.FindObjectsOfType<Renderer>().Where(r => r.enabled))
			lines.Add((mesh is SpriteRenderer ? "thought " + ((SpriteRenderer)mesh).sprite?.name : "mesh " + mesh.gameObject.name) + (mesh.material != null ? " " + mesh.material.name : ""));
		// Looked up by these fixed names; a pressed Continue button is inactive, so Find misses it
		// and it drops from the list.
		foreach (string button in new[] { "TitleContinue", "Credits", "StoryContinue" }.Where(b => GameObject.Find(b) != null))
			lines.Add("button " + button);
		foreach (AudioSource sound in Object.FindObjectsOfType<AudioSource>().Where(s => s.enabled))
			lines.Add("sound " + sound.gameObject.name + (sound.isPlaying ? " played" : ""));
		foreach (Day day in Object.FindObjectsOfType<Day>())
			lines.Add(day.IsTiming ? "day timing" : "day not timing");
		// One line per job in every JobList, e.g. "job LockDoor 0/2: Lock the front door." on day
		// 1.
		foreach (Job job in Object.FindObjectsOfType<JobList>().SelectMany(l => l.jobs))
			lines.Add(string.Format("job {0} {1}/{2}: {3}", job.Type, job.CompletedCount, job.RequiredCount, job.Description));
		return string.Join("\n", lines) + "\n";
	}

	private static void Splash()
	{
		Splash splash = new GameObject("Splash").AddComponent<Splash>();
		splash.teamSprite = new Sprite { name = "Team" };
		splash.currentSprite = splash.gameObject.AddComponent<Image>();
		splash.currentSprite.sprite = splash.teamSprite;
	}

	/// <summary>
	/// Parenting only groups: the child keeps its own world position, but it can be found by path
	/// and is hidden while its parent is inactive.
	/// </summary>
	private static GameObject Child(GameObject parent, string name)
	{
		GameObject child = new GameObject(name);
		child.transform.SetParent(parent.transform);
		return child;
	}

	private static GameObject Mesh(GameObject parent, string name)
	{
		GameObject mesh = parent == null ? new GameObject(name) : Child(parent, name);
		mesh.AddComponent<MeshRenderer>();
		return mesh;
	}

	private static AudioSource Sound(string name)
	{
		return new GameObject(name).AddComponent<AudioSource>();
	}

	/// <summary>A piece of furniture at x: its box reaches nearer the camera than the player's, so the cursor finds it first.</summary>
	private static GameObject Furniture(string name, float x, float width)
	{
		GameObject furniture = new GameObject(name);
		furniture.transform.position = new Vector3(x, 0, 0);
		// The box is 2 deep, from z -1 to 1, while the player's spans -0.5 to 0.5; a ray from the
		// camera at z -10 enters furniture at about 9 units and the player at about 9.5. Width
		// runs along x, so the wardrobe at 8 spans 7 to 9.
		furniture.AddComponent<BoxCollider>().size = new Vector3(width, 2, 2);
		return furniture;
	}

	private static OCDSpriteControl Hint()
	{
		OCDSpriteControl hint = new GameObject("Hint").AddComponent<OCDSpriteControl>();
		hint.currentSprite = hint.gameObject.AddComponent<Image>();
		Sprite[] sprites = Enumerable.Range(0, 8).Select(i => new Sprite { name = i.ToString() }).ToArray();
		hint.sprite0 = sprites[0];
		hint.sprite1 = sprites[1];
		hint.sprite2 = sprites[2];
		hint.sprite3 = sprites[3];
		hint.sprite4 = sprites[4];
		hint.sprite5 = sprites[5];
		hint.sprite6 = sprites[6];
		hint.sprite7 = sprites[7];
		return hint;
	}

	private static void House()
	{
		// The only camera, so Camera.main finds it; it looks along +z, so world x 0 lands at the
		// screen centre.
		new GameObject("Main Camera").AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);
		new GameObject("MouseSentinel").AddComponent<MouseSentinel>();
		Day day = new GameObject("Day").AddComponent<Day>();
		new GameObject("JobSentinel").AddComponent<JobList>().day = day;
		Text stressLabel = new GameObject("StressLabel").AddComponent<Text>();
		stressLabel.text = "Stress: 0.0";

		GameObject playerObject = new GameObject("Player") { tag = "Player" };
		playerObject.AddComponent<BoxCollider>().size = new Vector3(1, 2, 1);
		PlayerScript player = playerObject.AddComponent<PlayerScript>();
		player.xMin = -2;
		player.xMax = 37;
		player.zBackground = 0;
		player.stressLabel = stressLabel;
		player.soundTrack = Sound("SoundTrack");
		player.soundTrackIntense = Sound("SoundTrackIntense");
		player.soundTrackIntense.enabled = false;
		player.clothes0 = new Material { name = "Pyjamas" };
		player.clothes1 = new Material { name = "WorkClothes" };
		Child(playerObject, "all_anims").AddComponent<Animator>();
		BrainWave brain = Child(playerObject, "Thoughts").AddComponent<BrainWave>();
		brain.gameObject.AddComponent<SpriteRenderer>();
		Child(playerObject, "Body").AddComponent<SkinnedMeshRenderer>();
		GameObject robe = Child(playerObject, "Bathrobe");
		robe.tag = "Player";
		robe.AddComponent<SkinnedMeshRenderer>();

		StoryBoard storyBoard = new GameObject("StoryBoard").AddComponent<StoryBoard>();
		storyBoard.gameObject.AddComponent<Image>();
		Child(storyBoard.gameObject, "StoryText").AddComponent<Text>();
		// The continue buttons are top-level objects, so commands find them by bare name, and
		// ClickMenu hides only the button itself.
		storyBoard.continueButton = new GameObject("StoryContinue");
		storyBoard.continueButton.AddComponent<ClickMenu>();
		TitlePage titlePage = new GameObject("TitlePage").AddComponent<TitlePage>();
		titlePage.gameObject.AddComponent<Image>();
		Child(titlePage.gameObject, "TitleText").AddComponent<Text>().text = "Ten days of routines.";
		titlePage.continueButton = new GameObject("TitleContinue");
		titlePage.continueButton.AddComponent<ClickMenu>();
		titlePage.creditsButton = new GameObject("Credits");
		day.storyBoard = storyBoard;
		day.titlePage = titlePage;
		day.player = player;

		OCDSpriteControl hint = Hint();
		AudioSource switchedOn = Sound("SwitchOn");
		AudioSource switchedOff = Sound("SwitchOff");

		GameObject messyBed = Furniture("MessyBed", 2, 1);
		messyBed.AddComponent<MeshRenderer>();
		messyBed.AddComponent<SwitchFurniture>();
		// CleanBed has no collider, so the cursor never finds it; its position is set in full
		// because a child does not follow its parent.
		Mesh(messyBed, "CleanBed").transform.position = new Vector3(2, 0, 30);

		// One blocker is shared by the bedroom switch, the wardrobe and the bedroom door, and it
		// stays blocked while any of them holds it.
		Blocker bedroomBlocker = new GameObject("BedroomBlocker").AddComponent<Blocker>();
		LightSwitch bedroomSwitch = Furniture("BedroomSwitch", 5, 2).AddComponent<LightSwitch>();
		bedroomSwitch.lamp = new GameObject("BedroomLamp").AddComponent<Light>();
		bedroomSwitch.blocker = bedroomBlocker;
		bedroomSwitch.jobIdOn = "LightOn";
		bedroomSwitch.jobIdOff = "LightOff";
		bedroomSwitch.switchedOn = switchedOn;
		bedroomSwitch.switchedOff = switchedOff;
		bedroomSwitch.day = day;
		bedroomSwitch.hint = hint;

		Wardrobe wardrobe = Furniture("Wardrobe", 8, 2).AddComponent<Wardrobe>();
		wardrobe.jobId = "Wardrobe";
		wardrobe.blocker = bedroomBlocker;
		wardrobe.mesh1 = Mesh(wardrobe.gameObject, "WardrobeFull");
		wardrobe.mesh2 = Mesh(wardrobe.gameObject, "WardrobeEmpty");
		wardrobe.suggestionIcon = new Sprite { name = "TurnTheLightOn" };
		wardrobe.day = day;
		wardrobe.hint = hint;

		RoomDoor bedroomDoor = Furniture("BedroomDoor", 11, 1).AddComponent<RoomDoor>();
		bedroomDoor.player = playerObject;
		bedroomDoor.brain = brain;
		bedroomDoor.blocker = bedroomBlocker;
		bedroomDoor.reverseBlocked = true;
		bedroomDoor.pushLeft = true;
		bedroomDoor.suggestionIcon = new Sprite { name = "TurnTheLightOff" };
		bedroomDoor.day = day;

		Shower shower = Furniture("Shower", 15, 2).AddComponent<Shower>();
		shower.jobId = "Shower";
		shower.day = day;
		shower.hint = hint;

		MeshSwap picture = Furniture("Picture", 19, 2).AddComponent<MeshSwap>();
		picture.jobId = "Picture";
		picture.mesh1 = Mesh(picture.gameObject, "PictureCrooked");
		picture.mesh2 = Mesh(picture.gameObject, "PictureStraight");
		picture.day = day;
		picture.hint = hint;

		GameObject hallLight = Furniture("HallLight", 23, 2);
		// The hall light gets no day or hint; its ZoneLight and the Light it drives sit on the
		// same object as its box.
		hallLight.AddComponent<ZoneLight>().lamp = hallLight.AddComponent<Light>();

		MeshSwap dishes = Furniture("Dishes", 27, 2).AddComponent<MeshSwap>();
		dishes.jobId = "Dishes";
		dishes.mesh1 = Mesh(dishes.gameObject, "DishesDirty");
		dishes.mesh2 = Mesh(dishes.gameObject, "DishesClean");
		dishes.gameObject.AddComponent<AudioSource>();
		dishes.day = day;
		dishes.hint = hint;

		Vase vase = Furniture("Vase", 31, 2).AddComponent<Vase>();
		vase.jobId = "Vase";
		Mesh(vase.gameObject, "VaseMesh");
		vase.day = day;
		vase.hint = hint;

		// The lock is a mesh with no collider; the front door's LightSwitch below drives it
		// through litObject instead of a lamp.
		TwoTextureLighting frontDoorLock = Mesh(null, "FrontDoorLock").AddComponent<TwoTextureLighting>();
		frontDoorLock.materialOne = new Material { name = "Unlocked" };
		frontDoorLock.materialTwo = new Material { name = "Locked" };
		frontDoorLock.day = day;
		LightSwitch frontDoor = Furniture("FrontDoor", 35, 2).AddComponent<LightSwitch>();
		frontDoor.litObject = frontDoorLock.gameObject;
		frontDoor.jobIdOn = "LockDoor";
		frontDoor.jobIdOff = "";
		frontDoor.switchedOn = switchedOn;
		frontDoor.switchedOff = switchedOff;
		frontDoor.day = day;
		frontDoor.hint = hint;
	}
}
