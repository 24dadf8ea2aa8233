using UnityEngine;

/// <summary>
/// The second shark: crosses the screen leftwards at a given height, then removes itself.
/// </summary>
public class SharkFriend : MonoBehaviour
{
	private const float speed = 2.5f;	// units per second
	private GameController gameController;

	/// <summary>Starts off the right edge at the given height.</summary>
	public void Init(float height)
	{
		transform.position = new Vector3(3f, height, 0);
		gameController = (GameController)FindObjectOfType(typeof(GameController));
	}

	void Update()
	{
		if (gameController.paused) return;

		Vector3 pos = transform.position;
		pos.x -= speed * Time.deltaTime;
		transform.position = pos;

		// Gone once past the left edge
		if (pos.x < -3f) Destroy(gameObject);
	}
}
