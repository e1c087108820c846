using UnityEngine;

/// <summary>
/// Pushes the player back while its blocker is in the state that forbids passage.
/// </summary>
public class RoomDoor : MonoBehaviour
{
	public Day day;
	public GameObject player;
	public bool reverseBlocked = true;
	public bool pushLeft = true;
	public BrainWave brain;
	public Sprite suggestionIcon;
	public Blocker blocker;         // there is some blocker (e.g. light switch) that needs to be reset. This door just sits in the way.
	private bool pushing;
	private PlayerScript playerScript;
	
	// try to prevent the player from travelling in a certain direction
	
	void OnTriggerStay(Collider other)
	{
		if (other.tag == "Player")
		{
			// reverseBlocked picks which blocker state stops the player: true blocks while
			// unblocked.
			if (blocker != null && blocker.IsBlocked != reverseBlocked)
			{
				// Stress rises by 2 once per push, not every physics step inside the trigger.
				if (!pushing)
				{
					playerScript.ModifyStress(2f);
				}
				pushing = true;
				brain.SetSprite(suggestionIcon, 1, 120);

				BoxCollider bc = this.GetComponent<BoxCollider>();
				// The target is set a full collider width beyond the near edge so the player
				// leaves the trigger.
				if (pushLeft)
					playerScript.targetPosition = new Vector3(bc.bounds.min.x - bc.size.x, player.transform.position.y, player.transform.position.z);
				else
					playerScript.targetPosition = new Vector3(bc.bounds.max.x + bc.size.x, player.transform.position.y, player.transform.position.z);

				if (playerScript.Running)
					playerScript.Running = false;
			}
		}
	}

	void OnTriggerExit(Collider other)
	{
		if (other.tag == "Player")
		{
			pushing = false;
		}
	}

	void OnReset(int dayNumber)
	{
		pushing = false;
	}

	void Start()
	{
		playerScript = player.GetComponent<PlayerScript>();
		day.OnReset += OnReset;
	}
}
