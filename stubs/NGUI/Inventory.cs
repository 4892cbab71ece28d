// Stand-in for NGUI's example inventory: item databases, rolled items and equipment.
using System.Collections.Generic;
using UnityEngine;

public class InvBaseItem {
	public int id;
	public int minItemLevel = 1;
	public int maxItemLevel = 50;
}

public class InvGameItem {
	public enum Quality { Broken, Poor, Plain, Common, Fine, Good, Great, Rare, Superb, Masterwork, Mythic, Legendary }

	public readonly int baseItemID;
	public readonly InvBaseItem baseItem;
	public Quality quality;
	public int itemLevel = 1;

	public InvGameItem(int id, InvBaseItem baseItem) {
		baseItemID = id;
		this.baseItem = baseItem;
	}
}

public class InvDatabase : MonoBehaviour {
	public List<InvBaseItem> items = new List<InvBaseItem>();

	// Searches every database in the scene.
	public static InvBaseItem FindByID(int id) {
		foreach (InvDatabase db in EngineHost.All<InvDatabase>()) {
			InvBaseItem item = db.items.Find(i => i.id == id);
			if (item != null) return item;
		}
		return null;
	}
}

public class InvEquipment : MonoBehaviour {
	public readonly List<InvGameItem> equippedItems = new List<InvGameItem>();

	/// <summary>
	/// NGUI's Equip puts the item in its slot and returns what it replaced; this stub only appends.
	/// </summary>
	public void Equip(InvGameItem item) => equippedItems.Add(item);
}
