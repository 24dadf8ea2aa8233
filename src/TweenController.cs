/*
 * Disables the NGUI tween while the GameController is paused and re-enables it on resume.
 */
using UnityEngine;
using System;

public class TweenController : MonoBehaviour
{
	[SerializeField]
	private UITweener tween;
	private GameController gameController;

	private void Start ()
	{
		gameController = (GameController)FindObjectOfType (typeof(GameController));
		gameController.OnPause += OnPause;
		gameController.OnResume += OnResume;
	}

	/// <summary>
	/// Unsubscribing keeps the controller from calling handlers on a destroyed object.
	/// </summary>
	private void OnDestroy ()
	{
		gameController.OnPause -= OnPause;
		gameController.OnResume -= OnResume;
	}

	private void OnPause (object sender, EventArgs e)
	{
		tween.enabled = false;
	}

	private void OnResume (object sender, EventArgs e)
	{
		tween.enabled = true;		
	}
}
