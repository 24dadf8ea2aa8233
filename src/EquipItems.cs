using UnityEngine;

/// <summary>
/// This script will automatically equip every item from a specific item list.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Items")]
public class EquipItems : MonoBehaviour
{
	public int[] itemIDs;

	/// <summary>
	/// Runs once and then removes only this component; a null or empty list equips nothing.
	/// </summary>
	void Start ()
	{
		if (itemIDs != null && itemIDs.Length > 0)
		{
			InvEquipment eq = GetComponent<InvEquipment>();
			// InvEquipment is added if missing, so the list always has a target.
			if (eq == null) eq = gameObject.AddComponent<InvEquipment>();

			int rare = 12; // InvGameItem.Quality 개수

			for (int i = 0, imax = itemIDs.Length; i < imax; ++i)
			{
				int id = itemIDs[i];
				InvBaseItem baseItem = InvDatabase.FindByID(id);

				if (baseItem != null)
				{
					InvGameItem item = new InvGameItem(id, baseItem);
					// The integer Random.Range excludes its max, giving qualities 0 to 11.
					item.quality = (InvGameItem.Quality)Random.Range(0, rare); // 0번 아이템 품질을 추가하는 코드이다. RPG방식의 경우 U, R, SS, SSS 등으로 나뉘어진다.
					item.itemLevel = NGUITools.RandomRange(baseItem.minItemLevel, baseItem.maxItemLevel);
					eq.Equip(item);
				}
				else Debug.LogWarning("Can't resolve the item ID of " + id);
			}
		}
		Destroy(this);
	}
}
