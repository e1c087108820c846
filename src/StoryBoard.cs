/*
 * Overlay that shows the story text for a day and waits for the continue button. ShowStory fills
 * the label, locks the mouse, shows the button and stores a callback. The button's ClickMenu event
 * runs OnClickContinue, which unlocks the mouse, hides the overlay and calls that callback. Update
 * applies the visible or transparent colours every frame according to isActive.
 */
using UnityEngine;
using UnityEngine.UI;

public class StoryBoard : MonoBehaviour
{
	public GameObject continueButton;
	private Image image;
	private Text label;
	private System.Action OnContinue;
	private bool isActive = false;

	/// <summary>
	/// Always 10, matching the days GetStory has text for.
	/// </summary>
	public int dayCount
	{
		get
		{
			return 10;
		}
	}

	/// <summary>
	/// This must run before any continue click, because it stores the callback that OnClickContinue
	/// invokes.
	/// </summary>
	public void ShowStory(int dayNumber, System.Action onContinue)
	{
		// The components are fetched again here so the call also works if it comes before this
		// object's Start.
		image = GetComponent<Image>();
		label = GetComponentInChildren<Text>();
		OnContinue = onContinue;
		label.text = GetStory(dayNumber);
		// The lock stops the player from walking on clicks while the story is shown.
		GameObject.Find("MouseSentinel").GetComponent<MouseSentinel>().LockMouse();
		isActive = true;
		continueButton.SetActive(true);
	}

	void Update()
	{
		if (isActive)
		{
			// Visible means a half-transparent white panel with opaque black text. When inactive,
			// both become fully transparent rather than being disabled.
			image.color = new Color(1, 1, 1, 0.5f);	
			label.color = new Color(0, 0, 0, 1);
		}
		else
		{
			image.color = new Color(0, 0, 0, 0);	
			label.color = new Color(0, 0, 0, 0);
		}
	}

	void OnClickContinue()
	{
		GameObject.Find("MouseSentinel").GetComponent<MouseSentinel>().UnlockMouse();
		isActive = false;
		// The mouse lock lifts on the second Update after UnlockMouse, not at once.
		OnContinue();
	}

	void Start()
	{
		image = GetComponent<Image>();
		label = GetComponentInChildren<Text>();
		// Subscribed once here. Because the button is hidden right after, ShowStory is the only
		// place that reveals it.
		continueButton.GetComponent<ClickMenu>().OnContinueEvent += OnClickContinue;
		continueButton.SetActive(false);
	}

	private string GetStory(int dayNumber)
	{
		// Days 1 to 10 each return fixed text. Any other number, including 0 or a negative, falls
		// through to the fallback line.
		switch (dayNumber)
		{
		case 1:
			return
				"It’s been 2 years since it happened and I’ve been alone.Unemployed until now, today, I start my new job." +
				"What if people don’t like me? What if no one ever likes me?" +
				"\n\nWhat if someone breaks into the house while I’m at work? I better make sure the door is locked when I leave.";

		case 2:
			return
				"I’m nervous about work, but it keeps me busy and distracted." +
				"\n\nWhat if someone breaks into the house while I’m at work? I better make sure the door is locked when I leave.";

		case 3:
			return
				"I had a shower, two actually. I still feel contaminated." +
				"\nI start with my hair, taking care to work from my scalp, the roots of my hair, right to the tips." +
				" My face, my shoulders, right down to between my toes. I have products for each part of my body, and they all have to be done correctly or else it doesn’t feel right." +
				"Otherwise I have to start again…”";

		case 4:
			return
				"I woke up today with my heart pounding like a stampede of horses." +
				"What if I don’t have enough knives and forks? What about spoons? I should buy some more… I should also get some more soap." +
				"I don’t think I’ve been using enough." +
				"\n\nTime to get ready for work again but it’s taking me longer and longer every day… I’m optimistic but it’s frightening.";

		case 5:
			return
				"I bought a new picture yesterday." +
				"It should lighten up the place a bit, if only it would sit straight." +
				"\n\nI haven’t felt right in my own body, in who I am." +
				"My own mind hasn’t felt like home. Maybe if I keep this up, something will change." +
				"Eventually.";

		case 6:
			return
				"Flowers should brighten up the place." +
				"Since they’re so fragile, I hope they stay alive." +
				"\n\nI remember my sister’s blue flowers before the fire." +
				" They turned black and charred." +
				"No amount of water could ever bring them back again. These ones will be different, they’ll survive this time.";

		case 7:
			return
				"I read on the news that people were suddenly getting sick." +
				"Something about stomachs and turning them ill, something about eating." +
				"I should probably make sure my plates are really clean." +
				"Maybe it’s the soap that’s making people sick, not the food." +
				"\n\nHm… I should rinse my dishes better.";

		case 8:
			return
				"I like dry, clean clothes." +
				"They make me feel more relieved, like an itch that has been scratched." +
				"I find relief in being able to order my clothes by colour. Red in one pile, blue in another, black to the side and white to the front." +
				"I find comfort in the order." +
				"\n\nI did notice some interesting lights in the sky through the window as I was folding the washing but I really wasn’t paying much attention." +
				" Perhaps a little unsettling but I have the laundry to distract me.";

		case 9:
			return
				"I’m scared." +
				"Something is definitely wrong. I’ll do anything keep these thoughts at bay." +
				" I.Have.To.Do.This." +
				"\n\nI’m terrified." +
				"\n\nI’m alone." +
				"\n\nI’m ashamed." +
				"\n\nNothing is right." +
				"\n\n…" +
				"\n\nI need help.Somebody help me please.";

		case 10:
			return
				"It has been some time and life feels good again." +
				"I can breathe." +
				" I still have moments where I feel compelled, like a ritual, but I can accept things now." +
				"\n\nI’m back at work again, and I’ve even made friends." +
				" We had cup of coffee, I borrowed a pen, it’s still hard sometimes but I can do those things now." +
				"I even hugged someone for the first time in… forever." +
				"\n\nThis life is starting to feel like my own again." +
				"Slowly but surely…";
		
		}
		return "THIS DAY DOES NOT EXIST!";
	}
}
