/*
 * Spawns at x = 4 with a random height, swims left at 1.25 or right at 2 units per second, and is
 * destroyed beyond x = ±4. Its animation stops and restarts on the game's pause changes, and any
 * Obstacle- or Coral-tagged object it touches is destroyed and reported through SharkOnHit.
 */
using UnityEngine;

public class Dolphin : MonoBehaviour
{
	/// <summary>
	/// Static, so the GameController is looked up once by the first dolphin and shared by every
	/// later one.
	/// </summary>
	private static GameController gameController = null;
	[SerializeField] private Collider[] colliders;

	private bool _paused;
	/// <summary>
	/// Besides halting movement in Update, setting this changes every animation state's speed: 4
	/// when set, 0.5 when cleared.
	/// </summary>
	[HideInInspector] public bool paused {
		get {
			return _paused;
		}
		set {
			_paused = value;
			if (_paused) {
				foreach (AnimationState state in animation) {
					state.speed = 4;
				}
			} else {
				foreach (AnimationState state in animation) {
					state.speed = 0.5f;
				}
			}
		}
	}

	private bool prevPaused;

	[HideInInspector] public bool toRight = false;

	private Vector3 pos = Vector3.zero;
	void Start() {
		if (gameController == null) {
			gameController = (GameController)FindObjectOfType(typeof(GameController));
		}
		float y = Random.Range (-0.2f, 0.75f);
		transform.position = new Vector3(4, y, 0);
	}
	void Update() {
		// Stop or Play runs only on the frame the game's pause flag changes, detected by comparing
		// with prevPaused.
		if (!prevPaused && gameController.paused) {
			animation.Stop();
		} else if (prevPaused && !gameController.paused) {
			animation.Play();
		}
		prevPaused = gameController.paused;

		if (gameController.paused || paused) return;

		pos = transform.position;
		if (toRight) {
			pos.x += Time.deltaTime * 2;
		} else {
			pos.x -= Time.deltaTime * 1.25f;
		}
		transform.position = pos;

		if (transform.position.x > 4 || transform.position.x < -4) {
			Destroy(gameObject);
		}
	}
	public void SetColliders(bool enabled) {
		foreach (Collider collider in colliders) {
			collider.enabled = enabled;
		}
	}
	void OnTriggerEnter(Collider collider) {
		if (collider.gameObject.tag == "Obstacle" || collider.gameObject.tag == "Coral") {
			Destroy(collider.gameObject);
			gameController.SharkOnHit(collider);
		}
	}
}
