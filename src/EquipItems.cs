/*
 * On start, equips one item for each listed ID that InvDatabase resolves, each with a random
 * quality and a level in its base item's range, and adds InvEquipment if it is absent; the
 * component then removes itself.
 */
using UnityEngine;

/// <summary>
/// A simple example that randomly generates items of specified IDs on start.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Items")]
public class EquipItems : MonoBehaviour
{
	public int[] itemIDs;

	void Start ()
	{
		if (itemIDs != null && itemIDs.Length > 0)
		{
			InvEquipment equipment = GetComponent<InvEquipment>();
			if (equipment == null) equipment = gameObject.AddComponent<InvEquipment>();

			int maxRandomQuality = 12;

			for (int i = 0, imax = itemIDs.Length; i < imax; ++i)
			{
				int id = itemIDs[i];
				InvBaseItem baseItem = InvDatabase.FindByID(id);

				if (baseItem != null)
				{
					InvGameItem item = new InvGameItem(id, baseItem);
					// Random.Range with int arguments excludes the maximum, so quality falls in 0
					// to 11.
					item.quality = (InvGameItem.Quality)Random.Range(0, maxRandomQuality);
					item.itemLevel = NGUITools.RandomRange(baseItem.minItemLevel, baseItem.maxItemLevel);
					equipment.Equip(item);
				}
				else
				{
					Debug.LogWarning("Can't resolve the item ID of " + id);
				}
			}
		}

		Destroy(this);
	}
}
