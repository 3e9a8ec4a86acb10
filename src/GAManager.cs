/*
 * Sends Firebase Analytics data: on start it names the current screen after the active scene,
 * GaPlayStageLog logs a select-content event carrying the stored play count, and GaPurchaseNoads
 * logs a purchase of the NoAds item with a fixed value.
 */
using Firebase.Analytics ;
using UnityEngine ;
using UnityEngine.SceneManagement ;

public class GAManager : MonoBehaviour {
	// Use this for initialization
	void Start () {
		FirebaseAnalytics.SetCurrentScreen (SceneManager.GetActiveScene ().name,SceneManager.GetActiveScene ().name);	
	}
	
	public void GaPlayStageLog()
	{
		// The count is zero-padded to four digits, so 7 is sent as PlayCount 0007.
		Parameter[] StageLogParameters = {
			new Parameter(FirebaseAnalytics.ParameterContentType,"PlayCount " + PlayerPrefs.GetInt (Const.prefPlayCount,0).ToString ("0000")),
		};
		FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventSelectContent, StageLogParameters);
	}

	public void GaPurchaseNoads()
	{
		Parameter[] StageLogParameters = {
			new Parameter(FirebaseAnalytics.ParameterItemId,"NoAds"),
			new Parameter(FirebaseAnalytics.ParameterValue, 420L),
		};
		FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventEcommercePurchase, StageLogParameters);
	}
}
