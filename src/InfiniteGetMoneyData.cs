//元宝提现选项
public class InfiniteGetMoneyData
{
    public int ID;
    /// <summary>
    /// A double here, where GetMoneyOrLevelData keeps its amount as a string.
    /// </summary>
    public double moneyNum;
}
