/*
 * A trampoline is placed at (20, 5.4, -10), and CheckTramplinePos is checked on points around it.
 * Offsets up to 4.9 on x and z land, while an offset of exactly 5 on either axis misses, so the
 * edges are excluded.
 */
using UnityEngine;
using Xunit;

[Collection("engine")]
public class TrampolineTests
{
    [Fact]
    public void TheLandingSquareIsTenWideAndItsEdgesMiss()
    {
        var trampoline = new GameObject("Trampoline").AddComponent<TrampolineBehavior>();
        trampoline.transform.position = new Vector3(20f, 5.4f, -10f);

        Assert.True(trampoline.CheckTramplinePos(new Vector3(20f, 5.4f, -10f)));
        Assert.True(trampoline.CheckTramplinePos(new Vector3(24.9f, 5.4f, -14.9f)));
        // Exactly 5 to the side already misses.
        Assert.False(trampoline.CheckTramplinePos(new Vector3(25f, 5.4f, -10f)));
        Assert.False(trampoline.CheckTramplinePos(new Vector3(20f, 5.4f, -15f)));
        Assert.False(trampoline.CheckTramplinePos(new Vector3(0f, 5.4f, -10f)));
    }
}
