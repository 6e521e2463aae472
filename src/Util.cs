/*
 * Shared helpers: a seedable random source, a modulo that stays non-negative for positive
 * divisors, queries on the active scene and the build list, a cosine ease, and fade_ overloads
 * that each add a fresh spriteRenderAdapter to the target's object and hand back the coroutine its
 * ini starts.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

public static class Util
{
    private static int seed;
    /// <summary>
    /// Unseeded until rndSeed is set, so the sequence differs from run to run.
    /// </summary>
    private static System.Random random = new System.Random();

    /// <summary>
    /// Setting the seed restarts the random sequence, so a level's randomness repeats.
    /// </summary>
    public static int rndSeed
    {
        get { return seed; }
        set
        {
            seed = value;
            random = new System.Random(value);
        }
    }

    /// <summary>
    /// The upper bound is left out; bounds given high then low are swapped.
    /// </summary>
    public static int getRandom(int min, int max)
    {
        // System.Random.Next leaves the upper bound out, and equal bounds give that bound:
        // getRandom(5, 2) runs as Next(2, 5) and yields 2, 3 or 4.
        return random.Next(System.Math.Min(min, max), System.Math.Max(min, max));
    }

    public static T selectRandom<T>(List<T> list)
    {
        // On an empty list getRandom(0, 0) gives 0, so the index throws.
        return list[getRandom(0, list.Count)];
    }

    /// <summary>
    /// Never negative: mod(-1, 6) gives 5.
    /// </summary>
    public static float mod(float a, float b)
    {
        // The added b lifts a negative remainder: mod(7, 6) gives 1 and mod(-7, 6) gives -1 + 6 =
        // 5. With a negative b the result is never positive.
        return ((a % b) + b) % b;
    }

    public static int loadedLevel()
    {
        return SceneManager.GetActiveScene().buildIndex;
    }

    public static string loadedLevelName()
    {
        return SceneManager.GetActiveScene().name;
    }

    public static int levelCount()
    {
        return SceneManager.sceneCountInBuildSettings;
    }

    public static string UppercaseFirst(string s)
    {
        if (string.IsNullOrEmpty(s)) return s;
        return char.ToUpper(s[0]) + s.Substring(1);
    }

    /// <summary>
    /// Eases 0..1 in and out along half a cosine wave.
    /// </summary>
    public static float linearToSin(float t)
    {
        // t = 0 gives 0, 0.5 gives 0.5 and 1 gives 1, with zero slope at both ends; a t outside
        // 0..1 is held at the nearest end.
        return 0.5f - 0.5f * Mathf.Cos(Mathf.Clamp01(t) * Mathf.PI);
    }

    public static Coroutine fade_(SpriteRenderer target, float to, float time)
    {
        return target.gameObject.AddComponent<spriteRenderAdapter>().ini(target, to, time);
    }

    public static Coroutine fade_(Image target, float to, float time)
    {
        return target.gameObject.AddComponent<spriteRenderAdapter>().ini(target, to, time);
    }

    public static Coroutine fade_(BlurOptimized target, float to, float time)
    {
        return target.gameObject.AddComponent<spriteRenderAdapter>().ini(target, to, time);
    }

    public static Coroutine fade_(RectTransform target, Vector3 to, float time)
    {
        return target.gameObject.AddComponent<spriteRenderAdapter>().ini(target, to, time);
    }

    public static Coroutine fade_(AudioSource target, float to, float time)
    {
        return target.gameObject.AddComponent<spriteRenderAdapter>().ini(target, to, time);
    }

    public static Coroutine fade_(TextMeshController target, float to, float time)
    {
        return target.gameObject.AddComponent<spriteRenderAdapter>().ini(target, to, time);
    }

    public static Coroutine fade_(Text target, float to, float time)
    {
        return target.gameObject.AddComponent<spriteRenderAdapter>().ini(target, to, time);
    }

    /// <summary>
    /// Fades every sprite of the object.
    /// </summary>
    public static void fade_(ShowAfterTitleCard target, float to, float time)
    {
        // GetComponentsInChildren includes the root's own sprites. No coroutine comes back, so
        // callers can't wait on these fades.
        foreach (SpriteRenderer s in target.GetComponentsInChildren<SpriteRenderer>())
        {
            fade_(s, to, time);
        }
    }
}
