using UnityEngine;

/// <summary>
/// This script should be attached to each of the points where you want items to be attached when they are equipped.
/// </summary>

[AddComponentMenu("NGUI/Examples/Item Attachment Point")]
public class InvAttachmentPoint : MonoBehaviour
{
	public InvBaseItem.Slot slot;

	GameObject mPrefab;
	GameObject mChild;

	/// <summary>
	/// Create an instance of the specified item.
	/// </summary>

	public GameObject Attach (GameObject prefab)
	{
		// The same prefab returns the existing child; a different one, or null, destroys the
		// current child first.
		if (mPrefab != prefab)
		{
			mPrefab = prefab;

			if (mChild != null) Destroy(mChild);

			if (mPrefab != null)
			{
				Transform trans = transform;
				mChild = Instantiate(mPrefab, trans.position, trans.rotation) as GameObject;
				Transform t = mChild.transform;
				// The local transform is reset so the item sits exactly on the point whatever the
				// prefab's own transform.
				t.parent = trans;
				t.localPosition = Vector3.zero;
				t.localRotation = Quaternion.identity;
				t.localScale = Vector3.one;
			}
		}
		return mChild;
	}
}
