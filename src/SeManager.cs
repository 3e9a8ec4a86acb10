using UnityEngine;

public class SeManager : MonoBehaviour {

	static bool isInstance = false;

	AudioSource audioS;
	public AudioClip button;

	// Use this for initialization
	void Awake () {
		// Only the first instance persists across scenes; later copies stay with their scene.
		audioS = GetComponent<AudioSource> ();
		if (!isInstance) {
			DontDestroyOnLoad (gameObject);
			isInstance = true;
		}
	}

	// Update is called once per frame
	void Update () {
		
	}

	public void Button () {
		audioS.PlayOneShot (button);
	}

	public void PlaySe (AudioClip clip) {
		audioS.PlayOneShot (clip);
	}
}
