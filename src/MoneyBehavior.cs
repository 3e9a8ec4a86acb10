using UnityEngine;

public class MoneyBehavior : MonoBehaviour {

	Rigidbody rb;
	Animator anim;

	// Use this for initialization
	void Start () {
        // Each coin removes itself after 10 seconds regardless of where it lands.
        Destroy(gameObject, 10f);
		rb = GetComponent<Rigidbody> ();
		// Random upward impulse scatters coins; y is always at least 2 so they pop up.
		rb.AddForce (new Vector3 (Random.Range (-10f, 10f), Random.Range (2f, 10f), Random.Range (-10f, 10f)), ForceMode.Impulse);
		anim = GetComponent<Animator> ();
		anim.SetFloat ("speed", Random.Range (0.5f, 1f));
	}

	// Update is called once per frame
	void Update () {
		
	}
}
