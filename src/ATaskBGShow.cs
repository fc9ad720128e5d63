/*
 * Runs one row of the task list. SetATaskData reads a task's state, award flag and progress, fills
 * the row through ShowTaskUI, picks the button sprite and binds a single click action through
 * TaskButtonAddAction. Video tasks (TaskState 0) share one cooldown held in GameDataManager. While
 * that cooldown is above zero, DownTime and the ShowDownTime coroutine keep the button disabled
 * and show the remaining time. For other states the button either sends the player to the page
 * where the task is done or claims the finished task and opens the award page.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A类 Show Task
/// </summary>
public class ATaskBGShow : MonoBehaviour
{

    public Button taskButton;
    public Text buttonText; //按钮内文字
    public Text taskMessage;//任务内容描述文字
    public Image taskProgress;
    public Text progressText;//任务目标进度文字
    public GameObject downTimeObj;
    public Text downTimeText;//任务准备倒计时

    /// <summary>
    /// Handle of the running countdown, kept so DownTime can stop an earlier loop before it starts
    /// a new one.
    /// </summary>
    private Coroutine taskCOR;

    /// <summary>
    /// Each branch sets the label, sprite and click action it needs on the same button. A later
    /// call replaces the action bound by an earlier one.
    /// </summary>
    public void SetATaskData(TaskData data)
    {
        if (data.TaskState == 0)    //观看视频
        {
            // Task ID 9 is a video-state task whose button never plays an ad. A claimed one shows
            // the collected sprite and is disabled. An unclaimed one gets an action that returns
            // at once.
            if (data.ID == 9)
            {
                if (data.isGetAward)
                {
                    ShowTaskUI(data.currentNumber, data.completeTargetNumber, "已完成", data.taskMessage, data.ID);
                    taskButton.transform.GetComponent<Image>().sprite = Resources.Load<Sprite>("Task/IsGeted");
                    taskButton.enabled = false;
                }
                else
                {
                    ShowTaskUI(data.currentNumber, data.completeTargetNumber, "去完成", data.taskMessage, data.ID);
                    taskButton.transform.GetComponent<Image>().sprite = Resources.Load<Sprite>("Task/GoComponent");
                    TaskButtonAddAction(() => {  //界面不操作 直接返回游戏
                        return;
                    });
                }
            }
            else
            {
                if (data.isGetAward)
                {
                    ShowTaskUI(data.currentNumber, data.completeTargetNumber, "已完成", data.taskMessage, data.ID);
                    taskButton.transform.GetComponent<Image>().sprite = Resources.Load<Sprite>("Task/IsGeted");
                    taskButton.enabled = false;
                }
                else
                {

                    // Runs before the row is filled, so a cooldown that is already running
                    // disables the button and shows the timer as soon as the row appears.
                    DownTime();
                    ShowTaskUI(data.currentNumber, data.completeTargetNumber, "领取", data.taskMessage, data.ID);
                    taskButton.transform.GetComponent<Image>().sprite = Resources.Load<Sprite>("Task/Get");
                    TaskButtonAddAction(() => {  //观看视频  刷新ui  开启倒计时
                        // The watch that would reach the target is counted and claimed without
                        // showing an ad. For example, currentNumber 4 and completeTargetNumber 5
                        // gives 4 + 1 >= 5, so the count is added and the award flag set.
                        if (data.currentNumber + 1 >= data.completeTargetNumber)
                        {
                            SingletonMonoManager<GameDataManager>.Instance.Task_AddCompleteNum(data.TaskState);
                            SingletonMonoManager<GameDataManager>.Instance.Task_SetIsGetAward(data.ID);
                            return;
                        }
                        // Below the target, progress is counted only in the ad's completion
                        // callback. That callback also starts the shared cooldown, restarts this
                        // row's countdown display and opens the award page.
                        SingletonMonoManager<ATSDKManager>.Instance.ShowRewardVideoAd(() =>
                        {
                            SingletonMonoManager<GameDataManager>.Instance.Task_AddCompleteNum(data.TaskState);
                            SingletonMonoManager<GameDataManager>.Instance.Task_OpenDownTime();

                            DownTime();
                            SingletonMonoManager<GameDataManager>.Instance.Award_ShowSetDataOpenPage(1, UIName.NULL, 0, 0, true);

                        });
                    });
                }
            }
        }
        else            //领取奖励
        {
            // For states other than 0 the row does not advance progress itself; it either routes
            // the player or claims the reward.
            if (data.isGetAward)
            {
                taskButton.enabled = false;
                ShowTaskUI(data.currentNumber, data.completeTargetNumber, "已领取", data.taskMessage, data.ID);
                taskButton.transform.GetComponent<Image>().sprite = Resources.Load<Sprite>("Task/IsGeted");
            }
            else
            {

                // Re-enabled explicitly because other branches and DownTime disable this same
                // button, and the method can run again on the same row.
                taskButton.enabled = true;
                if (data.currentNumber < data.completeTargetNumber)
                {   //未完成跳转界面
                    ShowTaskUI(data.currentNumber, data.completeTargetNumber, "去完成", data.taskMessage, data.ID);
                    taskButton.transform.GetComponent<Image>().sprite = Resources.Load<Sprite>("Task/GoComponent");
                    // TaskPage is closed before the target page opens. State 3 only closes it, and
                    // any state not listed makes the click do nothing.
                    TaskButtonAddAction(() => {   //跳转界面
                        switch (data.TaskState)
                        {
                            case 1://连续游玩 三次开启气泡红包
                                SingletonMonoManager<UIManagerFramework>.Instance.CloseUI(UIName.TaskPage);
                                SingletonMonoManager<UIManagerFramework>.Instance.ShowUI(UIName.BubbleRedPage);
                                break;
                            case 2://打1次老虎机
                                SingletonMonoManager<UIManagerFramework>.Instance.CloseUI(UIName.TaskPage);
                                SingletonMonoManager<UIManagerFramework>.Instance.ShowUI(UIName.LuckySlyderAdventures);
                                break;
                            case 3://分享 
                                SingletonMonoManager<UIManagerFramework>.Instance.CloseUI(UIName.TaskPage);
                                break;
                               
                        }
                    });
                }
                else
                {   //已完成 领取
                    // Progress has reached the target, so the click marks the task as claimed and
                    // then opens GetAwardPage.
                    ShowTaskUI(data.currentNumber, data.completeTargetNumber, "领取", data.taskMessage, data.ID);
                    taskButton.transform.GetComponent<Image>().sprite = Resources.Load<Sprite>("Task/Get");
                    TaskButtonAddAction(() => {
                        SingletonMonoManager<GameDataManager>.Instance.Task_SetIsGetAward(data.ID);
                        SingletonMonoManager<UIManagerFramework>.Instance.ShowUI(UIName.GetAwardPage);
                    });
                }
            }
        }
    }

    public void ShowTaskUI(int currentNum, int targetNum, string buttonName, string message, int ID)
    {
        // Fill ratio of the progress bar; for example, 3 of 5 gives 0.6. The float cast keeps 3/5
        // from truncating to 0 in integer division.
        taskProgress.fillAmount = (float)currentNum / targetNum;
        progressText.text = string.Format("{0}/{1}", currentNum, targetNum);
        buttonText.text = "";
        taskMessage.text = message;
    }



    /// <summary>
    /// 按钮添加事件 
    /// </summary>
    /// <param name="ac"></param>
    public void TaskButtonAddAction(System.Action ac)
    {
        // Clearing first keeps only the newest action bound, so repeated SetATaskData calls don't
        // stack handlers. RemoveAllListeners leaves listeners set in the Inspector in place.
        taskButton.onClick.RemoveAllListeners();
        taskButton.onClick.AddListener(() => { ac(); });
    }


    /// <summary>
    /// TaskPage  任务界面倒计时 是否需要开启
    /// </summary>
    public void DownTime()
    {
        // Nothing starts while TaskPage is hidden, so the countdown only runs for a visible task
        // list.
        if (!SingletonMonoManager<UIManagerFramework>.Instance.GetUIPageIsShow(UIName.TaskPage)) return;
        if (SingletonMonoManager<GameDataManager>.Instance.Task_CurrentTimeCD > 0)
        {
            taskButton.enabled = false;
            downTimeObj.SetActive(true);//显示重置时间控件
            // A countdown already running on this row is stopped, so only one loop drives the button.
            if (taskCOR != null) StopCoroutine(taskCOR);
            taskCOR = StartCoroutine(ShowDownTime());
        }
        else
        {
            downTimeObj.SetActive(false);
            taskButton.enabled = true;//按钮可用 
        }
    }

    IEnumerator ShowDownTime()
    {
        while (true)
        {
            // Once the shared cooldown reaches zero, the button and the timer object are restored
            // and the stored coroutine is stopped.
            if (SingletonMonoManager<GameDataManager>.Instance.Task_CurrentTimeCD <= 0)
            {//剩余时间小于等于0 
                taskButton.enabled = true;
                downTimeObj.SetActive(false);
                if (taskCOR != null)
                {
                    StopCoroutine(taskCOR);
                }
            }
            // Keeps no time of its own: each pass reads the remaining seconds from GameDataManager
            // and reformats them with MyTool.Time_GetMinuSec, once a second.
            downTimeText.text = MyTool.Time_GetMinuSec(SingletonMonoManager<GameDataManager>.Instance.Task_CurrentTimeCD) ;

            yield return new WaitForSeconds(1);
        }
    }
}
