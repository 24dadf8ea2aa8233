/*
 * Each unpaused frame, moves the object left by the controller's scroll speed times its own
 * multiplier, and destroys it once x drops below -5.
 */
using UnityEngine;

public class BackgroundObject : MonoBehaviour {
	private GameController gameController;
	private float speed = 1;
	
	void Start ()
	{
		gameController =(GameController) FindObjectOfType(typeof(GameController));
	}
	public void SetSpeed(float s) {
		speed = s;
	}
	
	void Update () {
		if (gameController.paused)
			return;
		
		var pos =transform.position;
		// For example, scrollSpeed 2 and speed 0.5 move it one unit per second.
		pos.x -= gameController.scrollSpeed * speed * Time.deltaTime;
		transform.position = pos;
		
		if (pos.x < -5)
			Destroy(gameObject);
	
	}
}
