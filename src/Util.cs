/*
 * Formats a time in seconds as minutes:seconds with two decimals; for example, 75.5 gives 1:15.50
 * and 5 gives 0:05.00.
 */
using UnityEngine;

public static class Util 
{
    public static string formatTimeFull(float time)
    {
        int min = (int)(time / 60.0f);
        float sec = time - 60 * min;

        return (min.ToString() + ":" + sec.ToString("00.00"));
    }
}
