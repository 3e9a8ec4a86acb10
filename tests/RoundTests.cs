/*
 * Round is an xUnit class fixture. It is built once for RoundTests: it plays seed 1 with the
 * three-jump script, waits 8 and collects, and every test reads that one Player's output. Units
 * pulls the digits after "ResultMoney: $" out of a result line. Other test classes reuse it,
 * together with commands, to extend or compare against the same round.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>The README's round, seed 1, played once; each test reads what one job showed in it.</summary>
public class Round
{
    // Lock the marker just after landing, hold through the charge, release at its peak; three times.
    public static readonly string[] commands =
    {
        "play", "wait 1.27", "press 540 900", "wait 1.47", "release 540 900",
        "wait 3.8", "press 540 900", "wait 1.8", "release 540 900",
        "wait 4.13", "press 540 900", "wait 1.88", "release 540 900",
    };

    /// <summary>
    /// This field initializer runs when xUnit constructs the fixture, so the child process is
    /// played once before any RoundTests test.
    /// </summary>
    public readonly Player player = new Player().Play(1, commands.Append("wait 8").Append("collect").ToArray());

    /// <summary>The reward of a result line, in height units.</summary>
    public static int Units(string result) => int.Parse(Regex.Match(result, @"ResultMoney: \$(\d+)").Groups[1].Value);
}

public class RoundTests : IClassFixture<Round>
{
    readonly Player player;

    public RoundTests(Round round) => player = round.player;

    [Fact]
    public void BootLoadsTheMainSceneAtItsMenu()
    {
        // lines[0] is the status printed at boot, before any command.
        Assert.StartsWith("MENU WAIT height 20.0", player.lines[0]);
        Assert.Contains("Money: $ 100", player.lines[0]);
        Assert.Contains("ads initialized", player.log);
    }

    [Fact]
    public void ARoundReachesTheResultScreenWithMarkersAndSavesTheBest()
    {
        var result = player.Last("ResultHeight");
        int units = Round.Units(result);
        Assert.True(units > 100);
        // Heights are shown in tenths of the units: 1234 units reads "123.4m".
        Assert.Contains("ResultHeight: " + units / 10f + "m", result);
        Assert.Contains("Earned: $" + units, result);
        Assert.Contains("Memori(Clone) at 100: 10m | Memori(Clone) at 200: 20m", result);
        // The best height is saved in units, not metres.
        Assert.Contains("HighScore\tfloat\t" + units, player.Prefs);
        // The final line adds the reward to the starting $100.
        Assert.Contains("Money: $ " + (100 + units) + " | Best: " + units / 10f + "m", player.lines[^1]);
    }

    [Fact]
    public void TheRoundsSoundsArePlayed()
    {
        Assert.Contains("played button", player.log);
        Assert.Contains("played jump", player.log);
        Assert.Contains("played big jump", player.log);
        Assert.Contains("played finish", player.log);
    }

    [Fact]
    public void AnalyticsGetTheScreenAndThePlayCount()
    {
        Assert.Contains("analytics screen main_threeJumpings", player.log);
        Assert.Contains("analytics event select_content content_type=PlayCount 0000", player.log);
    }

    [Fact]
    public void TheBubbleHidesWhileSubCameraSeesTheShadowAndShowsHigherUp()
    {
        // The status during the third charge must not list the shadow image, while the result line
        // below must.
        Assert.DoesNotContain("Shadow_img", player.Last("THIRD_JUMP CHARGING"));
        Assert.Contains("Fukidashi_img [fukidashi] | Shadow_img [shadow] | Yajirushi_img [yajirushi]", player.Last("ResultHeight"));
    }

    [Fact]
    public void SwipingUpDuringTheThirdJumpClimbsHigher()
    {
        // The steered run is the same seed and script plus a drag from y 300 to y 1800 during the
        // third jump.
        var steered = new Player().Play(1, Round.commands.Concat(new[] { "wait 1.5", "press 540 300", "release 540 1800", "wait 8" }).ToArray());

        // The steered reward is compared with the fixture's plain round.
        Assert.True(Round.Units(steered.Last("ResultHeight")) > Round.Units(player.Last("ResultHeight")));
    }
}
