/*
 * On Awake, gives this object one mesh from a base set plus extra meshes unlocked progressively.
 * One extra unlocks per extraDistance travelled beyond extraStartDistance. A static slot per id
 * remembers the player's distance at the last pick. When the player has crossed a new
 * extraDistance boundary since then, the newest unlocked mesh is forced instead of a random one.
 */
using UnityEngine;

public class RandomMeshChanger : MonoBehaviour
{
	[SerializeField]
	Mesh[] meshes;

	[SerializeField]
	Mesh[] extraMeshes;

	[SerializeField]
	float extraDistance = 25f;

	[SerializeField]
	float extraStartDistance;

	[SerializeField]
	int id;

	static Player player;
	static float[] lastDistances = new float[10];

	void Awake()
	{
		// id selects one of 10 shared slots, so all instances with the same id share this history.
		float lastDistance = lastDistances[id];

		var mf = GetComponent<MeshFilter>();

		if (player == null)
		{
			player = (Player)FindObjectOfType(typeof(Player));
		}

		bool isExtra = false;

		if (player != null)
		{
			int lastIndex = Mathf.FloorToInt(lastDistance / extraDistance);
			int currentIndex = Mathf.FloorToInt(player.distance / extraDistance);

			// Example: extraDistance 25, last 20 and current 30 give index 0 → 1, so the pick is
			// forced.
			if (currentIndex > lastIndex)
			{
				isExtra = true;
			}

			lastDistance = player.distance;
			lastDistances[id] = lastDistance;
		}

		float extraRange = lastDistance - extraStartDistance;
		extraRange = extraRange > 0 ? extraRange : 0f;

		int extraCount = Mathf.FloorToInt(extraRange / extraDistance);
		int count = meshes.Length + Mathf.Min(extraMeshes.Length, extraCount);

		int r = 0;

		if (isExtra)
		{
			// With nothing unlocked yet, count − 1 is the last base mesh.
			r = count - 1;
		}
		else
		{
			r = Random.Range(0, count);
		}

		if (r >= meshes.Length)
		{
			mf.sharedMesh = extraMeshes[r - meshes.Length];
		}
		else
		{
			mf.sharedMesh = meshes[r];
		}
	}
}
