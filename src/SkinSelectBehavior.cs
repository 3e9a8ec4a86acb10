/*
 * Runs a horizontal skin carousel. SetSkinLists builds one holder per skin item, 100 units apart,
 * loads each model from Resources and unlocks items the saved high score reaches. Update slides
 * the strip by mouse drag, selects the holder nearest the centre, shows its name and lock state,
 * and eases it to the centre. MeshSelect swaps the character model and saves NowSkinID.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class SkinSelectBehavior : MonoBehaviour {
	[SerializeField]
	public GameObject skinObjectEmpty;
	public GameObject character;

	ItemMaster im;

	Vector3 defaultPos;
	//開始地点
	Vector3 touchStartPos;
	//終了地点
	Vector3 touchEndPos;

	//リストの中の数
	int listCount;

	public int selectedNum;

	public Text skinNameText;
	public GameObject skinUseButton;
	public GameObject skinLockedButton;
	public Text UnlockedValueText;


	[SerializeField]
	List<SkinModelBehavior> skinObjects = new List<SkinModelBehavior> ();

	void Start () {

		im = FindObjectOfType<ItemMaster> ();

		defaultPos = transform.localPosition;

	}

	// Update is called once per frame
	void Update () {
		
		if (Input.GetKeyDown(KeyCode.Mouse0)) {
			// Start and end are equal on the press frame, so the GetKey block below moves nothing
			// on that frame.
			touchStartPos = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, Input.mousePosition.z);
			touchEndPos = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, Input.mousePosition.z);
		}
		if (Input.GetKeyUp(KeyCode.Mouse0)) {
		}
		if (Input.GetKey(KeyCode.Mouse0)) {
			touchEndPos = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, Input.mousePosition.z);
			GetDirection ();
			// Resetting the start after each move makes the drag incremental, so each frame moves
			// the strip by only that frame's mouse delta.
			touchStartPos = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, Input.mousePosition.z);
		}
		listCount = 0;
		foreach (SkinModelBehavior sMB in skinObjects) {
			sMB.isSelected = false;
			// A holder is selected when its x plus the strip's x lies in [-50, 50). For example,
			// with the strip at -100, the holder at 100 sits at 0.
			if (-50f <= sMB.transform.localPosition.x + transform.localPosition.x) {
				if (sMB.transform.localPosition.x + transform.localPosition.x < 50f) {
					if (sMB.item.GetUnlocked ()) {
						skinUseButton.SetActive (true);
						skinLockedButton.SetActive (false);
					} else {
						skinUseButton.SetActive (false);
						skinLockedButton.SetActive (true);
						UnlockedValueText.text = sMB.item.GetValue ().ToString()+ "m";
					}
					sMB.isSelected = true;
					skinNameText.text = sMB.name;
					transform.localPosition = Vector3.Slerp (transform.localPosition, new Vector3 (-sMB.transform.localPosition.x, defaultPos.y, defaultPos.z), 0.05f);
					selectedNum = listCount;
				}
			}
			listCount++;
		}
	}

	void GetDirection () {
		float dir = touchEndPos.x - touchStartPos.x;
		// With two skins the left bound is -150, so a move landing below it is held at -149.9. The
		// right side stops at 49.9.
		if ((-50 + (-100 * (skinObjects.Count - 1))) > dir + transform.localPosition.x) {
			transform.localPosition = new Vector3 (-50 + ((-100) * (skinObjects.Count - 1)) + 0.1f, transform.localPosition.y, transform.localPosition.z);
		} else if (dir + transform.localPosition.x >= 50f) {
			transform.localPosition = new Vector3 (49.9f, transform.localPosition.y, transform.localPosition.z);
		} else {
			transform.localPosition = new Vector3 (transform.localPosition.x + dir, transform.localPosition.y, transform.localPosition.z);
		}
	}

	public void SetSkinLists () {
        im = FindObjectOfType<ItemMaster>();
		// NowSkinID 2 gives -100, which centres the second holder at x 100.
		transform.localPosition = new Vector3 ((PlayerPrefs.GetInt("NowSkinID")-1) * -100, transform.localPosition.y, transform.localPosition.z);

		foreach (Transform t in gameObject.transform) {
			// Destroyed children linger until the end of the frame, but clearing the list means
			// Update only sees the new holders.
			Destroy (t.gameObject);
		}
		skinObjects.Clear ();

		float p = 0;
		//スキーン
		foreach (Item item in im.GetItemList (Item.ITEM_TYPE.CHARACTER_SKIN)) {
			//空のオブジェクトを作ってポジション設定、子オブジェクトにスキンを作る命を吹き込む
			GameObject e = Instantiate (skinObjectEmpty);
			e.transform.SetParent (transform);
			e.transform.localPosition = new Vector3 (p, 0, 0);
			GameObject c = Instantiate (Resources.Load ("PCModels/skin_" + item.GetID()) as GameObject);
			c.transform.SetParent (e.transform);
			c.transform.localPosition = new Vector3 (0, 0, 0);
			c.transform.localScale = new Vector3 (100f, 100f, 100f);
			c.transform.localRotation = Quaternion.Euler (0, 0, 0);
			p += 100;
			skinObjects.Add (e.GetComponent<SkinModelBehavior> ());
			e.GetComponent<SkinModelBehavior> ().item = item;
			e.GetComponent<SkinModelBehavior> ().name = item.GetName ();

			// The stored high score divided by 10 is compared with the item value, so a value of
			// 300 needs a score of 3000, and a value of 0 unlocks even with no saved score.
			if (PlayerPrefs.GetFloat("HighScore")/10 >= item.GetValue()) {
				item.Unlock ();
			}
		}
	}

	public void MeshSelect(int n){
		foreach (Transform t in character.transform) {
			Destroy (t.gameObject);
		}
		if (n == 0) {
			// With n = 0, the selected index plus one is used as the id. This matches here because
			// ItemMaster lists ids 1 and 2 in that order.
			GameObject c = Instantiate (Resources.Load ("PCModels/skin_" + (selectedNum+1)) as GameObject);
			c.transform.SetParent (character.transform);
			c.transform.localPosition = new Vector3 (0, 0, 0);
			c.transform.localScale = new Vector3 (100f, 100f, 100f);
			c.transform.localRotation = Quaternion.Euler (0, 0, 0);
			PlayerPrefs.SetInt ("NowSkinID", (selectedNum+1));
		}
		else{
			GameObject c = Instantiate (Resources.Load ("PCModels/skin_" + n) as GameObject);
			c.transform.SetParent (character.transform);
			c.transform.localPosition = new Vector3 (0, 0, 0);
			c.transform.localScale = new Vector3 (100f, 100f, 100f);
			c.transform.localRotation = Quaternion.Euler (0, 0, 0);
			PlayerPrefs.SetInt ("NowSkinID", n);
		}
	}

	public void UnlockSkin() {
		
	}

	public void SetSelected(int num){
		foreach (SkinModelBehavior s in skinObjects) {
			s.isSelected = false;
		}
		// Update recomputes isSelected from positions every frame, so this holds only until the
		// next Update.
		skinObjects [num].isSelected = true;
	}
}
