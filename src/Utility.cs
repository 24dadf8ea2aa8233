/*
 * Pause-aware waits driven by a lazily found, cached GameController.
 */
using UnityEngine;
using System.Collections;

public class Utility : MonoBehaviour
{
	private static GameController _gameController = null;
	public const float oneMeter = 1.5f;

	private static GameController gameController {
		get {
			if (_gameController == null) {
				_gameController = (GameController)FindObjectOfType (typeof(GameController));
			}
			return _gameController;
		}
	}

	public static IEnumerator WaitForSecondsWithPause (float sec)
	{
		if (sec <= 0) {
			yield break;
		}
		float t = 0;
		// The yield comes first, so at least one frame passes, and paused frames add nothing.
		while (t < sec) {
			yield return null;
			if (!gameController.paused) {
				t += Time.deltaTime;
			}
		}
	}

    public delegate void WaitForDistanceDelegate(float diff);
    /// <summary>
    /// Counts scrolled distance in meters (scrollSpeed times 1.5 units per second) and passes the
    /// overshoot to callback; with distance 3 and scrollSpeed 2, about one unpaused second.
    /// </summary>
    public static IEnumerator WaitForDistance(float distance, WaitForDistanceDelegate callback)
    {
        if (distance <= 0)
        {
            callback(0);
            yield break;
        }
        float d = 0;
        while (d < distance)
        {
            yield return null;
            if (!gameController.paused)
            {
                d += gameController.scrollSpeed * oneMeter * Time.deltaTime;
            }
        }

        callback(d - distance);
    }
}
