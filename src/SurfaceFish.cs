/*
 * Fish placed at the surface, y 0.9, that drifts left at a random speed between 0.2 and 0.6 units
 * per second and stops while paused.
 */
using UnityEngine;

public class SurfaceFish : SeaObjectBase
{
	private float speed = 0.4f;
	private GameController gameController;


	public override void Init (float distanceDiff)
	{
		transform.position = new Vector3 (5.0f - distanceDiff, 0.9f, 0); 
		speed = Random.Range (0.2f, 0.6f);
		gameController = (GameController)FindObjectOfType (typeof(GameController));
	}
	// Update is called once per frame
	void Update ()
	{
		if (gameController.paused) {
			return;
		}
		Vector3 pos = transform.position;
		pos.x -= speed * Time.deltaTime;
		transform.position = pos;
	}
}
