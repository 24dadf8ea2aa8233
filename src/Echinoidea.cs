/*
 * Init places it at x = 5 - distanceDiff, y = -0.37; distanceDiff 0.3 gives x = 4.7.
 */
using UnityEngine;

public class Echinoidea : SeaObjectBase
{
	public override void Init(float distanceDiff)
	{
		transform.position = new Vector3(5f - distanceDiff, -0.37f, 0);
	}
}
