using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine ;
using GoogleMobileAds.Api ;
using UnityEngine.SceneManagement ;

public class GoogleMobileAdManager : MonoBehaviour {
	public static string ConfigInterstitialAndroidAdId = string.Empty ; //android用：インタースティシャルのID
	public static string ConfigInterstitialIosAdId = string.Empty ;		//iOS用：インタースティシャルのID
	public static string ConfigInterstitialOtherAdId = string.Empty ;	//その他:インタースティシャルのID
	public static string ConfigMovieRewardAndroidAdId　= string.Empty ;	//android用：動画広告のID
	public static string ConfigMovieRewardIosAdId = string.Empty ;		//iOS用：動画広告のID

	/// バナー用 AdId
	public string ApplicationAndroidId = string.Empty ;			//アプリ起動時に初期化で使うHのID
	public string ApplicationIosId  = string.Empty ;			//アプリ起動時に初期化で使うId
	public string BannerAndroidAdId  = string.Empty ;			//android用のバナー広告のID
	public string BannerIosAdId　 = string.Empty ;				//iOS用のバナー広告のID
	public string BannerOtherAdId　 = string.Empty ;			//その他のバナー広告のID
	public string BannerAdPosition = "Top";						//バナーの表示位置
	public string BannerSize = "SmartBanner";					//バナーサイズ

	/// インタースティシャル用　ID
	public string InterstitialAndroidAdId = string.Empty ;		//android用のインタースティシャル広告のID
	public string InterstitialIosAdId  = string.Empty ;			//iOS用のインタースティシャル広告のID
	public string InterstitialOtherAdId  = string.Empty ;		//その他のインタースティシャル広告のID

	/// 動画広告用ID
	public string MovieRewardAndroidAdId  = string.Empty ;		//Android用　ID
	public string MovieRewardIosAdId  = string.Empty ;			//iOS用　ID

	public BannerView bannerView;
	public static InterstitialAd interstitial;

	public static bool isDisplayInterstitial ;
	private static bool isInstance ;

	public static bool isInterstitialLoaded {get; private set;}

	private static bool isBannerHide;

	public static RewardBasedVideoAd rewardBasedVideo ;

	public	static InterstitialClosed interstitialClosedEvent ;
	public static InterstitialFailed interstitialFailedEvent;
	public static AdMovieRewardPlaying AdMovieRewardPlayingEvent;
	public static AdMovieRewardClosed AdMovieRewardClosedEvent;
	public static AdMovieRewardFailed AdMovieRewardFailedEvent;
	public static AdMovieRewardTimeOut AdMovieRewardTimeOutEvent ;

	private bool isMoviePlay = false;
	private float reLoadTime = 30f;
	private float timeOutTime = 60f;
	private GameObject loadingMovie;

	private GameObject failedPanel;
	private bool isShowingMovie = false;

	private bool isMovieLoading = false;
	private bool isBannerLoading = false;
	private bool isInsteLoading = false;
	private float movieReloadTimer;
	private float bannerReloadTimer;
	private float insteReloadTimer;

	private float timeOutTimer;
	private bool bannerLoaded = false;
	private bool isBannerHideBeforeMovie;

	public delegate void InterstitialClosed();
	public delegate void InterstitialFailed();
	public delegate void AdMovieRewardClosed();
	public delegate void AdMovieRewardPlaying();
	public delegate void AdMovieRewardFailed();
	public delegate void AdMovieRewardTimeOut();


	public static bool intervalLoad = false ;
	private float interval = 10 ;
	private float intervalTimer ;

	private void Awake()
	{
		if (!isInstance) {
			DontDestroyOnLoad (gameObject);
			isInstance = true;
		} else {
			Destroy (gameObject);
			return;
		}
			
		InitMobileAds();
		SetMovieAdId();
		rewardBasedVideo = RewardBasedVideoAd.Instance;
		rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
		rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
		rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
		rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;

		LoadMovieReward();
		if (!PlayerPrefs.HasKey ("NoAds")) {
				SetInterstitialAdId ();
				RequestInterstitial ();
				RequestBanner ();
		}
		}

	void Update()
	{
		if (isMoviePlay) {
			if (rewardBasedVideo.IsLoaded ()) {
				if (intervalLoad) {
					intervalTimer -= Time.deltaTime ;
					if (intervalTimer < 0f) {
						StartCoroutine (MoviePlay ());
						intervalLoad = false ;
						intervalTimer = interval ;
						interval = interval + interval ;
						return;
					}
				} else {
					StartCoroutine (MoviePlay ());
					intervalLoad = false ;
					return;
				}
			}
			timeOutTimer -= Time.deltaTime;
			if (timeOutTimer < 0f && !intervalLoad) {
				StartCoroutine (LoadingFailed());
			}
		}

		if (rewardBasedVideo != null && !rewardBasedVideo.IsLoaded () && !isMovieLoading && !isShowingMovie) {
			movieReloadTimer -= Time.deltaTime;
			if (movieReloadTimer <= 0f) {
				LoadMovieReward ();
				movieReloadTimer = reLoadTime;
			}
		}

		if ( bannerView != null && !bannerLoaded && !isBannerLoading) {
			bannerReloadTimer -= Time.deltaTime;
			if (bannerReloadTimer <= 0f) {
				RequestBanner ();
				bannerReloadTimer = reLoadTime;
			}
		}

		if (interstitial != null && !interstitial.IsLoaded () && !isInsteLoading) {
			insteReloadTimer -= Time.deltaTime;
			if (insteReloadTimer <= 0f) {
				RequestInterstitial ();
				insteReloadTimer = reLoadTime;
			}
		}
	}

	IEnumerator MoviePlay()
	{
		MainController.insteOK = false;
		isBannerHideBeforeMovie = isBannerHide;
		HideBanner ();
		if (loadingMovie) {
			Destroy (loadingMovie);
		}
		isMoviePlay = false ;
		isShowingMovie = true;
		yield return new WaitForSeconds (0.3f);
		rewardBasedVideo.Show ();
	}

	IEnumerator LoadingFailed()
	{
		isMoviePlay = false;
		failedPanel.SetActive (true);
		yield return new WaitForSeconds (2);
		if (loadingMovie) {
			Destroy (loadingMovie);
		}
		if (AdMovieRewardTimeOutEvent != null) {
			AdMovieRewardTimeOutEvent.Invoke ();
		}
	}

	void InitMobileAds()
	{
		#if UNITY_IOS
		string appId = ApplicationIosId ;
		#else
		string appId = ApplicationAndroidId ;
		#endif
		MobileAds.Initialize (appId);
	}

	void SetInterstitialAdId()
	{
		ConfigInterstitialAndroidAdId = InterstitialAndroidAdId;
		ConfigInterstitialIosAdId = InterstitialIosAdId;
		ConfigInterstitialOtherAdId = InterstitialOtherAdId;
	}

	void SetMovieAdId()
	{
		ConfigMovieRewardAndroidAdId = MovieRewardAndroidAdId;
		ConfigMovieRewardIosAdId = MovieRewardIosAdId;
	}

	/// <summary>
	/// 動画リワード広告を読み込む
	/// </summary>
	public void LoadMovieReward(){
		#if UNITY_IOS
		string unitId = ConfigMovieRewardIosAdId;
		#elif UNITY_EDITOR || UNITY_ANDROID
		string unitId = ConfigMovieRewardAndroidAdId;
		#else 
		string unitId = ConfigMovieRewardAndroidAdId;
		#endif
		if(unitId != string.Empty){
			rewardBasedVideo.LoadAd (createAdRequest (), unitId);
			isMovieLoading = true;
		}
	}

	/// 動画リワード　読み込み完了　通知用　ハンドラ
	void HandleRewardBasedVideoLoaded(object sender, EventArgs e)
	{
		isMovieLoading = false;
	}

	/// 動画リワード　読み込み失敗通知用　ハンドラ
	void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs e)
	{
		isMovieLoading = false;
		if (AdMovieRewardFailedEvent != null) {
			AdMovieRewardFailedEvent.Invoke ();
		}
	}

	/// 動画リワード広告再生完了時　通知用　ハンドラ
	void HandleRewardBasedVideoRewarded(object sender, EventArgs e)
	{
		isMovieLoading = false;
		if (AdMovieRewardPlayingEvent != null) {
			AdMovieRewardPlayingEvent.Invoke ();
		}
	}


	/// 動画リワード終了通知用　ハンドラ
	void HandleRewardBasedVideoClosed(object sender, EventArgs e)
	{
		isShowingMovie = false;
		if (!isBannerHideBeforeMovie) {
			ShowBanner ();
		}
		if (AdMovieRewardClosedEvent != null) {
			AdMovieRewardClosedEvent.Invoke ();
		}
	}

	/// <summary>
	/// 動画リワードは読み込まれているか
	/// </summary>
	/// <returns>読み込まれているかどうか。</returns>
	public static bool IsAdRewardLoaded()
	{
		return (rewardBasedVideo.IsLoaded());
	}


	/// <summary>
	/// 動画リワード広告を表示(広告再生開始)
	/// </summary>
	public void ShowAdRewardMovie()
	{
		isMoviePlay = true ;
		timeOutTimer = timeOutTime;
		if (loadingMovie == null) {			
			loadingMovie = Instantiate (Resources.Load<GameObject> ("MovieLoadingCanvas"));
			failedPanel = loadingMovie.transform.Find ("FailedPanel").gameObject;
			failedPanel.SetActive (false);
		}
	}
	private void RequestBanner()
	{
		#if UNITY_IOS
		string adUnitId = BannerIosAdId;
		#elif UNITY_EDITOR || UNITY_ANDROID
		string adUnitId = BannerAndroidAdId;
		#else
		string adUnitId = BannerOtherAdId;
		#endif

		if (adUnitId != string.Empty) {
			AdPosition bannerpos = AdPosition.Top;
			if (BannerAdPosition == "Bottom") {
				bannerpos = AdPosition.Bottom;
			}

			AdSize bannersize = AdSize.SmartBanner;
			if (BannerSize == "Banner") {
				bannersize = AdSize.Banner;
			}

			DestroyBanner ();
			bannerView = new BannerView (adUnitId, bannersize, bannerpos);
			bannerView.OnAdFailedToLoad += BannerFailtoLoad;
			bannerView.OnAdLoaded += BannerLoaded;
				
			isBannerLoading = true;
			bannerView.LoadAd (createAdRequest ());
		}
	}

	void BannerFailtoLoad(object sender, AdFailedToLoadEventArgs args)
	{
		isBannerLoading = false;
		bannerLoaded = false;
	}

	void BannerLoaded(object sender, EventArgs args)
	{
		isBannerLoading = false;
		bannerLoaded = true;
	}

	/// 広告読み込み
	private void RequestInterstitial()
	{
		#if UNITY_IOS
		string adUnitId = ConfigInterstitialIosAdId;
		#elif UNITY_EDITOR || UNITY_ANDROID
		string adUnitId = ConfigInterstitialAndroidAdId;
		#else
		string adUnitId = ConfigInterstitialOtherAdId;
		#endif
		if (interstitial != null) {
			interstitial.Destroy ();
		}

		if (adUnitId != string.Empty) {
			isInterstitialLoaded = false;
			// Initialize an InterstitialAd.
			interstitial = new InterstitialAd (adUnitId);
			interstitial.OnAdFailedToLoad += HandleOnAdFailedToLoad;
			interstitial.OnAdClosed += HandleInterstitialClosed;

			interstitial.OnAdLoaded += HandleInterstitialLoaded;
		
			// Create an empty ad request.
			isInsteLoading = true;
			interstitial.LoadAd (createAdRequest());
		}
	}

	public static bool IsInterstitialLoad()
	{
		return isInterstitialLoaded;
	}


	void HandleInterstitialClosed(object sender, EventArgs e)
	{
		isDisplayInterstitial = false ;
		RequestInterstitial ();
		if (interstitialClosedEvent != null) {
			interstitialClosedEvent ();
		}
	}

	void HandleOnAdFailedToLoad(object sender, EventArgs e)
	{
		isInsteLoading = false;
		isDisplayInterstitial = false ;
		if (interstitialFailedEvent != null) {
			interstitialFailedEvent ();
		}
	}


	/// 広告読み込み完了
	private void HandleInterstitialLoaded(object sender, EventArgs e)
	{
		isInsteLoading = false;
		isInterstitialLoaded = true;
	}

	/// <summary>
	/// Create an ad request.
	/// </summary>
	private static AdRequest createAdRequest()
	{
		return new AdRequest.Builder().Build();
	}

	/// バナー広告剥がす
	public void DestroyBanner(){
		if (bannerView != null) {
			bannerView.Destroy ();
		}
	}

	/// バナー広告を非表示する
	public void HideBanner(){
		if (bannerView != null && !isBannerHide) {
			bannerView.Hide ();
			isBannerHide = true;
		}
	}

	/// バナー広告を表示する
	public void ShowBanner(){
		if (PlayerPrefs.HasKey ("NoAds")) {
			return;
		}
		if (bannerView != null && isBannerHide) {
			bannerView.Show ();
			isBannerHide = false;
		}
	}

	/// 広告を表示する
	public static void ShowInterstitial(){
		if (PlayerPrefs.HasKey ("NoAds")) {
			return;
		}
		if (interstitial == null) {
			return;
		}
		if(interstitial.IsLoaded()){
			MainController.insteOK = false ;
			isDisplayInterstitial = true;
			interstitial.Show();
		}
	}

}
