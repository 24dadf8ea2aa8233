// Replacement for the NGUI add-on's inventory example: items, databases, equipment and slots.
using System.Collections.Generic;
using UnityEngine;

/// <summary>An item kind as stored in a database.</summary>
public class InvBaseItem
{
	/// <summary>Where an item is worn.</summary>
	public enum Slot { None, Weapon, Shield, Body, Shoulders, Bracers, Boots, Trinket }

	/// <summary>ID looked up by InvDatabase.FindByID.</summary>
	public int id16;
	/// <summary>Where the item is worn.</summary>
	public Slot slot;
	/// <summary>Lowest level of a made item.</summary>
	public int minItemLevel = 1;
	/// <summary>Highest level of a made item.</summary>
	public int maxItemLevel = 50;
	/// <summary>Prefab shown at the attachment point when worn.</summary>
	public GameObject attachment;
}

/// <summary>An item made from a base item.</summary>
public class InvGameItem
{
	/// <summary>Item quality, 12 grades.</summary>
	public enum Quality { Poor, Plain, Common, Sound, Fine, Good, Choice, Rare, Superb, Epic, Heroic, Mythic }

	/// <summary>The item's quality.</summary>
	public Quality quality = Quality.Common;
	/// <summary>The item's level.</summary>
	public int itemLevel = 1;

	private int m_ID;
	private InvBaseItem m_BaseItem;

	/// <summary>Makes an item of the given base item.</summary>
	public InvGameItem (int id, InvBaseItem bi) { m_ID = id; m_BaseItem = bi; }

	/// <summary>The base item it was made from.</summary>
	public InvBaseItem baseItem { get { return m_BaseItem; } }
}

/// <summary>A list of base items; every database in the scene is in the static list.</summary>
public class InvDatabase : MonoBehaviour
{
	/// <summary>All databases.</summary>
	public static List<InvDatabase> list = new List<InvDatabase>();
	/// <summary>The base items of this database.</summary>
	public List<InvBaseItem> items = new List<InvBaseItem>();

	void Awake () { list.Add(this); }

	void OnDestroy () { list.Remove(this); }

	/// <summary>The base item with that id16 in any database, or null.</summary>
	public static InvBaseItem FindByID (int id)
	{
		foreach (InvDatabase db in list)
			foreach (InvBaseItem bi in db.items)
				if (bi.id16 == id) return bi;
		return null;
	}
}

/// <summary>The items worn, one per slot, shown at the child attachment points.</summary>
public class InvEquipment : MonoBehaviour
{
	private InvGameItem[] m_Items = new InvGameItem[(int)InvBaseItem.Slot.Trinket + 1];

	/// <summary>Wears the item in its slot.</summary>
	public void Equip (InvGameItem item) { Replace(item.baseItem.slot, item); }

	/// <summary>Puts the item (or null) in the slot and returns the previous one.</summary>
	public InvGameItem Replace (InvBaseItem.Slot slot, InvGameItem item)
	{
		InvGameItem prev = m_Items[(int)slot];
		m_Items[(int)slot] = item;
		foreach (InvAttachmentPoint ap in GetComponentsInChildren<InvAttachmentPoint>())
			if (ap.slot == slot) ap.Attach((item != null) ? item.baseItem.attachment : null);
		return prev;
	}

	/// <summary>The item in the slot, or null.</summary>
	public InvGameItem GetItem (InvBaseItem.Slot slot) { return m_Items[(int)slot]; }
}

/// <summary>A slot that swaps its item with the one held by the pointer on a click.</summary>
public abstract class UIItemSlot : MonoBehaviour
{
	private static InvGameItem m_Held;

	/// <summary>The item in the slot.</summary>
	protected abstract InvGameItem observedItem { get; }
	/// <summary>Puts the item in the slot and returns the previous one.</summary>
	protected abstract InvGameItem Replace (InvGameItem item);

	void OnClick () { m_Held = Replace(m_Held); }
}

/// <summary>A numbered store of items.</summary>
public class UIItemStorage : MonoBehaviour
{
	/// <summary>Number of slots.</summary>
	public int maxItemCount = 8;

	private InvGameItem[] m_Items;

	private InvGameItem[] items { get { if (m_Items == null) m_Items = new InvGameItem[maxItemCount]; return m_Items; } }

	/// <summary>The item in the slot, or null.</summary>
	public InvGameItem GetItem (int slot) { return (slot < items.Length) ? items[slot] : null; }

	/// <summary>Puts the item in the slot and returns the previous one; past the last slot the item is handed back.</summary>
	public InvGameItem Replace (int slot, InvGameItem item)
	{
		if (slot >= items.Length) return item;
		InvGameItem prev = items[slot];
		items[slot] = item;
		return prev;
	}
}
