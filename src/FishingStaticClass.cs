/*
 * Holds two static integer counters shared program-wide, starting at zero.
 */
using UnityEngine;

public static class FishingStaticClass
{
    public static int asteroidCount;
    public static int goldCount;
}
