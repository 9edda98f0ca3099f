/*
 * When clicked, picks a random item from the first database and equips it on the assigned
 * InvEquipment. The item gets a random quality from 0 to 11 and a level within the item's own
 * range.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Equips a random item from the first database when clicked.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Random Item")]
public class EquipRandomItem : MonoBehaviour
{
	public InvEquipment equipment;

	void OnClick ()
	{
		if (equipment == null) return;
		List<InvBaseItem> list = InvDatabase.list[0].items;
		// Random.Range(0, 0) gives no valid index, so an empty list returns before the pick.
		if (list.Count == 0) return;

		int maxQuality = 12;
		int index = Random.Range(0, list.Count);
		InvBaseItem baseItem = list[index];

		// The item's index in the list is passed to the constructor as its ID.
		InvGameItem item = new InvGameItem(index, baseItem);
		item.quality = (InvGameItem.Quality)Random.Range(0, maxQuality);
		item.itemLevel = NGUITools.RandomRange(baseItem.minItemLevel, baseItem.maxItemLevel);
		equipment.Equip(item);
	}
}
