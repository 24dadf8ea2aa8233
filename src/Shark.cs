/*
 * Keeps the shark tracking the player's height and slides it along x between a resting and an
 * escaped position, driven by the escapePlayer flag that OnPlayerCaughtDolphin and
 * OnPlayerHitObstacle set. Update also swaps the open and closed mouth objects as the player
 * crosses 0.1 units of horizontal distance, starting or stopping a chomping coroutine. Eat plays a
 * timed chewing and belching sequence. Obstacles and coral touching the shark are destroyed and
 * reported to the GameController, which is cached in a static field shared by all sharks.
 */
using UnityEngine;
using System.Collections;

public class Shark : MonoBehaviour
{
	[SerializeField]
	private GameObject eat;
	[SerializeField]
	private GameObject openMouthObject;
	[SerializeField]
	private GameObject closeMouthObject;
	/// <summary>
	/// Starts at 1, above the 0.1 threshold, so the first close approach counts as a crossing and
	/// starts the chomping loop.
	/// </summary>
	private float prevDistance = 1;
	private Player player;
	private float lastPlayerHeight;
	private bool escapePlayer;
	/// <summary>
	/// Blend factor from 0 to 1 between defaultPosition.x and escapedX.
	/// </summary>
	private float t;
	private Vector3 defaultPosition = new Vector3(-0.3f, 0, 0);
	private float escapedX = -2;
	public bool paused = false;

	private static GameController gameController = null;
	private void Start ()
	{
		if (gameController == null) {
			gameController = (GameController)FindObjectOfType (typeof(GameController));
		}
		player = (Player)FindObjectOfType (typeof(Player));
		transform.position = defaultPosition;

		openMouthObject.SetActive (false);
		closeMouthObject.SetActive (true);
	}

	private void Update ()
	{
		if (gameController.paused || gameController.gameOver || paused) {
			return;
		}

		// 주인공 위치에 따라서 위치를 변경 해준다.
		float h = lastPlayerHeight;
		if (player != null) {
			h = player.transform.position.y;
			lastPlayerHeight = h;
		}

		Vector3 p = transform.position;
		// The vertical step is the square of the gap, with its direction kept by the branch: a gap
		// of 0.5 moves 0.25 this frame, a gap of 0.1 only 0.01, so the shark eases in near the
		// player's height.
		float diff = h - p.y;

		if (diff >= 0) {
			p.y += Mathf.Pow (diff, 2);
		} else {
			p.y -= Mathf.Pow (diff, 2);
		}

		// t rises or falls by frame time and is clamped to 0..1, so sliding fully out to x -2 or
		// back to -0.3 takes one second.
		if (escapePlayer) {
			p.x = Mathf.Lerp (defaultPosition.x, escapedX, t);
			t += Time.deltaTime;
			if (t > 1) {
				t = 1;
			}
		} else {
			p.x = Mathf.Lerp (defaultPosition.x, escapedX, t);
			t -= Time.deltaTime;
			if (t < 0) {
				t = 0;
			}
		}

		transform.position = p;
	
		// 상어 입모양과 다이버의 거리에 따라서 입모양을 변경한다. 
		if (player != null) {
			// Mouth changes happen only when distance crosses 0.1 relative to prevDistance, so the
			// coroutine starts once per approach rather than every frame.
			float distance = p.x - player.transform.position.x;
			if (distance < 0.1f) {
				if (prevDistance >= 0.1f) {
					CloseMouth ();					

					// 애니메이션 시작..
					StartCoroutine ("_MouthAnimation");
				}

			}
			if (distance > 0.1f) {
				// Stopping all coroutines here also cuts short an _Eat sequence in progress.
				if (prevDistance < 0.1f) {
					OpenMouth ();

					// 애니메이션 중지
					StopAllCoroutines ();
				}
			}
			prevDistance = distance;
		}
	}

	/// <summary>
	/// Runs until stopped: after each 2 second wait come two chomps of 0.25 seconds each, with
	/// every wait frozen while the game is paused.
	/// </summary>
	private IEnumerator _MouthAnimation ()
	{
		while (true) {
			yield return StartCoroutine (Utility.WaitForSecondsWithPause (2f));
			OpenMouth ();
			yield return StartCoroutine (Utility.WaitForSecondsWithPause (0.25f));
			CloseMouth ();
			yield return StartCoroutine (Utility.WaitForSecondsWithPause (0.25f));
			OpenMouth ();
			yield return StartCoroutine (Utility.WaitForSecondsWithPause (0.25f));
			CloseMouth ();
			yield return StartCoroutine (Utility.WaitForSecondsWithPause (0.25f));
		}
	}

	public void OpenMouth ()
	{
		openMouthObject.SetActive (true);
		closeMouthObject.SetActive (false);
	}

	public void CloseMouth ()
	{
		openMouthObject.SetActive (false);
		closeMouthObject.SetActive (true);
	}

	private void OnTriggerEnter (Collider collider)
	{
		// 오브젝트 충돌 !! 
		if (collider.gameObject.tag == "Obstacle" || collider.gameObject.tag == "Coral") {
			// Destroy takes effect at the end of the frame, so the collider is still usable inside
			// SharkOnHit.
			Destroy (collider.gameObject);
			gameController.SharkOnHit (collider);
		}
	}

	// 상어가 먹이를 먹는 함수 0.5초 대기 후 큰덩어리를 출력 
	public void Eat ()
	{
		// Ending the chomping loop first keeps it from toggling the mouth objects during the
		// eating sequence.
		StopAllCoroutines ();
		StartCoroutine (_Eat ());
	}

	private IEnumerator _Eat ()
	{
		// 입이 벌어진 상태에서 큰덩어리를 출력하자.. 
		
		yield return StartCoroutine (Utility.WaitForSecondsWithPause (0.5f));
		// After 0.5 seconds the mouth alternates every 0.25 seconds and ends open before the eat
		// object appears.
		CloseMouth ();
		yield return StartCoroutine (Utility.WaitForSecondsWithPause (0.25f));
		OpenMouth ();
		yield return StartCoroutine (Utility.WaitForSecondsWithPause (0.25f));
		CloseMouth ();
		yield return StartCoroutine (Utility.WaitForSecondsWithPause (0.25f));
		OpenMouth ();
		yield return StartCoroutine (Utility.WaitForSecondsWithPause (0.25f));	
		CloseMouth ();
		yield return StartCoroutine (Utility.WaitForSecondsWithPause (0.25f));	
		OpenMouth ();
		yield return StartCoroutine (Utility.WaitForSecondsWithPause (0.25f));	
		CloseMouth ();
		yield return StartCoroutine (Utility.WaitForSecondsWithPause (0.25f));	
		OpenMouth ();

		// 먹이 출력
		float t = 0;
		App.Sound.PlaySE ("Belch");
		eat.SetActive (true);
		Vector3 basePosition = eat.transform.position;
		Vector3 targetPosition = new Vector3 (-0.4f, basePosition.y, basePosition.z);


		while (t < 1) {
			if (!gameController.paused) {
				// This local t is separate from the field t; it advances at twice frame time and
				// holds while paused, so the eat object reaches x -0.4 in half a second of
				// unpaused play.
				t += Time.deltaTime * 2f;
			}
			eat.transform.position = Vector3.Lerp (basePosition, targetPosition, t);

			yield return null;
		}

		eat.SetActive (false);
		// Restoring the start position lets the next Eat slide from the same place.
		eat.transform.position = basePosition;
		yield return StartCoroutine (Utility.WaitForSecondsWithPause (0.75f));

		// 입을 닫자.
		CloseMouth ();
	}

	public void OnPlayerCaughtDolphin ()
	{
		escapePlayer = true;
	}

	public void OnPlayerHitObstacle ()
	{
		escapePlayer = false;
	}

	public Vector3 GetDefaultPosition ()
	{
		return defaultPosition;
	}
}
