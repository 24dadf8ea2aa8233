/*
 * Moves the swimmer each frame. A tap adds an upward impulse and gravity pulls it down. A forward
 * force is pushed back by hits and lifted while in sea currents. The distance travelled is
 * reported to the UI and the controller. Catching a dolphin replaces the controls with a
 * two-second scripted ride, which eases distance forward and ramps the scroll speed up and back.
 * Closeness to the shark drives leg animation speed, music pitch and a sweat animation. Trigger
 * tags decide knockback, game over, dolphin capture and clamping against walls and ground.
 */
using UnityEngine;
using System.Collections;

public class Player : MonoBehaviour
{
	[SerializeField]
	Animation armAnimation;

	[SerializeField]
	GameObject bubblePrefab;

	[SerializeField]
	Vector3 defaultBubblePosition;

	[SerializeField]
	Animation legAnimation;

	[SerializeField]
	Animation sweatAnimation;

	[SerializeField]
	Animation rollAnimation;

	[SerializeField]
	MeshRenderer[] renderers;

	/// <summary>
	/// upForce is clamped between gravity (-2) and maxForce (2). buoyancy, added per tap, also
	/// offsets the shark gap below.
	/// </summary>
	const float gravity = -2f;
	const float buoyancy = 0.75f;
	const float maxForce = 2f;
	float upForce = 0;
	float frontForce = 0;
	bool inSeaCurrent = false;
	bool gameOver = false;
	float dolphinTimer = 0f;
	float dolphinBaseDistance = 0f;

	GameController gameController;
	UIGame uiGame;
	Shark shark;
	Dolphin dolphin;
	bool prevPaused;
	bool sweatBackup;
	bool prevButton;

	public float speed { get; private set; }
	public float distance { get; private set; }
	public bool dolphinCaught { get; private set; }
	public float originalScrollSpeed { get; private set; }

	void Start()
	{
		gameController = (GameController)FindObjectOfType(typeof(GameController));
		uiGame = (UIGame)FindObjectOfType(typeof(UIGame));
		shark = (Shark)FindObjectOfType(typeof(Shark));
		speed = 1f;
		// Started by name so the string-based StopCoroutine in Update can halt it.
		StartCoroutine("BubbleGenerator");
	}

	IEnumerator BubbleGenerator()
	{
		while (true)
		{
			GameObject bubble = (GameObject)Instantiate(bubblePrefab);
			bubble.transform.position = defaultBubblePosition + transform.position;
			yield return new WaitForSeconds(1f);
		}
	}

	void Update()
	{
		// Detects pause edges. On pausing, sweat playback is remembered and stopped. On resuming,
		// sweat is restored and bubbles restart.
		if (!prevPaused && gameController.paused)
		{
			sweatBackup = sweatAnimation.isPlaying;
			sweatAnimation.Stop();
		}
		else if (prevPaused && !gameController.paused)
		{
			if (sweatBackup)
			{
				sweatAnimation.Play();
			}
			StartCoroutine("BubbleGenerator");
		}

		prevPaused = gameController.paused;

		// Bubble generation stops on pause or game over; resume starts it again.
		if (gameOver || gameController.paused)
		{
			StopCoroutine("BubbleGenerator");
			return;
		}

		if (dolphinCaught)
		{
			//イルカキャッチ中
			float finalDistance = dolphinBaseDistance + 25.5f;

			// Clamping the timer to 1 makes this final frame land exactly on finalDistance. The
			// dolphin is then released heading right.
			if (dolphinTimer >= 1f)
			{
				dolphinCaught = false;
				dolphinTimer = 1f;
				upForce = 0;
				frontForce = 0;
				dolphin.paused = false;
				dolphin.toRight = true;
			}

			float oldDistance = distance;

			float fValue = (-Mathf.Cos(dolphinTimer * Mathf.PI) + 1f) / 2f;
			distance = Mathf.Lerp(dolphinBaseDistance, finalDistance, fValue);

			uiGame.SetDistance(distance);
			gameController.SetDistance(distance);

			if (dolphinCaught)
			{
				//猛スピードしてるよ！
				float centerSpeed = 22.5f;

				// Ramp: timer 0–0.4 speeds up (×2.5 maps it to 0–1), 0.4–0.6 holds 22.5, and 0.6–1
				// slows down. A timer of 0.2 gives the midpoint between the original speed and
				// 22.5.
				if (dolphinTimer < 0.4f)
				{
					//加速中
					gameController.SetScrollSpeed(Mathf.Lerp(originalScrollSpeed, centerSpeed, dolphinTimer * 2.5f));
				}
				else if (dolphinTimer > 0.6f)
				{
					//減速中
					gameController.SetScrollSpeed(Mathf.Lerp(centerSpeed, originalScrollSpeed, (dolphinTimer - 0.6f) * 2.5f));
				}
				else
				{
					gameController.SetScrollSpeed(centerSpeed);
				}
			}
			else
			{
				// Restores the saved speed, which sea currents touched during the ride may have
				// raised.
				gameController.SetScrollSpeed(originalScrollSpeed);
			}

			Vector3 finalPos = transform.position;
			finalPos.x += Time.deltaTime;

			if (finalPos.x > 0)
			{
				finalPos.x = 0;
			}

			Vector3 diff = finalPos - transform.position;

			// The dolphin moves by the player's exact offset, staying attached while the player
			// drifts right at 1 unit/s up to x = 0.
			dolphin.transform.position += diff;
			transform.position = finalPos;
			dolphinTimer += Time.deltaTime * 0.5f;

			return;
		}

		if (Input.GetMouseButtonDown(0) || Input.GetKeyDown(KeyCode.Space) || (Input.touchCount > 0 && Input.touches[0].phase == TouchPhase.Began))
		{
			// A negative force is cleared first, so a tap always lifts at once instead of just
			// slowing a fall.
			if (upForce < 0)
			{
				upForce = 0;
			}

			upForce += buoyancy;
			armAnimation.Rewind();
			armAnimation.Play();

			if (upForce > maxForce)
			{
				upForce = maxForce;
			}

			App.Sound.PlaySE("Swim");
		}
		else
		{
			// Gravity adds -2 per second, and the fall force is capped at -2.
			upForce += gravity * Time.deltaTime;

			if (upForce < gravity)
			{
				upForce = gravity;
			}
		}

		Vector3 pos = transform.position;

		float cFrontForce = frontForce;
		if (inSeaCurrent)
		{
			// The +1 boost applies only to this frame's movement and is never stored. Any
			// knockback is cancelled while in the current.
			cFrontForce += 1.0f;

			if (frontForce < 0)
			{
				frontForce = 0;
			}

			foreach (AnimationState state in animation)
			{
				state.speed = gameController.scrollSpeed / 1.5f;
			}
		}

		pos.x += cFrontForce * Time.deltaTime;

		if (pos.x > 0)
		{
			pos.x = 0;
		}

		if (!gameOver)
		{
			pos.y += upForce * Time.deltaTime;

			// Vertical range is -1.0 to 0.95. Hitting either bound also kills the vertical force.
			if (pos.y > (1.35f - 0.40f))
			{
				pos.y = 1.35f - 0.40f;
				upForce = 0;
			}

			if (pos.y < -(1.35f - 0.35f))
			{
				pos.y = -(1.35f - 0.35f);
				upForce = 0;
			}
		}

		transform.position = pos;

		// Distance grows with base speed plus forward force, so knockback slows it and currents
		// speed it up.
		distance += (speed + cFrontForce) * Utility.oneMeter * Time.deltaTime;
		uiGame.SetDistance(distance);
		gameController.SetDistance(distance);

		// Positive force decays at 0.2 per second. Knockback recovers at 4 per second, so a -1.6
		// hit fades in 0.4 s.
		if (frontForce > 0)
		{
			frontForce -= 0.2f * Time.deltaTime;

			if (frontForce < 0)
			{
				frontForce = 0;
			}
		}

		if (frontForce < 0)
		{
			frontForce += 4f * Time.deltaTime;

			if (frontForce > 0)
			{
				frontForce = 0;
			}
		}

		// Example: distanceFromShark 0.2 gives legs 5× speed and pitch 1 + (1 − 0.7) = 1.3. Pitch
		// stays at 1 once the gap reaches 0.5.
		float distanceFromShark = transform.position.x - shark.transform.position.x + buoyancy;

		foreach (AnimationState state in legAnimation)
		{
			state.speed = 1f / distanceFromShark;
		}

		float sePitch = 1f + (1f - Mathf.Min(1f, distanceFromShark + 0.5f));
		App.Sound.SetPitch("InGame", sePitch);

		if (distanceFromShark <= 0.5f)
		{
			foreach (AnimationState state in sweatAnimation)
			{
				// Sweat plays faster the closer the shark gets. At 0.4 it runs at speed 1.2.
				state.speed = 0.6f / (distanceFromShark + 0.1f);
			}

			if (!sweatAnimation.isPlaying)
			{
				sweatAnimation.Play();
			}
		}
		else
		{
			if (sweatAnimation.isPlaying)
			{
				// Leaving the danger zone rewinds sweat to its first frame before stopping, so no
				// mid-pose is left showing.
				foreach (AnimationState state in sweatAnimation)
				{
					state.time = 0f;
				}

				sweatAnimation.Sample();
				sweatAnimation.Stop();
			}
		}
	}

	void OnTriggerEnter(Collider other)
	{
		string str = other.gameObject.tag;

		if (dolphinCaught)
		{
			// During a ride only currents count, each raising the speed that is restored at the
			// end.
			if (str == "SeaCurrent")
			{
				originalScrollSpeed += 0.16f;
			}

			return;
		}

		if (str == "Dolphin" && !gameOver)
		{
			//ヒャッハー！
			dolphinCaught = true;
			dolphinTimer = 0f;
			dolphinBaseDistance = distance;
			// The current speed is saved for restoring after the ride. The dolphin is paused with
			// its colliders off so it cannot trigger again.
			originalScrollSpeed = gameController.scrollSpeed;
			dolphin = (Dolphin)FindObjectOfType(typeof(Dolphin));
			dolphin.paused = true;
			dolphin.SetColliders(false);
			gameController.PlayerCaughtDolphin();
		}
		else if (str == "SeaCurrent")
		{
			inSeaCurrent = true;
			gameController.AddScrollSpeed(0.16f);
			rollAnimation.Play();
			App.Sound.PlaySE("Roll");
		}

		if (str == "Obstacle" || str == "Coral")
		{
			// Knockback applies only outside currents. Any forward force is dropped first, and the
			// blink coroutine restarts from frame zero. The controller is told in either case;
			// only obstacles are destroyed, while corals remain.
			if (!inSeaCurrent)
			{
				if (frontForce > 0)
				{
					frontForce = 0;
				}

				frontForce -= 1.6f;

				StopCoroutine("HitAnimation");
				StartCoroutine("HitAnimation");
			}

			gameController.PlayerOnHit(other);

			if (str == "Obstacle")
			{
				Destroy(other.gameObject);
			}
		}
		if (str == "Shark" && !gameOver)
		{
			//死亡ー
			gameOver = true;
			gameController.GameFinished();
		}

		// Stops player control. The controller is told only when the player leaves this trigger
		// (OnTriggerExit), and only if not riding a dolphin.
		if (str == "SharkHead" && !gameOver)
		{
			//フレンズ死亡
			gameOver = true;
		}
        if (str == "Wall")
        {
            // Snaps the player to the wall parent's height and kills vertical force.
            Transform anker = other.transform.parent;
            float diff = transform.position.y - anker.position.y;
            Vector3 pos = transform.position;

            if (diff > 0)
            {
                upForce = 0;
            }
            else
            {
                upForce = 0;
            }

            pos.y -= diff;
            transform.position = pos;
        }
        if (str == "Ground")
        {
            Transform anker = other.transform;
            float diff = transform.position.y - anker.position.y;
            Vector3 pos = transform.position;

            // Keeps the player 0.6 above the ground transform. OnTriggerStay repeats this while
            // overlapping.
            diff -= (6f / 10);
            upForce = 0;

            pos.y -= diff;
            transform.position = pos;
        }
    }

    void OnTriggerStay(Collider other)
    {
        string str = other.gameObject.tag;

        if (str == "Ground")
        {
            Transform anker = other.transform;
            float diff = transform.position.y - anker.position.y;
            Vector3 pos = transform.position;

            diff -= (6f / 10);
            upForce = 0;

            pos.y -= diff;
            transform.position = pos;
        }
    }

    void OnTriggerExit(Collider other)
	{
		string str = other.gameObject.tag;

		if (str == "SeaCurrent")
		{
			inSeaCurrent = false;
		}

		if (!dolphinCaught && str == "SharkHead")
		{
			gameController.GameFinishedSharkFriend();
		}
	}

	IEnumerator HitAnimation()
	{
		// 32 frames of alternating visibility. The last frame (i = 31) is odd, so the player ends
		// visible.
		for (int i = 0; i < 32; i++)
		{
			if (i % 2 == 0)
			{
				SetRenderers(false);
			}
			else
			{
				SetRenderers(true);
			}

			yield return null;
		}
	}

	void SetRenderers(bool enable)
	{
		foreach (var renderer in renderers)
		{
			renderer.enabled = enable;
		}
	}
}
