//红包提现选项 amount in 元
public class GetMoneyOrLevelData
{
    public int ID;
    public string getmoneyNumber;
}
