using UnityEngine;

/// <summary>
/// Base class for item slots that can be used for dragging and dropping items.
/// </summary>

[AddComponentMenu("NGUI/Examples/UI Equipment Slot")]
public class UIEquipmentSlot : UIItemSlot
{
	public InvEquipment equipment;
	public InvBaseItem.Slot slot;

	// Returns the item this slot is observing
	protected override InvGameItem observedItem
	{
		// Without equipment the slot shows nothing.
		get { return (equipment != null) ? equipment.GetItem(slot) : null; }
	}

	// Replace the item this slot is observing
	protected override InvGameItem Replace (InvGameItem item)
	{
		// Without equipment the offered item is returned, so nothing changes hands.
		return (equipment != null) ? equipment.Replace(slot, item) : item;
	}
}
