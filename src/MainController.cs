/*
 * Widens orthographic cameras on tall screens and decides, on each resume from pause, whether to
 * show an interstitial ad.
 */
using UnityEngine;

using UnityEngine.SceneManagement;

public class MainController : MonoBehaviour {
	public static bool insteOK = true;
	public delegate void EscapeEvent ();
	public EscapeEvent escapeEvent;
	bool isEscape;

	public static int showCount = 0;

	void Awake () {
		float r = (float)Screen.height / Screen.width;
		if (r >= 1.7777778f) {
			Camera [] cams = FindObjectsOfType<Camera> ();
			foreach (Camera cam in cams) {
				// A 1080×2160 screen gives r = 2, so each size grows by 2 / 1.7777778 ≈ 1.125.
				cam.orthographicSize = cam.orthographicSize * (r / 1.7777778f);
			}
		}
	}

	void Start () {
	}

	void Update () {
	}

	void LoadTitle () {
		SceneManager.LoadScene (0);
	}

	void OnApplicationPause(bool pause) {
		//pause に、一時停止に入る時は true が、一時停止から再開する時は false がセットされます。

		if (pause == false) {
			// When insteOK is false, one resume is skipped and the flag is re-armed. Otherwise the
			// first resume only counts, and later resumes show the ad.
			if (insteOK) {
				if (showCount == 0) {
					showCount++;
				} else {
					GoogleMobileAdManager.ShowInterstitial ();
				}
			} else {
				insteOK = true;
			}
		}

	}
}
