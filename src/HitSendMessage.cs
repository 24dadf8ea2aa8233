/*
 * Forwards this child collider's collision and trigger entries to its parent's scripts by message.
 * A parent without a handler is ignored.
 */
using UnityEngine;

public class HitSendMessage : MonoBehaviour
{
	void OnCollisionEnter(Collision collision)
	{
		transform.parent.SendMessage("OnCollisionEnter", collision, SendMessageOptions.DontRequireReceiver);
	}

	void OnTriggerEnter(Collider other)
	{
		transform.parent.SendMessage("OnTriggerEnter", other, SendMessageOptions.DontRequireReceiver);
	}
}
