/// <summary>
/// 时间工具
/// </summary>
public static class MyTool
{
    //秒 -> "mm:ss"
    public static string Time_GetMinuSec(int seconds)
    {
        // Minutes are not capped at 59: 3725 seconds gives "62:05".
        return string.Format("{0:D2}:{1:D2}", seconds / 60, seconds % 60);
    }

    //秒 -> 本地日期时间
    public static string Time_SecondsToDate(long seconds)
    {
        // Converted to the local time zone of the machine running it.
        return System.DateTimeOffset.FromUnixTimeSeconds(seconds).LocalDateTime.ToString("yyyy-MM-dd HH:mm:ss");
    }
}
