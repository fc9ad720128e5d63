// Stand-in for the analytics SDK, not the SDK: records that analytics started and with which group.
public static class TDAAManager
{
    public static string Group;

    public static void InitTD(string group)
    {
        Group = group;
    }
}
