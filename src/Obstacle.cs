/*
 * On start, places the object at x = 5 with a random height between -1 and 1.
 */
using UnityEngine;

public class Obstacle : MonoBehaviour
{
	void Start()
	{
		transform.position = new Vector3(5f, Random.Range(-1f, 1f), 0);
	}
}
