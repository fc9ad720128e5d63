//任务 TaskState 0 is a video task, 1 to 3 play tasks
public class TaskData
{
    public int ID;
    public int TaskState;
    public bool isGetAward;
    public int currentNumber;
    public int completeTargetNumber;
    public string taskMessage;
}
