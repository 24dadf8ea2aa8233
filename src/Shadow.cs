/*
 * Pins this object to y = -0.5 every frame after movement, keeping x and z.
 */
using UnityEngine;

public class Shadow : MonoBehaviour
{
	void LateUpdate()
	{
		Vector3 pos = transform.position;
		pos.y = -0.5f;
		transform.position = pos;
	}
}
