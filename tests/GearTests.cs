/*
 * Checks that one frame turns an EquipItems list of ids into equipped items on the same object:
 * ids found in a database are equipped in order, with a level in the base item's range and one of
 * the twelve qualities. An unknown id logs a warning, and EquipItems then removes itself.
 */
using System.IO;
using System.Linq;
using Xunit;

public class GearTests : SceneTest {
	[Fact]
	public void KnownIdsAreRolledAndEquippedUnknownOnesWarn() {
		InvDatabase database = Add<InvDatabase>("Database");
		database.items.Add(new InvBaseItem { id = 1, minItemLevel = 5, maxItemLevel = 7 });
		database.items.Add(new InvBaseItem { id = 2, minItemLevel = 9, maxItemLevel = 9 });
		EquipItems gear = Add<EquipItems>("Gear");
		gear.itemIDs = new[] { 1, 99, 2 };
		StringWriter log = new StringWriter();
		// The stub's Debug.LogWarning writes "Warning: " and the message to the console, so this
		// writer captures it.
		System.Console.SetOut(log);
		UnityEngine.EngineHost.Step();
		InvEquipment equipment = gear.gameObject.GetComponent<InvEquipment>();
		Assert.Equal(new[] { 1, 2 }, equipment.equippedItems.Select(i => i.baseItem.id));
		Assert.All(equipment.equippedItems, i => Assert.InRange(i.itemLevel, i.baseItem.minItemLevel, i.baseItem.maxItemLevel));
		Assert.All(equipment.equippedItems, i => Assert.InRange((int)i.quality, 0, 11));
		Assert.Contains("Warning: Can't resolve the item ID of 99", log.ToString());
		// The stub's Destroy removes a component from its object's list, so GetComponent gives
		// null once it is gone.
		Assert.Null(gear.gameObject.GetComponent<EquipItems>());
	}
}
