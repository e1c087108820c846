using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Blocked while any object holds it blocked, such as a light switch that leaves its room dark.
/// </summary>
public class Blocker : MonoBehaviour
{
	private List<GameObject> blockedBy = new List<GameObject>();

	public bool IsBlocked
	{
		get
		{
			return blockedBy.Count > 0;
		}
	}

	public void SetBlocked(bool blocked, GameObject by)
	{
		blockedBy.Remove(by);
		if (blocked)
			blockedBy.Add(by);
	}
}
