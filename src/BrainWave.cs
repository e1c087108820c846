using UnityEngine;

/// <summary>
/// The player's thought bubble: shows a sprite at a scale for a number of fixed steps, then hides it.
/// </summary>
public class BrainWave : MonoBehaviour
{
	private int stepsLeft;

	public void SetSprite(Sprite sprite, int scale, int steps)
	{
		SpriteRenderer bubble = GetComponent<SpriteRenderer>();
		bubble.sprite = sprite;
		bubble.enabled = true;
		transform.localScale = new Vector3(scale, scale, scale);
		stepsLeft = steps;
	}

	void Start()
	{
		GetComponent<SpriteRenderer>().enabled = false;
	}

	void FixedUpdate()
	{
		if (stepsLeft > 0)
		{
			stepsLeft--;
			if (stepsLeft == 0)
				GetComponent<SpriteRenderer>().enabled = false;
		}
	}
}
