/*
 * Plays a rewarded video and runs the caller's rewardExecute once the video has been watched. On
 * device, the ad manager's static events drive MovieFinished and MovieClosed. In the Windows
 * editor, PlayMovie fakes a finished video.
 */
using UnityEngine;
using System.Collections;

public class MovieRewardController : MonoBehaviour {

	bool isFinished = false;
	bool isLoading = false;

	public delegate void RewardExecute ();
	public RewardExecute rewardExecute;

	// Use this for initialization
	void Awake () {
		isLoading = false;
		if (Application.platform != RuntimePlatform.WindowsEditor) {
			GoogleMobileAdManager.AdMovieRewardPlayingEvent = new GoogleMobileAdManager.AdMovieRewardPlaying (MovieFinished);
			GoogleMobileAdManager.AdMovieRewardFailedEvent = new GoogleMobileAdManager.AdMovieRewardFailed (MovieFailed);
			GoogleMobileAdManager.AdMovieRewardClosedEvent = new GoogleMobileAdManager.AdMovieRewardClosed (MovieClosed);
			GoogleMobileAdManager.AdMovieRewardTimeOutEvent = new GoogleMobileAdManager.AdMovieRewardTimeOut (MovieTimeOut);
		}
    }

	void MovieTimeOut () {
		isLoading = false;
	}

	void MovieFinished(){
		isFinished = true;
		if (Application.platform == RuntimePlatform.WindowsEditor) {
			MovieClosed ();
		}
    }

	void MovieFailed(){
		MovieClosed ();
	}

	void MovieClosed(){
		StartCoroutine (MovieClosedExecute ());
	}

	/// <summary>
	/// The reward runs only if MovieFinished fired first, so a failed or unfinished video just
	/// clears isLoading.
	/// </summary>
	IEnumerator MovieClosedExecute () {
		
		yield return new WaitForSeconds (0.5f);

		if (isFinished) {
			// rewardExecute must be assigned before PlayMovie. It is cleared after one use, so the
			// reward cannot run twice.
			rewardExecute ();
			isFinished = false;
			rewardExecute = null;
		}
		isLoading = false;
	}

	public void PlayMovie() {
		// Ignores repeated presses while a video is loading; its close, failure or timeout clears
		// isLoading.
		if (isLoading) {
			return;
		}
		isLoading = true;
		if (Application.platform == RuntimePlatform.WindowsEditor) {
			MovieFinished ();
		} else {
			StartCoroutine (MoviePlay ());
		}
    }

	IEnumerator MoviePlay () {
		// The ad is shown 0.3 s later through whichever GoogleMobileAdManager is found in the
		// scene.
		yield return new WaitForSeconds (0.3f);
		FindObjectOfType<GoogleMobileAdManager> ().ShowAdRewardMovie();
	}
}
