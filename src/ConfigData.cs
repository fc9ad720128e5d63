//服务器配置 ranges are "min_max"
public class ConfigData
{
    public string Task_CommontoReceive;
    public string HeavenWInYB_AwardNumber;
    public int SuperHBMaxLookVideoNumber;
    public int Task_DownTime;
}
