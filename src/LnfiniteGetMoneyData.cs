//元宝提现选项
public class LnfiniteGetMoneyData
{
    public int ID;
    public double moneyNum;
}
