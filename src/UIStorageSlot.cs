using UnityEngine;

/// <summary>
/// Example item slot implementation that handles inventory.
/// </summary>

[AddComponentMenu("NGUI/Examples/UI Storage Slot")]
public class UIStorageSlot : UIItemSlot
{
	public UIItemStorage storage;
	public int slot = 0;

	// Returns the item this slot is observing
	protected override InvGameItem observedItem
	{
		// Without storage the slot shows nothing.
		get { return (storage != null) ? storage.GetItem(slot) : null; }
	}

	// Replace the item this slot is observing
	protected override InvGameItem Replace (InvGameItem item)
	{
		// Without storage the offered item is returned unchanged.
		return (storage != null) ? storage.Replace(slot, item) : item;
	}
}
