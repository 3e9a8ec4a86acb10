// The engine's part: builds the two scenes in code, as the engine would load them from its scene
// files, with every field that the scripts read wired as an inspector would.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

static class Scenes
{
    /// <summary>The buttons by command: the object that must be shown, and what a tap on it does.</summary>
    internal static readonly Dictionary<string, (GameObject button, Action tap)> buttons = new Dictionary<string, (GameObject, Action)>();

    /// <summary>Scene 0: the ad manager with its unit ids, and the object that loads the main scene.</summary>
    public static void Boot()
    {
        var ads = new GameObject("GoogleMobileAdManager", typeof(GoogleMobileAdManager)).GetComponent<GoogleMobileAdManager>();
        ads.ApplicationAndroidId = "app-android";
        ads.BannerOtherAdId = "banner-other";
        ads.InterstitialOtherAdId = "interstitial-other";
        ads.MovieRewardAndroidAdId = "video-android";
        new GameObject("InitializeMaster", typeof(InitializeMaster));
    }

    /// <summary>Scene 1, "main_threeJumpings". Objects are made in the order their Start must run.</summary>
    public static void ThreeJumpings()
    {
        GameMaster gm = null;
        Physics.gravity = new Vector3(0f, -29.43f, 0f);

        var mainCamera = new GameObject("Main Camera", typeof(Camera), typeof(CameraBehavior));
        var cameraBehavior = mainCamera.GetComponent<CameraBehavior>();
        mainCamera.GetComponent<Camera>().orthographicSize = 25f;
        var chara = new GameObject("Character", typeof(Rigidbody), typeof(Animator), typeof(AudioSource), typeof(CharacterBehavior), typeof(CharacterController));
        chara.transform.position = new Vector3(0f, 20f, 0f);
        var cb = chara.GetComponent<CharacterBehavior>();
        chara.GetComponent<CharacterController>().cb = cb;
        cameraBehavior.chGB = chara;
        var subCamera = Make("SubCamera", chara.transform, typeof(Camera)).GetComponent<Camera>();
        subCamera.orthographicSize = 25f;
        cb.cb = cameraBehavior;
        cb.meshTransform = Make("Mesh", chara.transform).transform;
        cb.trail = Make("Trail", chara.transform, typeof(TrailRenderer)).GetComponent<TrailRenderer>();
        cb.boosterObj = Make("Booster", chara.transform, typeof(ParticleSystem));
        cb.boosterParticle = cb.boosterObj.GetComponent<ParticleSystem>();
        cb.upParticleObject = Make("UpParticle", chara.transform, typeof(ParticleSystem));
        cb.downParticleObject = Make("DownParticle", chara.transform, typeof(ParticleSystem));
        cb.criticalParticle = Make("CriticalParticle", chara.transform, typeof(ParticleSystem));
        cb.coinGetParticle = Make("CoinGetParticle", chara.transform, typeof(ParticleSystem)).GetComponent<ParticleSystem>();
        cb.jumpClip = Clip("jump");
        cb.bigJumpClip = Clip("big jump");
        cb.ufoClip = Clip("ufo");
        cb.failClip = Clip("fail");

        new GameObject("MainController", typeof(MainController));
        var ga = new GameObject("GAManager", typeof(GAManager)).GetComponent<GAManager>();
        new GameObject("ItemMaster", typeof(ItemMaster));
        new GameObject("MovieRewardController", typeof(MovieRewardController));
        var fog = new GameObject("FogController", typeof(FogController)).GetComponent<FogController>();
        fog.dayColor = new Color(0.6f, 0.8f, 1f);
        fog.eveningColor = new Color(1f, 0.6f, 0.4f);
        fog.nightColor = new Color(0.1f, 0.1f, 0.3f);
        fog.spaceColor = new Color(0f, 0f, 0.05f);
        fog.cam = mainCamera.GetComponent<Camera>();

        // A move to the far position while the character is in the air makes it miss.
        var trampoline = new GameObject("Trampoline", typeof(TrampolineBehavior)) { tag = "Tramporine" };
        trampoline.transform.position = new Vector3(0f, 5f, 0f);
        cb.trampoline = trampoline.GetComponent<TrampolineBehavior>();
        cb.trampoline.pos = new[] { new Vector2(0f, 0f), new Vector2(0f, 2f), new Vector2(0f, -2f), new Vector2(0f, 30f) };
        cb.startTransform = new GameObject("StartPoint").transform;
        cb.startTransform.position = new Vector3(0f, 20f, 0f);
        cb.shadowTransform = new GameObject("Shadow", typeof(Renderer), typeof(CheckShadow)).transform;
        cb.gagePhysics = new GameObject("GageObject", typeof(Rigidbody)).GetComponent<Rigidbody>();

        cb.ms = new GameObject("MeasureSpawner", typeof(MeasureSpawner)).GetComponent<MeasureSpawner>();
        cb.ms.measureParent = Make("Measures", cb.ms.transform);
        cb.ms.measureChild = Make("Measure", cb.ms.transform, typeof(TextMesh));
        cb.ms.memori = Prefab(new GameObject("Memori", typeof(TextMesh)));
        cb.ms.WallObj = Prefab(new GameObject("Wall", typeof(Animator)));

        cb.medalSpawner = new GameObject("MedalSpawner", typeof(MedalSpawner)).GetComponent<MedalSpawner>();
        cb.medalSpawner.chObj = chara;
        cb.medalSpawner.medalsParent = new GameObject("Medals");
        var medal = new GameObject("Medal", typeof(Renderer), typeof(SphereCollider)) { tag = "Medal", layer = 8 };
        medal.transform.localScale = new Vector3(20f, 20f, 20f);
        cb.medalSpawner.medalObj = Prefab(medal);
        var ufo = new GameObject("UFO", typeof(Renderer), typeof(SphereCollider), typeof(UFOBehavior)) { tag = "UFO", layer = 10 };
        ufo.transform.localScale = new Vector3(20f, 20f, 20f);
        ufo.GetComponent<UFOBehavior>().particle = Make("UFOParticle", ufo.transform, typeof(ParticleSystem)).GetComponent<ParticleSystem>();
        cb.medalSpawner.ufoObj = Prefab(ufo);

        var stars = new GameObject("StarSpawner", typeof(StarSpawner)).GetComponent<StarSpawner>();
        stars.star = Prefab(new GameObject("Star", typeof(Renderer)));
        stars.star.transform.position = new Vector3(3000f, 0f, 0f);

        var canvas = UI("Canvas", null, typeof(Canvas), typeof(EtcButtonBehavior));
        var etc = canvas.GetComponent<EtcButtonBehavior>();
        var menu = UI("Menu", canvas.transform);
        var moneyText = Label("Money", menu.transform);
        var highScore = Label("Best", menu.transform);
        var powerButton = Button("power", "PowerButton", menu.transform, () => gm.IncreasePower()).transform;
        Text powerText = Label("Power", powerButton), powerPrice = Label("PowerPrice", powerButton);
        var trampolineButton = Button("trampoline", "TrampolineButton", menu.transform, () => gm.IncreasePerformance()).transform;
        Text trampolineText = Label("Trampoline", trampolineButton), trampolinePrice = Label("TrampolinePrice", trampolineButton);
        var incomeButton = Button("income", "IncomeButton", menu.transform, () => gm.IncreseIncome()).transform;
        Text incomeText = Label("Income", incomeButton), incomePrice = Label("IncomePrice", incomeButton), perMinute = Label("PerMinute", incomeButton);
        var modeText = Label("Mode", Button("mode", "ModeButton", menu.transform, () => gm.ChangeMode()).transform, "Mode UFO");
        var tutorialButton = Button("tutorial", "TutorialButton", menu.transform, () => gm.SwitchTutorial()).AddComponent<ButtonBehavior>();
        tutorialButton.onSprite = Sprite("tutorial_on");
        tutorialButton.offSprite = tutorialButton.GetComponent<Image>().sprite = Sprite("tutorial_off");

        var gage = UI("Gage", canvas.transform, typeof(JumpGageController));
        var jgc = cb.jgc = gage.GetComponent<JumpGageController>();
        jgc.image_background = Rect("Background", gage.transform, 0f, 400f);
        jgc.image_gradient = UI("Gradient", gage.transform, typeof(Image)).GetComponent<Image>();
        jgc.image_frame = Rect("Frame", gage.transform, 0f, 400f);
        jgc.image_frame_top = Rect("FrameTop", gage.transform, 200f, 0f);
        jgc.image_frame_bottom = Rect("FrameBottom", gage.transform, -200f, 0f);
        jgc.image_limit = Rect("Limit", gage.transform, 200f, 0f);
        jgc.image_pivot = Rect("Pivot", gage.transform, 200f, 0f);
        jgc.image_pivot_sh = Rect("PivotShadow", gage.transform, 200f, 0f);
        jgc.image_target = Rect("Target", gage.transform, -200f, 400f);
        jgc.turnText = Label("Turn", gage.transform, "1");

        var finish = UI("Result", canvas.transform, typeof(Animator));
        var resultHeight = Label("ResultHeight", finish.transform);
        var resultMoney = Label("ResultMoney", finish.transform);
        var heightBonus = Label("HeightBonus", finish.transform);
        var medalBonus = Label("MedalBonus", finish.transform);
        var best = Picture("BestImage", finish.transform, "best").gameObject;
        var ufoBonus = Picture("UFOBonus", finish.transform, "ufo_bonus").gameObject;
        var earned = Label("Earned", Button("collect", "CollectButton", finish.transform, () => gm.CollectMoneyButton(false)).transform);
        PlayMovieButton movie = null;
        var video = Button("video", "VideoButton", finish.transform, () => movie.PlayMovie());
        movie = video.AddComponent<PlayMovieButton>();
        var earnedX2 = Label("EarnedX2", video.transform);
        for (int i = 1; i <= 3; i++) UI("Coin" + i, finish.transform, typeof(Rigidbody), typeof(Animator), typeof(MoneyBehavior));
        finish.SetActive(false);

        var failed = Picture("Failed", canvas.transform, "failed").gameObject;
        Button("retry", "RetryButton", failed.transform, () => gm.Restart());
        failed.SetActive(false);
        var bonus = Picture("Bonus", canvas.transform, "ufo_bonus").gameObject;
        bonus.AddComponent<Animator>();
        bonus.SetActive(false);

        var income = UI("IncomePopup", canvas.transform);
        var offlineEarned = Label("OfflineEarned", income.transform);
        var offlineMoney = Label("OfflineMoney", Button("offline", "OfflineButton", income.transform, () => gm.CollectIncomeButton(false)).transform);
        var offlineX2Money = Label("OfflineX2Money", Button("offline2", "Offline2Button", income.transform, () => gm.CollectIncomeButton(true)).transform);
        income.SetActive(false);

        var skinPanel = UI("SkinPanel", canvas.transform);
        var ssb = cb.ssb = UI("SkinCarousel", skinPanel.transform, typeof(SkinSelectBehavior)).GetComponent<SkinSelectBehavior>();
        ssb.skinObjectEmpty = Prefab(UI("SkinModel", null, typeof(SkinModelBehavior)));
        ssb.character = cb.meshTransform.gameObject;
        ssb.skinNameText = Label("SkinName", skinPanel.transform);
        ssb.skinUseButton = Button("use", "UseButton", skinPanel.transform, () => ssb.MeshSelect(0));
        ssb.skinLockedButton = UI("LockedButton", skinPanel.transform, typeof(Image));
        ssb.UnlockedValueText = Label("UnlockHeight", ssb.skinLockedButton.transform);
        Button("back", "BackButton", skinPanel.transform, () => { etc.SetActiveSkinUI(false); etc.SetActiveMenuUI(true); });
        Button("skin", "SkinButton", menu.transform, () => { etc.SetActiveMenuUI(false); etc.SetActiveSkinUI(true); ssb.SetSkinLists(); });
        Button("play", "PlayButton", menu.transform, () => { gm.PlayButtonSe(); ga.GaPlayStageLog(); gm.SetIsStarting(); });
        etc.SkinUI = skinPanel;
        etc.MenuUI = menu;
        skinPanel.SetActive(false);

        // The side finger is drawn transparent until a tutorial round sets it.
        cb.tb = UI("Tutorial", canvas.transform, typeof(TutorialBehavior)).GetComponent<TutorialBehavior>();
        cb.tb.touchFinger = Picture("TouchFinger", cb.tb.transform, "finger_touch").gameObject;
        cb.tb.releaseFinger = Picture("ReleaseFinger", cb.tb.transform, "finger_release").gameObject;
        cb.tb.swipeFinger = Picture("SwipeFinger", cb.tb.transform, "finger_swipe").gameObject;
        cb.tb.sideFinger = Picture("SideFinger", cb.tb.transform, "finger_side");
        cb.tb.sideFinger.color = new Color(1f, 1f, 1f, 0f);

        var bubble = UI("Fukidashi", canvas.transform, typeof(FukidashiBehavior)).GetComponent<FukidashiBehavior>();
        Picture("Fukidashi_img", bubble.transform, "fukidashi");
        Picture("Shadow_img", bubble.transform, "shadow");
        Picture("Yajirushi_img", bubble.transform, "yajirushi");
        bubble.subCamera = subCamera;
        bubble.characterTransform = chara.transform;
        cb.shadowTransform.GetComponent<CheckShadow>().Fukidashi = bubble;

        var se = new GameObject("SE", typeof(AudioSource), typeof(SeManager));
        se.GetComponent<SeManager>().button = Clip("button");

        gm = cb.gm = new GameObject("GameMaster", typeof(GameMaster)).GetComponent<GameMaster>();
        gm.characterController = chara.GetComponent<CharacterController>();
        gm.characterBehavior = cb;
        gm.cameraBehavior = cameraBehavior;
        gm.fogController = fog;
        gm.tb = cb.trampoline;
        gm.ms = cb.medalSpawner;
        gm.ss = stars;
        gm.m_Canvas = canvas.GetComponent<Canvas>();
        gm.sePrefab = Prefab(se);
        gm.finishClip = Clip("finish");
        gm.moneyText = moneyText;
        gm.highScore = highScore;
        gm.powerText = powerText;
        gm.cPowerText = powerPrice;
        gm.performanceText = trampolineText;
        gm.cPerformanceText = trampolinePrice;
        gm.incomeText = incomeText;
        gm.cIncomeText = incomePrice;
        gm.perIncomeText = perMinute;
        gm.modeText = modeText;
        gm.tutoButtonBehavior = tutorialButton;
        gm.MenuUI = menu;
        gm.GageUI = gage;
        gm.FinishUI = finish;
        gm.resultHeightText = resultHeight;
        gm.resultMoneyText = resultMoney;
        gm.heightBonusText = heightBonus;
        gm.medalBonusText = medalBonus;
        gm.BestImage = best;
        gm.UFOBonusObj = ufoBonus;
        gm.earnedMoneyText = earned;
        gm.earnedX2MoneyText = earnedX2;
        gm.FailedUI = failed;
        gm.BonusUI = bonus;
        gm.incomeUI = income;
        gm.earnedOfflineScoreText = offlineEarned;
        gm.earnedOfflineMoneyText = offlineMoney;
        gm.earnedOfflineX2MoneyText = offlineX2Money;

        new GameObject("EventSystem", typeof(EventSystem));
    }

    static GameObject Make(string name, Transform parent, params Type[] components)
    {
        var go = new GameObject(name, components);
        if (parent) go.transform.SetParent(parent, false);
        return go;
    }

    static GameObject UI(string name, Transform parent, params Type[] components) =>
        Make(name, parent, components.Append(typeof(RectTransform)).ToArray());

    static GameObject Prefab(GameObject go)
    {
        Host.MakePrefab(go);
        return go;
    }

    static AudioClip Clip(string name) => new AudioClip { name = name };

    static Sprite Sprite(string name) => new Sprite { name = name };

    static Text Label(string name, Transform parent, string text = "")
    {
        var label = UI(name, parent, typeof(Text)).GetComponent<Text>();
        label.text = text;
        return label;
    }

    static Image Picture(string name, Transform parent, string sprite)
    {
        var image = UI(name, parent, typeof(Image)).GetComponent<Image>();
        image.sprite = Sprite(sprite);
        return image;
    }

    static GameObject Button(string command, string name, Transform parent, Action tap)
    {
        var button = UI(name, parent, typeof(Image));
        buttons[command] = (button, tap);
        return button;
    }

    static RectTransform Rect(string name, Transform parent, float y, float height)
    {
        var rect = (RectTransform)UI(name, parent).transform;
        rect.localPosition = new Vector3(0f, y, 0f);
        rect.sizeDelta = new Vector2(40f, height);
        return rect;
    }
}

/// <summary>Plays the engine's input module: a tap on a button is handled in a frame's Update.</summary>
class EventSystem : MonoBehaviour
{
    internal static Action tap;

    void Update()
    {
        var next = tap;
        tap = null;
        next?.Invoke();
    }
}
