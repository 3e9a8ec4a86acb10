/*
 * Runs the game's loop between a menu and a run, and keeps the player's money, three upgrade
 * levels and high score in PlayerPrefs. Start loads saved data, fills the labels, returns to the
 * menu and forces an overlay canvas. SetIsStarting applies the upgrade levels to the character,
 * then Update animates the camera in and calls PlayStart. Jumps move gameStatus forward through
 * NextStatus, Finished or Failed end the run, and the collect buttons pay out before Restart
 * returns to the menu. Offline earnings come from the minutes between a timestamp saved on pause
 * or quit and the next load or resume.
 */
using UnityEngine ;
using UnityEngine.UI ;
using System.Collections ;

public class GameMaster : MonoBehaviour {

    public enum GAME_MODE {	
		NORMAL,
		TUTORIAL
	};
    /// <summary>
    /// Run phases only move forward through NextStatus, from NONE to FINISHED; Restart and Failed
    /// set MENU, and only PlayStart leaves it.
    /// </summary>
    public enum GAME_STATUS {
        NONE,
		FIRST_JUMP ,
		SECOND_JUMP,
		THIRD_JUMP ,
		FINISHED ,	
		MENU
	} ;
    //ゲームの状態
	[SerializeField] public CharacterController characterController;	//キャラクター操作バー
    private Transform charaTransform;
	[SerializeField] public FogController fogController ;
	[SerializeField] public TrampolineBehavior tb ;	//床のスクリプト
	/// <summary>
	/// Seconds since the trampoline last moved, and the threshold for its next move; Update
	/// compares them and resets both.
	/// </summary>
	private float seconds,
		  	      nextMoveSec;

	[SerializeField] public Text modeText ;		//モードのテキスト

//--ステータス管理--
	public float[] borderPosY  = new float[] {		//ボーダーのy座標
		600f , 800f , 850f , 900f , 950f };
	private const float defaultMiniPower = 0.1f;		//default最低反発力

	/// <summary>
	/// Upgrade level bought with IncreasePower and stored as CharacterPower; SetStatus turns it
	/// into a velocity multiplier.
	/// </summary>
	private float characterPower;					//初速度
	private float updatePower = 0.01f ,				//初速度上昇率
				  updateTrampoline = 0.006f;			//最低反発力上昇率
	[SerializeField] public Text powerText ,		//初速度のテキスト
								 cPowerText;		//初速度を強化するためのテキスト
	/// <summary>
	/// Upgrade level bought with IncreasePerformance and stored as TrampolinePerformance; SetStatus
	/// turns it into the character's minimum power.
	/// </summary>
	private float trampolinePerformance;			//最低反発力
	[SerializeField] public Text performanceText ,	//最低反発力のテキスト
								 cPerformanceText ;	//最低反発力を強化するためのテキスト 
	/// <summary>
	/// Income upgrade level stored as CharacterIncome; perIncome turns it into offline earnings per
	/// minute, and a level below 1 disables offline earnings.
	/// </summary>
	private float characterIncome ,					//キャラクターの金額増加率
				  updateIncome = 1f;				//金額増加率上昇率
	[SerializeField] public Text incomeText , 		//金額増加率のテキスト
								 cIncomeText ,  	//金額増加率を強化するためのテキスト
								 perIncomeText ;	//一秒過るごとに所持金から増える金額

	[SerializeField] public int money ; 			//プレイヤーの所持金
	[SerializeField] public Text moneyText ; 		//キャラクターの所持金のテキスト
							
	[SerializeField] public GameObject FinishUI ;	//終了後のUI
	[SerializeField] public Text heightBonusText ,		//到達点による報酬
								 medalBonusText 	,	//メダルによる報酬
								 earnedMoneyText	, 	//得た金額
								 earnedX2MoneyText	,	//動画広告を見て得られる金額
								 resultMoneyText	,	//結果での得た金額
								 resultHeightText;		//結果でので到達点
	[SerializeField] public GameObject UFOBonusObj ; 	//UFOによる報酬のオブジェクト
	/// <summary>
	/// Multiplied by the collected medal count, both in the result text and in the payout.
	/// </summary>
	private int medalMoney;								//メダルの報酬単価
	[SerializeField] public GameObject BestImage ;		//ハイスコア時のUI



//--描画に関する関数群--
	public enum RenderModeStates{ CAMERA,WORLD,OVERLAY} ;	//描画の種類
	public RenderModeStates m_RenderModeStates;				//描画のフラグ
	[SerializeField] public Canvas m_Canvas ;				//キャンバスオブジェクト
	[SerializeField] public CharacterBehavior characterBehavior;//キャラクターのスクリプト
    [SerializeField] public CameraBehavior cameraBehavior ;	//カメラのスクリプト
    private bool canRestart ,				//リスタートポイントの通過フラグ
		         isStarting ;				//ゲーム中フラグ
    
    public GAME_STATUS gameStatus;			//ゲームーの状態

	public float highScoreHeight;			//ハイスコアの値を反映するための変数
    public Text highScore ;				//ハイスコアの値を表示するUI

	[SerializeField] public GameObject GageUI ,	//ゲーム中のUI
								MenuUI , 	//メニューのUI
								BonusUI	;	//角度のUI
	[SerializeField] public MedalSpawner ms;//メダルのスクリプトのスクリプト
	public GAME_MODE gameMode;				//ゲームのモード
	[SerializeField] public ButtonBehavior tutoButtonBehavior;	//チュートリアルを行うかどうか分岐させるスクリプト
	
	System.DateTime lastDateTime;			//最後にやった時間の値を反映するための変数
	/// <summary>
	/// True while offline earnings are pending; it stops the pause and quit handlers from
	/// overwriting the stored timestamp.
	/// </summary>
	bool hasIncome;							//オフラインによる獲得をしているかどうか
	[SerializeField] public GameObject incomeUI;	//オフラインで得た報酬を表示するためのUI	
	[SerializeField] public Text earnedOfflineScoreText , 	//オフラインで稼いだ金額を表示するためのUI
								 earnedOfflineMoneyText , 	//オフラインで稼いだ金額を表示するためのUI
								 earnedOfflineX2MoneyText ; //オフラインで稼いだ金額を表示するためのUI
	/// <summary>
	/// Whole minutes between the stored timestamp and the last load or resume; it multiplies
	/// perIncome.
	/// </summary>
	int passedTime ;

	// Use this for initialization
	public virtual void Start () {
        charaTransform = characterController.transform;
		nextMoveSec = Random.Range (10, 20);
		nextMoveSec = 1;
		// Reuses a SeManager already in the scene and instantiates the prefab only when none
		// exists, so the finish and button sounds always have a target.
		seManager = FindObjectOfType (typeof(SeManager)) as SeManager;
		if(!seManager){
			seManager = Instantiate(sePrefab).GetComponent<SeManager> ();
		}
		// LoadSaveData has to run before SetUI, because SetUI formats the values it loads.
		LoadSaveData();
		SetUI();
		Restart();		
		ChangeRenderMode(RenderModeStates.OVERLAY);
	}

	/// <summary>
	/// Camera intro progress from 0 to 1; Restart sets it back to 0.
	/// </summary>
	float time ;	//経過時間の値を反映するための変数
	// Update is called once per frame
	public virtual void Update () {
		if (isStarting) {
			// Progress grows by eight per second, so the intro lasts about an eighth of a second.
			// The frame that passes 1 clamps it, ends the intro and calls PlayStart exactly once.
			time += Time.deltaTime * 8f ;
			if (time > 1f) {
				time = 1f ;
				isStarting = false ;
				cameraBehavior.StartGameCamera (time);
				PlayStart () ;
			} else {
				cameraBehavior.StartGameCamera (time);
			}
		}

		// Uses the first border above the character: at y 700, index 1 gives fog 0.2, and below
		// 600 the fog is 0. At or above 950 no border matches, so the fog keeps its last value.
		if (gameStatus != GAME_STATUS.FINISHED) {
            for (int i = 0; i < borderPosY.Length; i++)
            {
                if (charaTransform.position.y < borderPosY[i])
                {
                    fogController.SetSpaceFog((float)i / borderPosY.Length);
                    break;
                }
                else
                {
                    continue;
                }
            }

            // After the first move, the trampoline moves every 10 to 19 whole seconds, because the
            // int overload of Random.Range excludes 20.
            if (seconds > nextMoveSec)
            {
                nextMoveSec = Random.Range(10, 20);
                seconds = 0f;
                tb.ChangePosNum();
            }

            seconds += Time.deltaTime;
        }

		// The offline panel replaces the menu while earnings are pending and nonzero. On any other
		// frame hasIncome is cleared, so leaving the menu, or an income level of 1 to 7 (which
		// pays 0 per minute), drops the pending earnings and lets the next pause or quit store a
		// new timestamp.
		if (gameStatus == GAME_STATUS.MENU && hasIncome && perIncome (characterIncome) * passedTime > 0) {
			incomeUI.SetActive (true);
			MenuUI.SetActive (false);
			earnedOfflineScoreText.text = "$ " + (perIncome (characterIncome)*passedTime).ToString ();
			earnedOfflineMoneyText.text = "$ " + (perIncome (characterIncome)*passedTime).ToString ();
			earnedOfflineX2MoneyText.text = "$ " + (perIncome (characterIncome) * passedTime*2).ToString ();
		} else {
			hasIncome = false;
		}
	}

	public void Finished(){
		StartCoroutine ("FinishCorutine");
	}

	/// <summary>
	/// Waits one second so the optional UFO bonus animation can play, then shows the result panel.
	/// Heights are shown as the truncated height divided by ten, so 1234.7 shows as 123.4m. The
	/// payout base is the truncated height plus the medal count times medalMoney. A destroyed UFO
	/// doubles it, and the ad option doubles it again, matching CollectMoneyButton.
	/// </summary>
	IEnumerator FinishCorutine()
	{
		if (characterBehavior.isUFODestroy) {
			BonusUI.SetActive (true);
			BonusUI.GetComponent<Animator> ().SetTrigger ("ufo");
		}
		yield return new WaitForSeconds (1.0f);
		GageUI.SetActive (false) ;
		FinishUI.SetActive (true) ;
		FinishUI.GetComponent<Animator> ().SetTrigger ("play");
		seManager.PlaySe (finishClip);
		resultHeightText.text = ((int)characterBehavior.maxHeight / 10f).ToString() + "m";
		// This amount shows only the truncated height, without medals or bonuses.
		resultMoneyText.text = "$" + ((int)characterBehavior.maxHeight).ToString ();
		// A new best is kept in the field, shown and stored under HighScore; the Save at the end
		// writes it to disk with everything else.
		if (highScoreHeight < characterBehavior.maxHeight) {
			BestImage.SetActive (true);
			highScoreHeight = characterBehavior.maxHeight;
			highScore.text = ((int)highScoreHeight / 10f).ToString () + "m";
			PlayerPrefs.SetFloat ("HighScore", highScoreHeight);
		} else {
			BestImage.SetActive (false);
		}
		heightBonusText.text = (int)characterBehavior.maxHeight / 10f + "m" ;
		medalBonusText.text = medalMoney + " x " + characterBehavior.medalNum;
		if (characterBehavior.isUFODestroy) {
			earnedMoneyText.text = "$" + (2 * ((int)characterBehavior.maxHeight + characterBehavior.medalNum * medalMoney)).ToString ();
			earnedX2MoneyText.text = "$" + (4 * ((int)characterBehavior.maxHeight + characterBehavior.medalNum * medalMoney)).ToString ();
			UFOBonusObj.SetActive (true);
		} else {
			earnedMoneyText.text = "$" + ((int)characterBehavior.maxHeight + characterBehavior.medalNum * medalMoney).ToString ();
			earnedX2MoneyText.text = "$" + (2*((int)characterBehavior.maxHeight + characterBehavior.medalNum * medalMoney)).ToString ();
			UFOBonusObj.SetActive (false) ;
		}
		canRestart = true;
		PlayerPrefs.Save ();
	}

	/// <summary>
	/// Pays the same amount the finish panel showed. With a base of 560, a plain collect gives 560,
	/// or 1120 when the UFO was destroyed, and the ad choice doubles either amount. Restart then
	/// returns to the menu.
	/// </summary>
	public void CollectMoneyButton(bool isAds)
	{
		int x = 1;
		if (isAds) {
			x = 2;
		}
		if(characterBehavior.isUFODestroy)
		{
			money += x*2*((int)characterBehavior.maxHeight + characterBehavior.medalNum * medalMoney);
		}else{
			money += x*((int)characterBehavior.maxHeight + characterBehavior.medalNum * medalMoney);
		}
		moneyText.text = "$ " + money.ToString() ;
		PlayerPrefs.SetInt ("PlayerMoney", money) ;
		Restart ();
	}

	/// <summary>
	/// Pays perIncome times the pending minutes, doubled for the ad choice; at income level 8 (1
	/// per minute), 90 minutes pays 90 or 180. Clearing hasIncome stops Update from reopening the
	/// offline panel.
	/// </summary>
	public void CollectIncomeButton(bool isAds)
	{
		if (isAds) {
			money += perIncome (characterIncome) * passedTime * 2;
		} else {
			money += perIncome (characterIncome) * passedTime ;
		}

		moneyText.text = "$ " + money.ToString() ;
		PlayerPrefs.SetInt ("PlayerMoney", money) ;
		hasIncome = false;
		incomeUI.SetActive (false);
		MenuUI.SetActive (true);
	}

	/// <summary>
	/// Puts every panel back into the menu state, respawns the character and resets the intro
	/// timer, so the next SetIsStarting starts a fresh intro.
	/// </summary>
	public void Restart(){
		gameStatus = GAME_STATUS.MENU ;
		characterBehavior.Respawn ();
		FinishUI.SetActive (false);
		canRestart = false;
		GageUI.SetActive (false);
		MenuUI.SetActive (true);
		BonusUI.SetActive (false);
		FailedUI.SetActive (false) ;
		time = 0f ;
		ss.Reset () ;
		ss.InstantiateStars (highScoreHeight);
		ms.ResetSpawner ();
		// PlayStart increments the play count, so an interstitial is offered at counts 0, 3, 6 and
		// so on. ShowInterstitial does nothing under NoAds or when no ad is loaded.
		if (PlayerPrefs.GetInt (Const.prefPlayCount, 0) % 3 == 0) {
			GoogleMobileAdManager.ShowInterstitial ();
		}
	}

	/// <summary>
	/// Starts the camera intro that Update plays, and applies the current upgrade levels before the
	/// run begins.
	/// </summary>
	public void SetIsStarting()
	{
		isStarting = true;
		MenuUI.SetActive (false);
		SetStatus();
	}

	/// <summary>
	/// Setting NONE lets NextStatus advance the run from the first jump; the play count stored here
	/// drives the interstitial check in Restart.
	/// </summary>
	public void PlayStart(){
		if (gameMode == GAME_MODE.TUTORIAL) {
			characterBehavior.isTutorial = true;
		} else {
			characterBehavior.isTutorial = false;
		}
		gameStatus = GAME_STATUS.NONE;
		characterBehavior.StartMove();
		GageUI.SetActive (true);
		PlayerPrefs.SetInt (Const.prefPlayCount,PlayerPrefs.GetInt (Const.prefPlayCount,0) + 1 );
	}

	/// <summary>
	/// Each call moves one phase forward; FINISHED and MENU have no case, so they stay unchanged.
	/// </summary>
	public void NextStatus(){
		switch(gameStatus){
            case GAME_STATUS.NONE:
				gameStatus = GAME_STATUS.FIRST_JUMP;
				break;
            case GAME_STATUS.FIRST_JUMP:
				gameStatus = GAME_STATUS.SECOND_JUMP;
				break;
            case GAME_STATUS.SECOND_JUMP:
				gameStatus = GAME_STATUS.THIRD_JUMP;
				break;
            case GAME_STATUS.THIRD_JUMP:
				gameStatus = GAME_STATUS.FINISHED;
				break;
		}
	}

	public void ChangeMode(){

		modeText.text = "Mode " + ms.modeChange ();
	}

	/// <summary>
	/// Buys one level when money covers the cost at the current level. At level 1 the cost is 100,
	/// so the starting 100 buys level 2 and leaves 0, and the next price shown is 150.
	/// </summary>
	public void IncreasePower(){
		if (money >= nextValue (characterPower)) {
			money -= nextValue (characterPower);
			PlayerPrefs.SetInt ("PlayerMoney", money);
			moneyText.text = "$ " + money.ToString ();
			characterPower += 1;
			PlayerPrefs.SetFloat ("CharacterPower", characterPower);
			powerText.text = characterPower.ToString ();
			cPowerText.text = "$" + nextValue (characterPower).ToString ();
			PlayerPrefs.Save ();
		}
	}

	/// <summary>
	/// Follows the same purchase flow as IncreasePower, for the trampoline level.
	/// </summary>
	public void IncreasePerformance(){
		if(money >= nextValue(trampolinePerformance)) {
			money -= nextValue(trampolinePerformance);
			PlayerPrefs.SetInt ("PlayerMoney", money);
			moneyText.text = "$ " + money .ToString();
			trampolinePerformance += 1;
			PlayerPrefs.SetFloat ("TrampolinePerformance", trampolinePerformance);
			performanceText.text = trampolinePerformance.ToString ();
			cPerformanceText.text="$" + nextValue(trampolinePerformance).ToString ();
			PlayerPrefs.Save ();
		}
	}

	/// <summary>
	/// Follows the same purchase flow, for the income level, and also refreshes the per-minute
	/// income label.
	/// </summary>
	public void IncreseIncome(){
		if (money >= nextValue(characterIncome)) {
			money -= nextValue (characterIncome);
			PlayerPrefs.SetInt ("PlayerMoney", money);
			moneyText.text = "$ " + money .ToString();
			characterIncome += 1;
			PlayerPrefs.SetFloat ("CharacterIncome", characterIncome);
			incomeText.text = characterIncome.ToString ();
			cIncomeText.text = "$" + nextValue (characterIncome).ToString ();
			perIncomeText.text = perIncome (characterIncome).ToString ();
			PlayerPrefs.Save ();
		}
	}

	/// <summary>
	/// The price is 50 per level, plus 600 times (2^((val+1)/10) − 1), plus 20000 times (2^(val/50)
	/// − 1). Both exponents use integer division, so the extra terms step up only every 10 and
	/// every 50 levels. Level 1 costs 100, 9 costs 1100, 49 costs 21100 and 50 costs 41150.
	/// </summary>
	int nextValue(float val){
		return 50 * (int)(val + 1) + (int)(600 * (-1 + Mathf.Pow (2, (int)(val + 1) / 10))) + (int)(20000 * (-1 + Mathf.Pow (2, (int)val / 50)));
	}

	/// <summary>
	/// Takes 1.5 times the next level's price, divides it by 1440 and truncates. Levels 1 to 7 give
	/// 0 (level 7: 450 × 1.5 / 1440 ≈ 0.47), and level 8 gives 1.
	/// </summary>
	int perIncome(float income){
		return (int)(nextValue (income + 1) * 1.5f / 1440f);
	}

	/// <summary>
	/// A missing PlayerMoney key marks a first run and seeds 100 money and level 1 for each
	/// upgrade. Without a saved high score, the field keeps its current value.
	/// </summary>
	void LoadSaveData(){
		if (!PlayerPrefs.HasKey ("PlayerMoney")) {
			PlayerPrefs.SetInt ("PlayerMoney", 100);
			PlayerPrefs.SetFloat ("CharacterPower", 1);
			PlayerPrefs.SetFloat ("TrampolinePerformance", 1);
			PlayerPrefs.SetFloat ("CharacterIncome", 1);
		}
		highScoreHeight = PlayerPrefs.GetFloat ("HighScore", highScoreHeight);
		money = PlayerPrefs.GetInt ("PlayerMoney");
		characterPower = PlayerPrefs.GetFloat("CharacterPower") ;
		trampolinePerformance = PlayerPrefs.GetFloat("TrampolinePerformance") ;
		characterIncome = PlayerPrefs.GetFloat("CharacterIncome") ;

		// The timestamp is a DateTime.ToBinary value stored as a string; passedTime is the number
		// of whole minutes since then.
		if (PlayerPrefs.HasKey ("LastLoginDate") && (int)characterIncome > 0) {
			hasIncome = true;
			string lastTime = PlayerPrefs.GetString ("LastLoginDate");
			System.DateTime todayDate = System.DateTime.Now;
			System.DateTime pasteDate = System.DateTime.FromBinary(System.Convert.ToInt64(lastTime));
			passedTime = (int)todayDate.Subtract (pasteDate).TotalMinutes;
		}

	}

	/// <summary>
	/// Shows each upgrade's current level beside the price of its next level.
	/// </summary>
	void SetUI(){
		highScore.text = ((int)highScoreHeight / 10f).ToString () + "m";
		moneyText.text = "$ " + money.ToString() ;
		powerText.text = characterPower.ToString() ;
		performanceText.text = trampolinePerformance.ToString() ;
		incomeText.text = characterIncome.ToString () ;
		cPowerText.text = "$" + nextValue(characterPower).ToString() ;
		cPerformanceText.text = "$" + nextValue(trampolinePerformance).ToString() ;
		cIncomeText.text = "$" + nextValue(characterIncome).ToString() ;
		perIncomeText.text = perIncome(characterIncome).ToString ();
	
	}

	/// <summary>
	/// At level 1, power gives a velocity multiplier of 1.01 and the trampoline gives a minimum
	/// power of 0.106; each further level adds 0.01 or 0.006.
	/// </summary>
	void SetStatus(){
		characterBehavior.velocityMultiply = 1 + updatePower * characterPower;
		characterBehavior.minimumPower = defaultMiniPower + updateTrampoline * trampolinePerformance;
	}

	/// <summary>
	/// On pause, stores the current time unless earnings are pending, so the older timestamp keeps
	/// counting. On resume, recomputes the pending minutes by the same rule as LoadSaveData.
	/// </summary>
	void OnApplicationPause(bool pauseStatus){
		if(pauseStatus){
			if (hasIncome) {
				return;
			}
			lastDateTime = System.DateTime.Now;
			PlayerPrefs.SetString("LastLoginDate",lastDateTime.ToBinary().ToString());

		}else if(!pauseStatus){
			if (!PlayerPrefs.HasKey ("LastLoginDate")) {
				
			} else if ((int)PlayerPrefs.GetFloat ("CharacterIncome") <= 0) {
				
			} else {
				Debug.Log ("Income!");
				hasIncome = true;
				string lastTime = PlayerPrefs.GetString ("LastLoginDate");
				System.DateTime todayDate = System.DateTime.Now;
				System.DateTime pasteDate = System.DateTime.FromBinary(System.Convert.ToInt64(lastTime));
				passedTime = (int)todayDate.Subtract (pasteDate).TotalMinutes;
			}
		}
	}

	/// <summary>
	/// Stores the quit time by the same rule as pausing.
	/// </summary>
	void OnApplicationQuit(){
		if (hasIncome) {
			return;
		}
		lastDateTime = System.DateTime.Now;
		PlayerPrefs.SetString("LastLoginDate",lastDateTime.ToBinary().ToString());
	}

	public StarSpawner ss ;
	/// <summary>
	/// Toggles the mode that PlayStart reads and passes the new state to
	/// tutoButtonBehavior.SwitchImage.
	/// </summary>
	public void SwitchTutorial()
	{
		if (gameMode == GAME_MODE.TUTORIAL) {
			gameMode = GAME_MODE.NORMAL;
			tutoButtonBehavior.SwitchImage (false);
		} else {
			gameMode = GAME_MODE.TUTORIAL;
			tutoButtonBehavior.SwitchImage (true);
		}
	}

	/// <summary>
	/// Sets the canvas render mode and records the choice in m_RenderModeStates.
	/// </summary>
	public void ChangeRenderMode(RenderModeStates s){
		switch(s){
			case RenderModeStates.CAMERA :
				m_Canvas.renderMode = RenderMode.ScreenSpaceCamera;
				m_RenderModeStates = RenderModeStates.CAMERA;
				break ;
			case RenderModeStates.WORLD:
				m_Canvas.renderMode = RenderMode.WorldSpace;
				m_RenderModeStates = RenderModeStates.WORLD;
				break ;
			case RenderModeStates.OVERLAY:
				m_Canvas.renderMode = RenderMode.ScreenSpaceOverlay ;
				m_RenderModeStates = RenderModeStates.OVERLAY;
				break ;
		}
	}

	public SeManager seManager ;	//効果音のフォルダのスクリプト
	public GameObject sePrefab ;	//効果音のプレファブ
	public AudioClip finishClip ;	//終了音

	public void PlayButtonSe(){
		seManager.Button () ;
	}

	[SerializeField] public GameObject FailedUI ;
	/// <summary>
	/// Ends a run without a payout: the status returns to MENU at once, and the failed panel stays
	/// up until Restart hides it.
	/// </summary>
	public void Failed()
	{
		gameStatus = GAME_STATUS.MENU;
		GageUI.SetActive (false);
		FailedUI.SetActive (true) ;
		canRestart = true;
	}

}
