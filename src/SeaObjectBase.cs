/*
 * Base for spawned sea objects. ObjectSpawner calls Init with a distance offset right after
 * instantiating.
 */
using UnityEngine;

public abstract class SeaObjectBase : MonoBehaviour
{
	public abstract void Init(float distanceDiff);
}
