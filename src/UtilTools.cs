/*
 * Parsing and time formatting helpers.
 */
public static class UtilTools
{
    //long转换 如果转换不了 会默认转换为def
    public static long LongParse(string value, long def = 0)
    {
        if (string.IsNullOrEmpty(value))
        {
            return def;
        }
        value = value.Trim();
        long result;
        if (long.TryParse(value, out result))
        {
            return result;
        }
        return def;
    }

    /// <summary>
    /// Seconds as "mm:ss" in total minutes (for example 3725 gives "62:05"); "00:00" at or under zero.
    /// </summary>
    public static string TimeFormatWithoutHour(int seconds)
    {
        if (seconds <= 0)
        {
            return "00:00";
        }
        return string.Format("{0:00}:{1:00}", seconds / 60, seconds % 60);
    }
}
