/// <summary>
/// Receives the GROUP member of a login reply through HttpTool.SetUser.
/// </summary>
public class UserData
{
    public string GROUP;
}
