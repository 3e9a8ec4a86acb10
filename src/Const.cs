/*
 * Holds two shared string constants, NoAds and PlayCount.
 */
using UnityEngine;

public class Const
{
    public const string prefNoAds = "NoAds";
    public const string prefPlayCount = "PlayCount";
}
