/*
 * Fills one withdrawal-record row with the record's time, formatted by MyTool.Time_SecondsToDate,
 * plus its amount and status text.
 */
using UnityEngine;
using UnityEngine.UI;

public class AWithdrawRecord : MonoBehaviour
{

    //记录列表项
    public Text showTime;
    public Text showMoneyNum;
    public Text showState;
    
    public void SetShowBody(WithdrawRecordData data)
    {
        showTime.text = MyTool.Time_SecondsToDate(data.time);
        showMoneyNum.text = data.amount.ToString();
        showState.text = data.desc;
    }



}
