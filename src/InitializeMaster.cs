/*
 * On Awake, loads the main_threeJumpings scene; ChangeFPS turns off vSync so the target frame rate
 * applies.
 */
using UnityEngine ;
using UnityEngine.SceneManagement;

public class InitializeMaster : MonoBehaviour {

	void Awake()
	{        
		SceneManager.LoadScene ("main_threeJumpings");
	}

	protected void ChangeFPS(int fps)
	{
		//vSyncCountを0に設定する
		QualitySettings.vSyncCount = 0;
		//FPSを設定
		Application.targetFrameRate = fps;
	}
}
