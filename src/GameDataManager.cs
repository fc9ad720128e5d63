using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 游戏数据: the login, config and game data from the server, the tasks and their cooldown, the
/// toast message and the award that GetAwardPage_verify shows.
/// </summary>
public class GameDataManager : MonoBehaviour
{
    public static WXData WXData = new WXData();
    public UserData UserData = new UserData();
    public ConfigData ConfigData = new ConfigData();
    public List<TaskData> TaskData = new List<TaskData>();

    //视频任务倒计时 剩余秒数
    public int Task_CurrentTimeCD;
    private Coroutine downTimeCOR;

    //GlobalMessage 提示内容
    public string GlobalMessage;

    //确认界面关闭后 飞入动画的数量和起点
    public int HaveToReceiveHB;
    public int HaveToReceiveYB;
    public Vector3 AddHBYBStartPos;

    //确认界面数据 see GetAwardPage_verify.Refresh
    public int award_countType;
    public UIName award_ClosePage_OpenName;
    public int award_hbNum;
    public int award_ybNum;
    public bool IsAddWEBAward;
    public string award_RewardData = "";

    /// <summary>
    /// One more step on every unclaimed task of this kind.
    /// </summary>
    public void Task_AddCompleteNum(int taskState)
    {
        foreach (TaskData data in TaskData)
        {
            if (data.TaskState == taskState && !data.isGetAward)
            {
                data.currentNumber++;
            }
        }
        SingletonMonoManager<UIManagerFramework>.Instance.Refresh(UIName.TaskPage);
    }

    public void Task_SetIsGetAward(int id)
    {
        TaskData.Find(data => data.ID == id).isGetAward = true;
        SingletonMonoManager<UIManagerFramework>.Instance.Refresh(UIName.TaskPage);
    }

    //开启倒计时 counts down in game time, once a second
    public void Task_OpenDownTime()
    {
        Task_CurrentTimeCD = ConfigData.Task_DownTime;
        if (downTimeCOR != null)
        {
            StopCoroutine(downTimeCOR);
        }
        downTimeCOR = StartCoroutine(DownTime());
    }

    IEnumerator DownTime()
    {
        while (Task_CurrentTimeCD > 0)
        {
            yield return new WaitForSeconds(1);
            Task_CurrentTimeCD--;
        }
    }

    /// <summary>
    /// Stores the award, then opens and refreshes the confirm page that shows it.
    /// </summary>
    public void Award_ShowSetDataOpenPage(int countType, UIName closePageOpenName, int hb, int yb, bool isAddWEBAward)
    {
        award_countType = countType;
        award_ClosePage_OpenName = closePageOpenName;
        award_hbNum = hb;
        award_ybNum = yb;
        IsAddWEBAward = isAddWEBAward;
        SingletonMonoManager<UIManagerFramework>.Instance.ShowUI(UIName.GetAwardPage_verify);
        SingletonMonoManager<UIManagerFramework>.Instance.Refresh(UIName.GetAwardPage_verify);
    }

    public void Award_ClosePageData()
    {
        award_countType = 0;
        award_ClosePage_OpenName = UIName.NULL;
        award_hbNum = 0;
        award_ybNum = 0;
        IsAddWEBAward = false;
        award_RewardData = "";
    }
}
