/*
 * Squid placed ahead of the view that rises in repeated pulses, squashing as each pulse slows, and
 * freezes while the game is paused.
 */
using UnityEngine;

public class Squid : SeaObjectBase
{
	private float force;
	private Vector3 pos = Vector3.zero;
	private Vector3 scale = Vector3.zero;
	private Vector3 originalScale;

	private static GameController gameController = null;

	public override void Init (float distanceDiff)
	{
		transform.position = new Vector3 (2.5f - distanceDiff, Random.Range (-0.7f, 0.3f), 0);
		originalScale = transform.localScale;

		if (gameController == null) {
			gameController = (GameController)FindObjectOfType (typeof(GameController));
		}
	}
	// Update is called once per frame
	void Update ()
	{
		if (gameController.paused) {
			return;
		}
		pos = transform.position;

		// Force is positive at every position update after the first frame, so y only rises,
		// capped at 0.95.
		pos.y += force * Time.deltaTime;
		if (pos.y > 0.95f) {
			pos.y = 0.95f;
		}
		transform.position = pos;
		force -= 0.5f * Time.deltaTime;

		scale = originalScale;
		// Force 0.75 gives full height (0.375 + 0.625 = 1), while force near 0 gives 0.625 of it.
		scale.y = originalScale.y * (force * 0.5f + 0.625f);
		transform.localScale = scale;

		// Each pulse lasts 1.5 seconds as force drops 0.5 per second from 0.75.
		if (force <= 0) {
			force = 0.75f;
		}
	}
}
