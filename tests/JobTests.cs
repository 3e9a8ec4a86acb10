/*
 * These tests run the built example through Player, which starts it as a child process with a seed
 * and a script of commands. They then check the printed status lines, the saved PlayerPrefs.txt
 * and Player.log. Each test seeds saved prefs or a system language, plays one script and looks for
 * fixed text in chosen status lines. The last test instead makes a GAManager in this test process
 * and reads this process's own Player.log. For that reason the class is in the "engine"
 * collection, whose tests xUnit runs one after another rather than in parallel.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>One test a job (../shared/DESIGN.md section 6), played through the example as a player would. The purchase event
/// has no caller in the game and is sent in this process, so these are in the engine tests' collection, never beside them.</summary>
[Collection("engine")]
public class JobTests
{
    [Fact]
    public void AnUpgradeBuysALevelAndSavesItAndShortMoneyBuysNothing()
    {
        // The first status line is the boot status, and the lines read here follow "power" and
        // "trampoline". Starting from the boot's $100, power costs $100, leaving $0 at level 2
        // with the next level priced at $150. The $100 trampoline is then beyond reach, so
        // lines[1] and lines[2] must match.
        var player = new Player().Play(1, "power", "trampoline");

        Assert.Contains("Money: $ 0 | Best: 0m | Power: 2 | PowerPrice: $150 | Trampoline: 1 | TrampolinePrice: $100", player.lines[1]);
        Assert.Contains("Money: $ 0 | Best: 0m | Power: 2 | PowerPrice: $150 | Trampoline: 1 | TrampolinePrice: $100", player.lines[2]);
        // The prefs file holds name, type and value separated by tabs, the same form Player.Saved
        // writes, so this checks the bought level was kept on quit.
        Assert.Contains("PlayerMoney\tint\t0", player.Prefs);
        Assert.Contains("CharacterPower\tfloat\t2", player.Prefs);
    }

    [Fact]
    public void AMissShowsTheFailedScreenAndRetryGoesBackToTheMenu()
    {
        // Seed 500 moves the trampoline to its far position while the character is in the air.
        var player = new Player().Play(500, "wait 8", "play", "wait 2", "retry");

        // The script is wait 8, play, wait 2, retry, so the status lines read here follow "wait 2"
        // (the failed screen) and "retry" (back to the menu).
        Assert.Contains("Failed [failed]", player.lines[3]);
        Assert.Contains("played fail", player.log);
        Assert.StartsWith("MENU WAIT height 20.0", player.lines[4]);
        Assert.DoesNotContain("Failed [failed]", player.lines[4]);
    }

    [Fact]
    public void InMixModeAUfoHitDoublesTheRewardAndMedalsAreCounted()
    {
        // The saved prefs give the character power 100 and $100. "mode" switches to MIX before the
        // round, which is why lines[1] shows the mode.
        var player = new Player().Saved("PlayerMoney int 100", "CharacterPower float 100", "TrampolinePerformance float 1", "CharacterIncome float 1")
            .Play(6, "mode", "play", "wait 1.27", "press 540 900", "wait 1.47", "release 540 900", "wait 4.33", "press 540 900", "wait 1.92",
                "release 540 900", "wait 9.25", "press 540 900", "wait 1.4", "release 540 900", "wait 17");

        Assert.Contains("Mode: Mode MIX", player.lines[1]);
        var result = player.Last("ResultHeight");
        Assert.Contains("UFOBonus [ufo_bonus]", result);
        // A UFO hit doubles the reward: for example, a ResultMoney of $300 must show "Earned:
        // $600".
        Assert.Contains("Earned: $" + 2 * Round.Units(result), result);
        // The pattern needs a nonzero digit after "0 x", so at least one medal must have been
        // counted.
        Assert.Matches(@"MedalBonus: 0 x [1-9]", result);
        Assert.Contains("played ufo", player.log);
    }

    [Fact]
    public void OnAJapaneseSystemTheVideoDoublesTheReward()
    {
        // Setting language puts the value into the child's LANG and LC_ALL. The script is the
        // shared three-jump round followed by the rewarded video.
        var player = new Player { language = "ja_JP.UTF-8" }.Play(1, Round.commands.Concat(new[] { "wait 8", "video", "wait 2" }).ToArray());

        Assert.Contains("rewarded video video-android shown", player.log);
        // The expected total is the starting $100 plus twice the round's reward in units, read
        // from the last printed line.
        Assert.Contains("Money: $ " + (100 + 2 * Round.Units(player.Last("ResultHeight"))), player.lines[^1]);
    }

    [Fact]
    public void AfterAnHourAwayThePopupShowsTheEarningsAndCollectingTwiceAddsDouble()
    {
        // Income level 8 earns 1 a minute.
        var away = DateTime.Now.AddMinutes(-60.5).ToBinary();
        var player = new Player().Saved("PlayerMoney int 100", "CharacterPower float 1", "TrampolinePerformance float 1", "CharacterIncome float 8", "LastLoginDate string " + away)
            .Play(1, "offline2");

        Assert.Contains("OfflineEarned: $ 60 | OfflineMoney: $ 60 | OfflineX2Money: $ 120", player.lines[0]);
        // "offline2" collects the doubled amount: 100 + 120 = 220. The popup's text must then be
        // gone.
        Assert.Contains("Money: $ 220", player.lines[1]);
        Assert.DoesNotContain("OfflineEarned", player.lines[1]);
    }

    [Fact]
    public void TutorialModeShowsItsImageAndTheFingerHints()
    {
        var player = new Player().Play(1, "tutorial", "play", "wait 1.27");

        Assert.Contains("TutorialButton [tutorial_on]", player.lines[1]);
        Assert.Contains("TouchFinger [finger_touch]", player.lines[3]);
    }

    [Fact]
    public void ASkinUnlockedByTheBestHeightIsUsedAndSaved()
    {
        // A HighScore of 3000 units is 300m, the height PANDA needs. Dragging from x 540 to 440
        // moves to that skin before "use", so lines[5] follows the wait.
        var player = new Player().Saved("HighScore float 3000").Play(1, "skin", "press 540 900", "move 440 900", "release 440 900", "wait 1", "use");

        Assert.Contains("SkinName: PANDA", player.lines[5]);
        Assert.DoesNotContain("UnlockHeight", player.lines[5]);
        // Skin 2 is saved as the one in use.
        Assert.Contains("NowSkinID\tint\t2", player.Prefs);
    }

    [Fact]
    public void TheBannerShowsAndInterstitialsComeAtTheFirstRestartAndOnResumesAfterTheFirst()
    {
        // A shown interstitial skips the next resume; a closed one loads the next at once.
        var player = new Player().Play(1, "pause", "resume", "pause", "resume", "pause", "resume", "pause", "resume");

        Assert.Contains("banner banner-other shown", player.log);
        // Four pause/resume pairs must give exactly three interstitials.
        Assert.Equal(3, Regex.Matches(player.log, "interstitial interstitial-other shown").Count);
    }

    [Fact]
    public void TheNoAdsPurchaseEventIsLogged()
    {
        // This process's Player.log is kept between runs: only what the call writes counts.
        static string Log()
        {
            // With no log file yet, before is 0 and the whole later log counts.
            if (!File.Exists("Player.log")) return "";
            // FileShare.ReadWrite lets this reader open the file while another handle still has it
            // open for writing.
            using var reader = new StreamReader(new FileStream("Player.log", FileMode.Open, FileAccess.Read, FileShare.ReadWrite));
            return reader.ReadToEnd();
        }
        // Only the text past this length, written by the call below, is searched.
        int before = Log().Length;

        new GameObject("GAManager").AddComponent<GAManager>().GaPurchaseNoads();

        Assert.Contains("analytics event ecommerce_purchase item_id=NoAds, value=420", Log().Substring(before));
    }
}
