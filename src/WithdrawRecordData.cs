//提现记录 time in seconds
public class WithdrawRecordData
{
    public long time;
    public double amount;
    public string desc;
}
