using UnityEngine;

public class SeManager : MonoBehaviour {

	static bool isInstance = false;

	AudioSource audioS;
	public AudioClip button;

	// Use this for initialization
	void Awake () {
		// Only the first instance persists across scenes; later copies stay with a null audio
		// source.
		if (!isInstance) {
			DontDestroyOnLoad (gameObject);
			audioS = GetComponent<AudioSource> ();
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
