using UnityEngine;

/// <summary>
/// Base of the UI panels: opening, closing and a lock against repeated button pushes.
/// </summary>
public class UIController : MonoBehaviour
{
	/// <summary>While set, button pushes are ignored.</summary>
	protected bool ButtonLock { get; set; }

	/// <summary>Shows the panel.</summary>
	public virtual void Open()
	{
		gameObject.SetActive(true);
		OnEnter();
	}

	/// <summary>Hides the panel.</summary>
	public virtual void Close()
	{
		OnExit();
		gameObject.SetActive(false);
	}

	protected virtual void OnEnter() {}

	protected virtual void OnExit() {}

	/// <summary>
	/// Runs the action unless locked; the lock stays on until the panel releases it.
	/// </summary>
	protected void OnButtonPush(System.Action action)
	{
		if (ButtonLock) return;
		ButtonLock = true;
		action();
	}
}
