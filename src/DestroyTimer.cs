/*
 * Destroys its GameObject the serialized number of seconds after Start.
 */
using UnityEngine;

public class DestroyTimer : MonoBehaviour
{
	[SerializeField] private float time;
	
	void Start()
	{
		Destroy(gameObject, time);
	}
}
