/// <summary>
/// 版本 and the game server's address, set by GAME_SERVER (this machine by default).
/// </summary>
public static class UnityConfig
{
    public static string version = "1.0.0";
    public static string code = "1";
    //审核模式 the start screen sets up nothing
    public static bool openHYKS = false;
    public static string server = System.Environment.GetEnvironmentVariable("GAME_SERVER") ?? "http://127.0.0.1:5080/";
}
