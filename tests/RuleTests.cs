/*
 * These tests build single components on bare GameObjects in this process. They fill fields
 * (private ones through Set) and call methods or Unity messages through Send, then check one rule
 * each. Because the tests change shared engine state such as RenderSettings and Screen, they sit
 * in the "engine" collection. The last few run the example through Player with saved prefs
 * instead.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static GameMaster.GAME_STATUS;

/// <summary>The rules the jobs rest on, on components made on their own.</summary>
[Collection("engine")]
public class RuleTests
{
    // The engine sets serialized private fields and sends private messages by reflection; so do these tests.
    static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(target, value);

    /// <summary>
    /// The lookup is limited to non-public instance methods, so a public or parameterful message
    /// would not be found and Invoke would fail.
    /// </summary>
    static void Send(object target, string message) =>
        target.GetType().GetMethod(message, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, null);

    [Fact]
    public void NextStatusGoesThroughTheThreeJumpsToFinishedAndLeavesTheMenu()
    {
        var gm = new GameObject("GameMaster").AddComponent<GameMaster>();
        // Select is lazy: NextStatus runs only when ToArray enumerates it below, five times.
        // Enumerating seen again would advance the status further.
        var seen = Enumerable.Range(0, 5).Select(i => { gm.NextStatus(); return gm.gameStatus; });

        Assert.Equal(new[] { FIRST_JUMP, SECOND_JUMP, THIRD_JUMP, FINISHED, FINISHED }, seen.ToArray());
        gm.gameStatus = MENU;
        gm.NextStatus();
        Assert.Equal(MENU, gm.gameStatus);
    }

    [Fact]
    public void CheckTargetIsOneAtTheCentreHalfWayOutAndZeroOutside()
    {
        // Before a jump sizes it the target is 0.3 high, so its centre is at 0.15.
        var cb = new GameObject("Character").AddComponent<CharacterBehavior>();

        // A centre of 0.15 scores 1. A quarter of the height, 0.075, is half way from centre to
        // edge and scores 0.5. 0.4 is above the 0.3 target and scores 0.
        cb.pivotParam = 0.15f;
        Assert.Equal(1f, cb.checkTarget(), 3);
        cb.pivotParam = 0.075f;
        Assert.Equal(0.5f, cb.checkTarget(), 3);
        cb.pivotParam = 0.4f;
        Assert.Equal(0f, cb.checkTarget());
    }

    [Fact]
    public void TheFogLevelIsTheFirstBorderAboveOverTheBorderCountAndStaysAboveTheLast()
    {
        var fog = new GameObject("FogController").AddComponent<FogController>();
        fog.time = FogController.Time.DAY;
        fog.spaceColor = new Color(1f, 1f, 1f);
        fog.cam = new GameObject("Main Camera").AddComponent<Camera>();
        // No engine loop runs here, so Start is sent by hand before any Update.
        Send(fog, "Start");
        float Level(float y)
        {
            var gm = new GameObject("GameMaster").AddComponent<GameMaster>();
            gm.fogController = fog;
            var character = new GameObject("Character").transform;
            character.position = new Vector3(0f, y, 0f);
            Set(gm, "charaTransform", character);
            // Each call builds a fresh GameMaster with the character at y and runs one Update. The
            // level is read back as the fog colour's red channel.
            gm.Update();
            return RenderSettings.fogColor.r;
        }

        // 599 gives 0, 820 gives 0.4 and 949 gives 0.8, and 2000 stays at 0.8 past the last
        // border.
        Assert.Equal(0f, Level(599f));
        Assert.Equal(0.4f, Level(820f), 3);
        Assert.Equal(0.8f, Level(949f), 3);
        Assert.Equal(0.8f, Level(2000f), 3);
    }

    [Fact]
    public void TheSpawnModeCyclesUfosComeAtLeast500HigherAndMixMedalsKeepComingBelowThem()
    {
        var ms = new GameObject("MedalSpawner").AddComponent<MedalSpawner>();
        ms.medalsParent = new GameObject("Medals");
        ms.medalObj = new GameObject("Medal");
        ms.ufoObj = new GameObject("UFO");
        ms.chObj = new GameObject("Character");
        ms.chObj.transform.position = new Vector3(0f, 5f, 0f);
        ms.mode = MedalSpawner.MODE_SPAWN.UFO;

        // Starting from UFO, modeChange returns the next mode's name each call and wraps back to
        // UFO.
        Assert.Equal(new[] { "MIX", "MEDAL", "UFO" }, new[] { ms.modeChange(), ms.modeChange(), ms.modeChange() });
        ms.SetUfosNextHeight(100f);
        Send(ms, "Update");
        // With the character at 5, a launch of 100 still puts the single spawned UFO 500 above, at
        // 505.
        Assert.Equal(505f, ms.medalsParent.transform.Cast<Transform>().Single().position.y, 3);
        ms.mode = MedalSpawner.MODE_SPAWN.MEDAL;
        ms.ResetSpawner();
        ms.SetUfosNextHeight(100f);
        // After a reset in MEDAL mode, no UFOs may spawn.
        Assert.False(ms.canUfosSpawn);

        // In MIX a launch at 400 puts the UFOs about 2446 above the character, the medals 1000.
        ms.mode = MedalSpawner.MODE_SPAWN.MIX;
        ms.chObj.transform.position = new Vector3(0f, 2000f, 0f);
        ms.SetUfosNextHeight(400f);
        Send(ms, "Update");
        // The medals land 1000 above the character at 2000, so one of the spawned children must be
        // at 3000.
        Assert.Contains(3000f, ms.medalsParent.transform.Cast<Transform>().Select(t => t.position.y));
    }

    [Fact]
    public void TheGaugeFrameAndLimitMarkerKeepToTheGaugesOwnSpaceWhenItIsMovedAndScaled()
    {
        var gauge = new GameObject("Gage", typeof(RectTransform)).AddComponent<JumpGageController>();
        gauge.transform.position = new Vector3(540f, 960f, 0f);
        gauge.transform.localScale = new Vector3(2f, 2f, 1f);
        RectTransform Rect(float y, float height)
        {
            var rect = (RectTransform)new GameObject("Image", typeof(RectTransform)).transform;
            rect.SetParent(gauge.transform);
            rect.localPosition = new Vector3(0f, y, 0f);
            rect.sizeDelta = new Vector2(40f, height);
            return rect;
        }
        // The frame rects sit at ±200 local around a 400-high bar, inside a gauge moved to (540,
        // 960) and scaled by 2. The asserts read local positions, so neither the move nor the
        // scale may leak into them.
        gauge.image_background = gauge.image_frame = gauge.image_target = Rect(0f, 400f);
        gauge.image_frame_top = Rect(200f, 0f);
        gauge.image_frame_bottom = Rect(-200f, 0f);
        gauge.image_limit = Rect(200f, 0f);
        Send(gauge, "Start");

        gauge.SetLimit(0.5f);
        gauge.SetDefJumpGage(1f);
        Send(gauge, "Update");
        Assert.Equal(0f, gauge.image_frame_top.localPosition.y, 3);
        Assert.Equal(160f, gauge.image_limit.localPosition.y, 3);
    }

    [Fact]
    public void TheBubbleFollowsTheCharacterAsSubCameraSeesIt()
    {
        var bubble = new GameObject("Fukidashi", typeof(RectTransform)).AddComponent<FukidashiBehavior>();
        foreach (var name in new[] { "Fukidashi_img", "Shadow_img", "Yajirushi_img" })
            new GameObject(name, typeof(RectTransform), typeof(Image)).transform.SetParent(bubble.transform);
        bubble.subCamera = new GameObject("SubCamera").AddComponent<Camera>();
        bubble.subCamera.orthographicSize = 25f;
        bubble.characterTransform = new GameObject("Character").transform;
        bubble.characterTransform.position = new Vector3(0f, 10f, 0f);
        // The bubble needs its three images as children and the sub camera's size before Start
        // runs.
        Send(bubble, "Start");

        Send(bubble, "Update");
        // With the sub camera at the origin and size 25, y 10 is 0.7 of the view height. On the
        // 1920-high screen that is 1344, and x 540 is the centre.
        Assert.Equal(new Vector3(540f, 1344f, 0f), bubble.transform.localPosition);
    }

    [Fact]
    public void ASecondSoundManagerPlaysItsSoundsToo()
    {
        new GameObject("SE", typeof(AudioSource), typeof(SeManager));
        var second = new GameObject("SE", typeof(AudioSource), typeof(SeManager)).GetComponent<SeManager>();

        // Record.Exception returns null only if Button throws nothing.
        Assert.Null(Record.Exception(() => second.Button()));
    }

    [Fact]
    public void TheTurnTextFollowsTheJumpAndStaysAtThreeWhenFinished()
    {
        var gauge = new GameObject("Gage").AddComponent<JumpGageController>();
        gauge.turnText = new GameObject("Turn").AddComponent<Text>();

        gauge.SetJumpTurn(SECOND_JUMP);
        Assert.Equal("2", gauge.turnText.text);
        gauge.SetJumpTurn(THIRD_JUMP);
        gauge.SetJumpTurn(FINISHED);
        // FINISHED keeps the turn at 3, and MENU resets it to 1.
        Assert.Equal("3", gauge.turnText.text);
        gauge.SetJumpTurn(MENU);
        Assert.Equal("1", gauge.turnText.text);
    }

    [Fact]
    public void OnA2To1ScreenCamerasWidenByTheExcessOver16To9()
    {
        var cam = new GameObject("Camera").AddComponent<Camera>();
        cam.orthographicSize = 10f;
        Screen.SetResolution(1080, 2160, true);
        try { new GameObject("MainController").AddComponent<MainController>(); }
        finally { Screen.SetResolution(1080, 1920, true); }

        // 2160/1080 = 2, against 16/9 ≈ 1.778, a ratio of 1.125. Size 10 becomes 11.25. The
        // finally restores 1080x1920, which the bubble's 1344 relies on.
        Assert.Equal(11.25f, cam.orthographicSize, 3);
    }

    [Fact]
    public void PricesStepUpAtLevel9AndIncomeLevel8EarnsOneAMinute()
    {
        // Play with no commands prints only the boot status.
        var player = new Player().Saved("PlayerMoney int 100", "CharacterPower float 9", "TrampolinePerformance float 1", "CharacterIncome float 8").Play(1);

        // At level 9 the power price is $1100, against $150 at level 2.
        Assert.Contains("Power: 9 | PowerPrice: $1100 | Trampoline: 1 | TrampolinePrice: $100 | Income: 8 | IncomePrice: $450 | PerMinute: 1", player.lines[0]);
    }

    [Fact]
    public void ASkinStaysLockedJustUnderItsHeight()
    {
        // 2999 units is one short of PANDA's 3000, so the skin stays locked.
        var player = new Player().Saved("HighScore float 2999").Play(1, "skin", "press 540 900", "move 440 900", "release 440 900", "wait 1", "use");

        Assert.Contains("SkinName: PANDA | UnlockHeight: 300m", player.lines[5]);
        // Assert.Contains on the array needs a line exactly equal to this text.
        Assert.Contains("use: button not shown", player.lines);
        // The skin in use stays 1.
        Assert.Contains("NowSkinID\tint\t1", player.Prefs);
    }

    [Fact]
    public void TheRestartAfterTheThirdPlayShowsAnInterstitial()
    {
        // With two plays saved, the retry here is the third play.
        var player = new Player().Saved("PlayCount int 2").Play(500, "wait 8", "play", "wait 2", "retry");

        // Exactly one log line must be the interstitial, and it must come after the play-count
        // event.
        Assert.Single(player.log.Split('\n'), l => l == "interstitial interstitial-other shown");
        Assert.True(player.log.IndexOf("interstitial interstitial-other shown") > player.log.IndexOf("PlayCount 0002"));
    }

    [Fact]
    public void WithTheNoAdsKeyNoAdIsShown()
    {
        var player = new Player().Saved("NoAds int 1").Play(1, "pause", "resume", "pause", "resume");

        // No banner or interstitial text may appear anywhere in the log.
        Assert.DoesNotContain("banner", player.log);
        Assert.DoesNotContain("interstitial", player.log);
    }
}
