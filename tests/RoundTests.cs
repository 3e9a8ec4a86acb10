using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class RoundTests
{
    // Lock the marker just after landing, hold through the charge, release at its peak; three times.
    static readonly string[] round =
    {
        "play", "wait 1.27", "press 540 900", "wait 1.47", "release 540 900",
        "wait 3.8", "press 540 900", "wait 1.8", "release 540 900",
        "wait 4.13", "press 540 900", "wait 1.88", "release 540 900", "wait 8",
    };

    [Fact]
    public void ARoundReachesTheResultScreenAndCollectingAddsTheReward()
    {
        var player = new Player().Play(1, round.Append("collect").ToArray());

        var result = player.Last("ResultHeight");
        int units = int.Parse(Regex.Match(result, @"ResultMoney: \$(\d+)").Groups[1].Value);
        Assert.True(units > 100);
        Assert.Contains("ResultHeight: " + units / 10f + "m", result);
        Assert.Contains("Earned: $" + units, result);
        Assert.Contains("Money: $ " + (100 + units), player.lines[^1]);
    }
}
