/*
 * Stops the serialized Animation when the GameController raises OnPause and plays it again on
 * OnResume, subscribing in Start and unsubscribing in OnDestroy.
 */
using UnityEngine;

public class AnimationController : MonoBehaviour
{
	[SerializeField] private new Animation animation;
	
	private GameController gameController;
	
	private void Start()
	{
		gameController = (GameController)FindObjectOfType(typeof(GameController));
		gameController.OnPause += OnPause;
		gameController.OnResume += OnResume;
	}
	
	private void OnDestroy()
	{
		// Removing the handlers keeps later pause events from reaching this destroyed component.
		gameController.OnPause -= OnPause;
		gameController.OnResume -= OnResume;
	}
	
	private void OnPause(object sender, System.EventArgs e)
	{
		animation.Stop();
	}
	
	private void OnResume(object sender, System.EventArgs e)
	{
		animation.Play();
	}
}
