/*
 * Animates one skin in the selector. While isSelected, it spins one degree per frame, grows toward
 * scale 50 and sits at y 150. Otherwise, it eases back to its default rotation and scale 20 and
 * sits at y 0.
 */
using UnityEngine;

public class SkinModelBehavior : MonoBehaviour {

	public bool isSelected = false;
	public string name;
	public Item item;

	Quaternion defaultRotation = Quaternion.Euler(-90f,0f,-150f);
	Vector3 minScale = new Vector3 (20f,20f,20f);
	Vector3 maxScale = new Vector3 (50f,50f,50f);

	void Start () {
		transform.localRotation = defaultRotation;
		transform.localScale = minScale;
	}

	void Update () {
		if (isSelected) {
			transform.Rotate (new Vector3 (0f,0f,1f));
			// Both scales point the same way, so Slerp at 0.2 closes a fifth of the remaining gap
			// each frame.
			transform.localScale = Vector3.Slerp (transform.localScale, maxScale,0.2f);
			transform.localPosition = new Vector3 (transform.localPosition.x, 150f, transform.localPosition.z);
        } else {
			transform.localRotation = Quaternion.Slerp (transform.localRotation,defaultRotation,0.2f);
			transform.localScale = Vector3.Slerp (transform.localScale, minScale,0.2f);
			transform.localPosition = new Vector3 (transform.localPosition.x, 0, transform.localPosition.z);
        }
    }
}
