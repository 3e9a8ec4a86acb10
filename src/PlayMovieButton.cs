/*
 * Hides itself unless the system language is Japanese. Otherwise, a press arms the reward
 * controller to call CollectMoneyButton(true) and then starts the video.
 */
using UnityEngine;

public class PlayMovieButton : MonoBehaviour {
	MovieRewardController mrc;
	GameMaster gm;

	// Use this for initialization
	void Start () {
		if (Application.systemLanguage != SystemLanguage.Japanese) {
			gameObject.SetActive (false);
			return;
		}
		mrc = FindObjectOfType<MovieRewardController> ();
		gm = FindObjectOfType<GameMaster> ();
	}

	void PlayMovieExecute () {
		gm.CollectMoneyButton (true);
	}

	public void PlayMovie () {
		GoogleMobileAdManager.intervalLoad = true;
		mrc.rewardExecute = new MovieRewardController.RewardExecute (PlayMovieExecute);
		mrc.PlayMovie ();
	}
}
