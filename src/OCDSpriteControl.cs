/*
 * Shows a count as one of eight sprites on a UI image. The image stays hidden until Set is called
 * and is hidden again by Reset.
 */
using UnityEngine;
using UnityEngine.UI;

public class OCDSpriteControl : MonoBehaviour
{
	public Image currentSprite;
	public Sprite sprite0;
	public Sprite sprite1;
	public Sprite sprite2;
	public Sprite sprite3;
	public Sprite sprite4;
	public Sprite sprite5;
	public Sprite sprite6;
	public Sprite sprite7;

	void Start()
	{
		currentSprite.enabled = false;
	}

	void Update()
	{

	}

	public void Set(int amount)
	{
		// Only 0 to 7 change the sprite. Any other amount keeps the previous sprite but still
		// shows the image.
		switch (amount)
		{
			case 0:
				currentSprite.sprite = sprite0;
				break;
			case 1:
				currentSprite.sprite = sprite1;
				break;
			case 2:
				currentSprite.sprite = sprite2;
				break;
			case 3:
				currentSprite.sprite = sprite3;
				break;
			case 4:
				currentSprite.sprite = sprite4;
				break;
			case 5:
				currentSprite.sprite = sprite5;
				break;
			case 6:
				currentSprite.sprite = sprite6;
				break;
			case 7:
				currentSprite.sprite = sprite7;
				break;
		}
		currentSprite.enabled = true;
	}

	public void Reset()
	{
		currentSprite.enabled = false;
	}
}
