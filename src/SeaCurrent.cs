/*
 * Places the current at x = 5, shifted left by distanceDiff, at height 0.
 */
using UnityEngine;

public class SeaCurrent : SeaObjectBase
{
	public override void Init(float distanceDiff)
	{
		transform.position = new Vector3(5f - distanceDiff, 0, 0);
	}
}
