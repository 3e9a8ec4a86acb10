/*
 * Fills the item catalog in Awake and returns lists filtered by type that share the same Item
 * objects.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemMaster : MonoBehaviour {

	List<Item> itemList = new List<Item> ();

	void Awake () {
		makeLists ();
	}

	/// <summary>
	/// Appends on every call, so a second call duplicates both entries.
	/// </summary>
	public void makeLists () {
		itemList.Add (new Item (1,Item.ITEM_TYPE.CHARACTER_SKIN,"SIBAINU",0));
		itemList.Add (new Item (2,Item.ITEM_TYPE.CHARACTER_SKIN,"PANDA",300));
    }

	public List<Item> GetItemList (Item.ITEM_TYPE type) {
		return itemList.FindAll (
			delegate (Item c) {
				return c.type == type;
			}
		);
	}

}
