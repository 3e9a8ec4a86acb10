/*
 * Holds one catalog entry's id, type, name and value, with an unlock flag that starts false and is
 * set only through Unlock.
 */
using UnityEngine;

public class Item {

	public enum ITEM_TYPE {
		CHARACTER_SKIN
	}

	int id;
	public ITEM_TYPE type;
	string name;
	bool isUnlock;
	float value;

	public Item(int id,ITEM_TYPE type,string name,float value) {
		this.id = id;
		this.type = type;
		this.name = name;
		this.value = value;
	}

	public void Unlock() {
		isUnlock = true;
	}

	public bool GetUnlocked() {
		return isUnlock;
	}

	public int GetID () {
		return id;
	}
	public string GetName () {
		return name;
	}
	public float GetValue () {
		return value;
	}

}
