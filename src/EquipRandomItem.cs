using UnityEngine;

/// <summary>
/// Example script showing how to equip a randomly generated item from the database when the object gets clicked.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Random Item")]
public class EquipRandomItem : MonoBehaviour
{
	public InvEquipment equipment;

	void OnClick ()
	{
		if (equipment == null) return;

		// Only the first database is used, and the list index is passed as the item ID.
		var items = InvDatabase.list[0].items;
		if (items.Count == 0) return;
		int rare = 12; // InvGameItem.Quality 개수

		int index = Random.Range(0, items.Count);
		var bi = items[index];
		InvGameItem item = new InvGameItem(index, bi);
		item.quality = (InvGameItem.Quality)Random.Range(0, rare);
		item.itemLevel = NGUITools.RandomRange(bi.minItemLevel, bi.maxItemLevel);
		equipment.Equip(item);
	}
}
