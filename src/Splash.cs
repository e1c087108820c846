/*
 * Splash screen that counts fixed steps and loads scene 1 once the count passes 240. A click sets
 * the counter to 240, so the next fixed step loads the scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Splash : MonoBehaviour
{
	public Image currentSprite;
	public Sprite teamSprite;
	public int wait;
	public int counter;
	public bool global;
	public const int maxCount = 240;

	void Start()
	{
		counter = 0;
		global = true;
	}
	
	void Update()
	{
		if (Input.GetMouseButtonUp(0))
			counter = maxCount;
	}

	void FixedUpdate()
	{
		counter++;
		if (counter > maxCount)
			SceneManager.LoadScene(1);
	}
}
