/*
 * Runs the level's spawning as independent coroutines started together by StartSpawner. Most
 * spawners pace themselves by distance travelled through Utility.WaitForDistance. The shark friend
 * spawner paces by time instead, and the dolphin spawner polls the controller's distance each
 * frame. A shared difficulty value, shrinking from 2 to 0.5, multiplies the squid and fish gaps
 * and the shark interval, so spawns get denser over time. StopSpawner ends every coroutine and
 * hides the warning.
 */
using UnityEngine;
using System.Collections;

public class ObjectSpawner : MonoBehaviour
{
	[SerializeField]
	GameObject itemPrefab;

	[SerializeField]
	SeaObjectBase echinoideaPrefab;

	[SerializeField]
	SeaObjectBase seaCurrentPrefab;

	[SerializeField]
	SeaObjectBase squidPrefab;

	[SerializeField]
	SeaObjectBase fishPrefab;

	[SerializeField]
	SeaObjectBase surfaceFishPrefab;

	[SerializeField]
	SharkFriend sharkFriendPrefab;

	[SerializeField]
	Dolphin dolphinPrefab;

	UITexture warningSprite;

	Camera uiCamera;
	Player player;
	GameController gameController;

	float itemPercentage = 40f;
	float echinoideaInterval = 2f;
	float squidInterval = 2f;
	float fishInterval = 1f;
	/// <summary>
	/// Multiplier on spawn gaps. Lower values mean more frequent spawns.
	/// </summary>
	float difficulty = 2f;

	void Init()
	{
		uiCamera = GameObject.FindGameObjectWithTag("UICamera").camera;
		warningSprite = GameObject.FindGameObjectWithTag("Warning").GetComponent<UITexture>();
		warningSprite.enabled = false;
		player = (Player)FindObjectOfType(typeof(Player));
		// Reset here so each StartSpawner begins at the easiest setting.
		difficulty = 2f;
		gameController = (GameController)FindObjectOfType(typeof(GameController));
	}

	public void StartSpawner()
	{
		// Init has to run first, because the coroutines read player, gameController, uiCamera and
		// warningSprite.
		Init();
		StartCoroutine(SquidSpawner());
		StartCoroutine(SeaCurrentSpawner());
		StartCoroutine(FishSpawner());
		StartCoroutine(SurfaceFishSpawner());
		StartCoroutine(DifficultChanger());
		StartCoroutine(SharkFriendSpawner());
		StartCoroutine(EchinoideaSpawner());
		StartCoroutine(DolphinSpawner());
	}

	public void StopSpawner()
	{
		StopAllCoroutines();

		// The shark warning can be stopped mid-blink while visible, so it is hidden explicitly.
		if (warningSprite != null)
		{
			warningSprite.enabled = false;
		}
	}

	IEnumerator DifficultChanger()
	{
		while (true)
		{
			yield return StartCoroutine(Utility.WaitForSecondsWithPause(0.5f));
			// Drops 0.01 per second of waiting, reaching the 0.5 floor from 2 after 300 steps,
			// about 150 seconds.
			difficulty -= 0.005f;

			if (difficulty < 0.5f)
			{
				difficulty = 0.5f;
			}
		}
	}

	IEnumerator EchinoideaSpawner()
	{
		float diff = 0f;
		float between = 1f;

		// The callback stores the value WaitForDistance reports into diff. That value is
		// subtracted from the next gap and passed to Init as a position offset.
		yield return StartCoroutine(Utility.WaitForDistance(20f, delegate(float d){ diff = d; }));

		while (true)
		{
			// Example: between 7 and diff 0.3 waits 6.7, so the nominal spacing stays 7 despite
			// the reported diff.
			yield return StartCoroutine(Utility.WaitForDistance(between - diff, delegate(float d){ diff = d; }));

			var echinoidea = (SeaObjectBase)Instantiate(echinoideaPrefab);
			echinoidea.Init(diff);
			
			between = Random.Range(6f, 9f);
		}
	}

	IEnumerator SquidSpawner()
	{
		float diff = 0f;
		float between = 1f;

		yield return StartCoroutine(Utility.WaitForDistance(30f, delegate(float d){ diff = d; }));

		while (true)
		{
			yield return StartCoroutine(Utility.WaitForDistance(between - diff, delegate(float d){ diff = d; }));

			var squid = (SeaObjectBase)Instantiate(squidPrefab);
			squid.Init(diff);

			between = Random.Range(6f, 10f);
			// Squid gaps are 12–20 at the start and shrink to 3–5 once difficulty hits its floor.
			between *= difficulty;
		}
	}

	IEnumerator SeaCurrentSpawner()
	{
		while (true)
		{
			var seaCurrent = (SeaObjectBase)Instantiate(seaCurrentPrefab);
			seaCurrent.Init(0);

			float next = 0;

			// During a dolphin ride the scroll speed is boosted, so the pre-ride speed is used to
			// keep current spacing tied to normal speed.
			if (player.dolphinCaught)
			{
				next = player.originalScrollSpeed * 10f * Utility.oneMeter;
			}
			else
			{
				next = gameController.scrollSpeed * 10f * Utility.oneMeter;
			}

			yield return StartCoroutine(Utility.WaitForDistance(next, delegate(float diff){ }));
		}
	}

	IEnumerator FishSpawner()
	{
		float diff = 0f;
		float between = 1f;

		yield return StartCoroutine(Utility.WaitForDistance(1f, delegate(float d){ diff = d; }));

		while (true)
		{
			yield return StartCoroutine(Utility.WaitForDistance(between - diff, delegate(float d){ diff = d; }));

			var fish = (SeaObjectBase)Instantiate(fishPrefab);
			fish.Init(diff);

			between = Random.Range(3f, 5f);
			// Fish gaps are 6–10 at the start and 1.5–2.5 at the floor.
			between *= difficulty;
		}
	}

	IEnumerator SurfaceFishSpawner()
	{
		float diff = 0f;
		float between = 1f;

		yield return StartCoroutine(Utility.WaitForDistance(20f, delegate(float d){ diff = d; }));

		while (true)
		{
			yield return StartCoroutine(Utility.WaitForDistance(between - diff, delegate(float d){ diff = d; }));

			var surfaceFish = (SeaObjectBase)Instantiate(surfaceFishPrefab);
			surfaceFish.Init(diff);
			
			between = Random.Range(6f, 9f);
		}
	}

	IEnumerator SharkFriendSpawner()
	{
		while (true)
		{
			// Waits 14 seconds at the start and 3.5 at the floor.
			yield return StartCoroutine(Utility.WaitForSecondsWithPause(7f * difficulty));

			if (player == null || player.dolphinCaught)
			{
				// A skipped round still costs a full interval before the next attempt.
				continue;
			}

			// Height is captured before the warning, so the shark comes in where the player was,
			// not where they end up.
			float height = player.transform.position.y;

			// The world point at x = 0.5 is mapped through screen space into the UI camera.
			// Zeroing local z keeps the sprite on the UI plane.
			Vector3 pos = new Vector3(0.5f, height, 0f);
			Vector3 screenPosition = Camera.main.WorldToScreenPoint(pos);
			Vector3 worldPosition = uiCamera.ScreenToWorldPoint(screenPosition);

			warningSprite.transform.position = worldPosition;

			Vector3 localPosition = warningSprite.transform.localPosition;
			localPosition.z = 0f;
			warningSprite.transform.localPosition = localPosition;

			warningSprite.enabled = true;
			App.Sound.PlaySE("Warning");
			// Three on/off blinks of 0.15 s each give 0.9 s of warning before the shark appears.
			yield return StartCoroutine(Utility.WaitForSecondsWithPause(0.15f));

			warningSprite.enabled = false;
			yield return StartCoroutine(Utility.WaitForSecondsWithPause(0.15f));

			warningSprite.enabled = true;
			App.Sound.PlaySE("Warning");
			yield return StartCoroutine(Utility.WaitForSecondsWithPause(0.15f));

			warningSprite.enabled = false;
			yield return StartCoroutine(Utility.WaitForSecondsWithPause(0.15f));

			warningSprite.enabled = true;
			App.Sound.PlaySE("Warning");
			yield return StartCoroutine(Utility.WaitForSecondsWithPause(0.15f));

			warningSprite.enabled = false;
			yield return StartCoroutine(Utility.WaitForSecondsWithPause(0.15f));

			var sharkFriend = (SharkFriend)Instantiate(sharkFriendPrefab);
			sharkFriend.Init(height);
			
		}
	}

	IEnumerator DolphinSpawner()
	{
		// Trace: the first dolphin appears at distance 20. Later ones wait until distance reaches
		// base + 75, so they come at 100, 175, 250 and so on.
		while (gameController.distance < 20f)
		{
			yield return null;
		}

		float distance = 25f;

		while (true)
		{
			Instantiate(dolphinPrefab);

			while (gameController.distance - distance < 75f)
			{
				yield return null;
			}

			distance += 75f;
		}
	}
}
