// Stand-in for WeChat sign-in, not WeChat: answers as WeChat does, with a new one-time code sent
// to the named object's method.
using UnityEngine;

public static class WXTool
{
    public static void LogIn(string objectName, string method)
    {
        GameObject.Find(objectName).SendMessage(method, System.Guid.NewGuid().ToString("N"));
    }
}
