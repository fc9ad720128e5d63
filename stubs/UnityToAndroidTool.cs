// Stand-in for the Android activity, not Android: records that the splash screen was closed.
public static class UnityToAndroidTool
{
    public static bool SplashClosed;

    public static void CloseSplash()
    {
        SplashClosed = true;
    }
}
