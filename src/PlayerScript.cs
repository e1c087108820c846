/*
 * Moves the player character sideways toward clicked points and tracks stress, which changes
 * status, speed and music. Update turns clicks into a target x and a running flag. FixedUpdate
 * steps the player and camera toward their targets through LerpTowards, and applies the player's
 * step only when UpdateAnimation allows it. Interactable objects change status through
 * BeginInteracting and FinishInteracting, and ModifyStress moves it into Skulking or Collapsing.
 * Click handling stops while MouseSentinel is locked or the status is Interacting.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerScript : MonoBehaviour {
	public enum Status { Idling, Walking, Running, Skulking, Collapsing, Interacting };
	public enum Direction { Left, Right };
	
	public AudioSource soundTrack;
	public AudioSource soundTrackIntense;
	public Text stressLabel;

    public float playerSpeed = 0.1f;
    public float playerRunningSpeed = 0.2f;
    public float cameraSpeed = 0.1f;
    public float cameraRunningSpeed = 0.15f;
    public float xMin = -5;
    public float xMax = 5;
    public float zCameraOffset = 10f;
	public Vector3 targetPosition;
	public float zBackground;
	private float idleToWalkDelay = -1;
	public Material clothes0;
	public Material clothes1;
	private int clothesWorn = 0;
	private float timerForDoubleClick = 0;
    private Direction directionPrivate = Direction.Right;
	private bool running;
	private float stressLevel = 0;

	public bool Running
	{ get
		{
			return running;
		}
		set
		{
			running = value;
		}
	}

	public Direction direction
	{
		get
		{
			return directionPrivate;
		}
		
		private set
		{
			directionPrivate = value;
		}
	}

	private Status currentStatus = Status.Idling;
	public Status CurrentStatus {
		get {
			return currentStatus;
		}
	}

	public void ChangeClothes()
	{
		// Alternates outfits: the first call hides renderers tagged Player and gives the others
		// clothes1, and the next call reverses this using clothes0.
		SkinnedMeshRenderer[] renderers = this.GetComponentsInChildren<SkinnedMeshRenderer>();
		if (clothesWorn == 0)
		{
			clothesWorn = 1;
			foreach (SkinnedMeshRenderer renderer in renderers)
			{
				if (renderer.tag == "Player")
					renderer.enabled = false;
				else
					renderer.material = clothes1;
			}
		}
		else
		{
			clothesWorn = 0;
			foreach (SkinnedMeshRenderer renderer in renderers)
			{
				if (renderer.tag == "Player")
					renderer.enabled = true;
				else
					renderer.material = clothes0;
			}
		}
	}

	public void Teleport(Vector3 newPosition)
	{
		transform.position = newPosition;
		targetPosition = newPosition;
		// Like Start, this keeps the camera's height and places it zCameraOffset behind the
		// player, so the camera jumps with the player.
		Camera.main.transform.position = new Vector3(transform.position.x, Camera.main.transform.position.y, transform.position.z - zCameraOffset);
	}

	public bool BeginInteracting()
	{
		if (currentStatus != Status.Collapsing)
		{
			currentStatus = Status.Interacting;
			return true;
		}
		return false;
	}

	public void FinishInteracting()
	{
		GameObject spriteObject = GameObject.Find("Player/all_anims");
		Animator anim = spriteObject.GetComponent<Animator>();
		anim.Play("Idle");
		currentStatus = Status.Idling;

		// Status was just set to Idling, so a zero change re-applies the stress rules and puts the
		// player back into Skulking or Collapsing.
		if (stressLevel > 20)
			ModifyStress(0);
	}

	public void ModifyStress(float amount)
	{
		// Stress is clamped to 0..100 and the thresholds are checked in order. At 100 the player
		// collapses, at 50 skulks and stops running, and at 15 a skulking player returns to idle.
		// An Interacting status is never overwritten here.
		stressLevel = Mathf.Clamp(stressLevel + amount, 0, 100);
		stressLabel.text = "Stress: " + stressLevel.ToString("F1");

		if (stressLevel >= 99.9f)
		{
			soundTrackIntense.enabled = true;
			if (currentStatus != Status.Interacting)
				currentStatus = Status.Collapsing;
		}
		else if (stressLevel > 20)
		{
			soundTrackIntense.enabled = true;
			if (currentStatus != Status.Interacting)
				currentStatus = Status.Skulking;
			running = false;
		}
		else
		{
			soundTrackIntense.enabled = false;
			if (currentStatus == Status.Skulking)
				currentStatus = Status.Idling;
		}
	}

	public void ResetStress()
	{
		currentStatus = Status.Idling;
		stressLevel = 0;
		stressLabel.text = "Stress: " + stressLevel.ToString("F1");
		soundTrackIntense.enabled = false;
	}

	void Start()
	{
        targetPosition = transform.position;
		Camera.main.transform.position = new Vector3(transform.position.x, Camera.main.transform.position.y, transform.position.z - zCameraOffset);
		this.GetComponentInChildren<SkinnedMeshRenderer>().material = clothes0;
	}
	
	void Update()
	{
		if (GameObject.Find("MouseSentinel").GetComponent<MouseSentinel>().isLocked ||
			currentStatus == Status.Interacting)
        {
			// don't control character or camera
        }
        else
        {
			bool moving = false;

			// Holding the button while running keeps retargeting. A press within 0.2 seconds of
			// the last release starts running unless the player is skulking. A plain release moves
			// to the click and opens the 0.2-second double-click window, which FixedUpdate counts
			// down.
			if (running && Input.GetMouseButton(0))
			{
				moving = true;
			}
			else if (currentStatus != Status.Skulking && timerForDoubleClick > 0 && Input.GetMouseButtonDown(0))
			{
				moving = true;

				running = true;
			}
			else if (Input.GetMouseButtonUp(0))
			{
				if (currentStatus != Status.Skulking && timerForDoubleClick > 0)
				{
					running = true;
				} 
				moving = true;
				timerForDoubleClick = 0.2f;				
			}

			if (moving)
			{
				Vector3 mousePosition = GameObject.Find("MouseSentinel").GetComponent<MouseSentinel>().GetWorldPositionOnPlane(Input.mousePosition, zBackground);

				// Only x follows the cursor, clamped to xMin..xMax, while y and z stay where the
				// player is.
				float newX = Mathf.Clamp(mousePosition.x, xMin, xMax);
				this.targetPosition = new Vector3(newX, transform.position.y, transform.position.z);
			}
        }
    }
	
	/// <summary>
	/// Flips the sprite to face the step and plays the animation for the current status. It returns
	/// whether FixedUpdate may apply the step: never while collapsing or interacting, always while
	/// skulking, and otherwise only once idleToWalkDelay is 0.
	/// </summary>
	private bool UpdateAnimation(Vector3 newPosition, Vector3 oldPosition)
	{
		GameObject spriteObject = GameObject.Find("Player/all_anims");
		Animator anim = spriteObject.GetComponent<Animator>();

		// update the animation
		if (newPosition.x == oldPosition.x)
		{
			// use same orientation as before
			if (direction == Direction.Left)
				spriteObject.transform.localScale = new Vector3(-1, 1, 1);
			else
				spriteObject.transform.localScale = new Vector3(1, 1, 1);
		}
		else if (newPosition.x < oldPosition.x)
		{
			// flip left
			direction = Direction.Left;
			spriteObject.transform.localScale = new Vector3(-1, 1, 1);
		}
		else
		{
			// flip right
			direction = Direction.Right;
			spriteObject.transform.localScale = new Vector3(1, 1, 1);
		}

		bool moving = (newPosition != oldPosition);
        
		if (currentStatus == Status.Collapsing)
		{
			anim.Play("Collapse");
			return false;
		}
		else if (currentStatus == Status.Interacting)
		{
			anim.Play("Interact");
			return false;
		}
		else if (currentStatus == Status.Skulking)
		{
			// sneak mode
			if (moving)
				anim.Play("Skulking");
			else
				anim.Play("Idle");
			return true;
		}
		else
		{
			// standard move
			
			// check for start moving
			if (currentStatus == Status.Idling)
			{
				if (transform.position != targetPosition)
				{
					// need to make sure we've stopped moving for a while (as well as being idle for a little while)
					if (idleToWalkDelay < 0f)
					{
						anim.Play("IdleToWalk");
						idleToWalkDelay = 0.25f;
					}
					idleToWalkDelay -= Time.fixedDeltaTime;
					if (idleToWalkDelay < 0f)
					{
						idleToWalkDelay = 0f;
						currentStatus = Status.Walking;
					}
				}
				else
				{
					// no need to wait
					idleToWalkDelay = -1;
				}
			}
			
			// check for status change
			if (idleToWalkDelay == 0.0f)
			{
				switch (currentStatus)
				{
				case Status.Idling:
					if (moving && running)
					{
						anim.Play("IdleToRun");
						currentStatus = Status.Running;
					}
					break;			
				case Status.Walking:
					if (!moving)
					{
						anim.Play("WalkToIdle");
						currentStatus = Status.Idling;
					}
					else if(running)
					{
						anim.Play("WalkToRun");
						currentStatus = Status.Running;
					}
					break;		
				case Status.Running:
					if (!moving)
					{
						anim.Play("RunToIdle");
						currentStatus = Status.Idling;
					}
					else if (!running)
					{
						anim.Play("RunToWalk");
						currentStatus = Status.Walking;
					}
					break;
				}
			}
			
			// only allow the movement if our movement/animation normalised
			return idleToWalkDelay == 0.0f;
		}
	}

    void FixedUpdate()
    {
		// update interval timer
		if (timerForDoubleClick > 0)
			timerForDoubleClick -= Time.fixedDeltaTime;

		// stress slows us down
		float speed = (running ? playerRunningSpeed : playerSpeed);
		// Above stress 10, speed is scaled by (100 - stress) / 90 with a floor of 0.1. For
		// example, stress 55 halves a walking speed of 0.1 to 0.05.
		if (stressLevel > 10)
			speed *= Mathf.Clamp((100-stressLevel)/90f, 0.1f, 1f);

        // lerp position
		Vector3 newPosition = LerpTowards(transform.position, this.targetPosition, speed, true);
		if (UpdateAnimation(newPosition, transform.position))
			transform.position = newPosition;

        // lerp camera
		Vector3 cameraPos = Camera.main.transform.position;
		Vector3 targetCameraPos = new Vector3(transform.position.x, cameraPos.y, cameraPos.z);
		// The camera follows only the player's x, and passing false here means it never clears
		// running.
		Camera.main.transform.position = LerpTowards(cameraPos, targetCameraPos, (running ? cameraRunningSpeed : cameraSpeed), false);
	}

	/// <summary>
	/// Moves current at most speed units toward target, and snaps onto the target when closer than
	/// that. For example, 0.15 away at speed 0.1 steps 0.1 and then snaps. For the player, already
	/// being at the target also ends running.
	/// </summary>
	Vector3 LerpTowards(Vector3 current, Vector3 target, float speed, bool playerPos)
	{
		if (target != current)
		{
			Vector3 move = target - current;
			if (move.magnitude < speed)
			{
				// we have arrived
				return target;
			}
			else
			{
				move.Normalize();
				return current + (move * speed);
			}
		}
		else
		{
			//we have arrived
			if (playerPos)
				running = false;
		}
		return current;
	}
}
