using UnityEngine;

/// <summary>
/// A Continue button: its click hides the button and raises OnContinueEvent.
/// </summary>
public class ClickMenu : MonoBehaviour
{
	public event System.Action OnContinueEvent;

	public void OnClick()
	{
		gameObject.SetActive(false);
		if (OnContinueEvent != null)
			OnContinueEvent();
	}
}
