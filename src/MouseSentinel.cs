/*
 * Shared cursor lock that PlayerScript checks so it can ignore movement clicks. Locking takes
 * effect at once but unlocking is delayed. It also maps screen points to world points.
 */
using UnityEngine;

public class MouseSentinel : MonoBehaviour
{
	public bool isLocked;
	public bool isPerspectiveCamera = true;
	public int unlockIn = -1;

	public Vector3 GetWorldPositionOnPlane(Vector3 screenPosition, float z)
	{
		if(isPerspectiveCamera)
		{
			Ray ray = Camera.main.ScreenPointToRay(screenPosition);
			Plane plane = new Plane(Vector3.forward, new Vector3(0f, 0f, z));
			float distance;
			plane.Raycast(ray, out distance);
			
			return ray.GetPoint(distance);
		}
		else
		{
			return Camera.main.ScreenToWorldPoint(screenPosition);
		}
	}

	public void LockMouse()
	{
		unlockIn = -1;
		isLocked = true;
	}

	public void UnlockMouse()
	{
		// isLocked clears on the second Update after this call, and a LockMouse before then
		// cancels the unlock.
		unlockIn = 2;
	}

	void Start()
	{
	
	}
	
	void Update()
	{
		if (unlockIn > 0)
		{
			unlockIn--;
			if (unlockIn == 0)
				isLocked = false;
		}
	}

}
