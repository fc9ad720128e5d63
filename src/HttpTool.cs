/*
 * Each public method builds a JsonData body and hands it to Send, which adds the stored token and
 * starts Post as a coroutine on this component, so a reply and its callback arrive frames later.
 * Post parses the reply text and passes its data member to the callback. Login replies replace
 * GameDataManager.UserData, config and game data replace ConfigData and TaskData, and Register
 * also stores the token.
 */
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// 服务器请求: each POSTs JSON with the token to UnityConfig.server + its name. A reply whose code
/// is not 0 puts its msg in the GlobalMessage toast and calls no callback.
/// </summary>
public class HttpTool : MonoBehaviour
{
    /// <summary>
    /// Looked up on each use; SingletonMonoManager makes the GameDataManager if none exists.
    /// </summary>
    private GameDataManager Data => SingletonMonoManager<GameDataManager>.Instance;

    public void OpenApp()
    {
        Send("OpenApp", new JsonData(), null);
    }

    //已有token 登入
    public void WxSignIn(System.Action callBack)
    {
        Send("WxSignIn", new JsonData(), data => SetUser(data, callBack));
    }

    //注册 保存token
    public void Register(System.Action callBack)
    {
        Send("Register", new JsonData(), data =>
        {
            // Stored before SetUser runs its callback, so every later Send carries the new token.
            GameDataManager.WXData.TOKEN = (string)data["token"];
            SetUser(data, callBack);
        });
    }

    //绑定微信code
    public void Wxbind(string code, System.Action callBack)
    {
        Send("Wxbind", new JsonData { ["code"] = code }, data => SetUser(data, callBack));
    }

    public void GetWebConfigData()
    {
        // The whole ConfigData is replaced; with no callback, callers cannot tell when it has
        // arrived.
        Send("GetWebConfigData", new JsonData(), data => Data.ConfigData = JsonMapper.ToObject<ConfigData>(data.ToJson()));
    }

    public void GetWebGameData(System.Action callBack)
    {
        Send("GetWebGameData", new JsonData(), data =>
        {
            // Replaces the whole task list, including the currentNumber counts kept on the client.
            Data.TaskData = JsonMapper.ToObject<List<TaskData>>(data.ToJson());
            callBack();
        });
    }

    public void AddRedhb(int number)
    {
        Send("AddRedhb", new JsonData { ["num"] = number }, null);
    }

    public void AddIngot(int number)
    {
        Send("AddIngot", new JsonData { ["num"] = number }, null);
    }

    //广告奖励 the server computes the amounts
    public void AdReward(string rewardData, System.Action<int, int> callBack, string type)
    {
        Send("AdReward", new JsonData { ["data"] = rewardData, ["type"] = type }, data => callBack((int)data["hb"], (int)data["yb"]));
    }

    //超级红包
    public void ARewardSuper(int maxNumber, string rewardData, System.Action<int, int> callBack, string type)
    {
        Send("ARewardSuper", new JsonData { ["max"] = maxNumber, ["data"] = rewardData, ["type"] = type }, data => callBack((int)data["hb"], (int)data["yb"]));
    }

    private void SetUser(JsonData data, System.Action callBack)
    {
        Data.UserData = JsonMapper.ToObject<UserData>(data.ToJson());
        callBack();
    }

    private void Send(string name, JsonData body, System.Action<JsonData> callBack)
    {
        // Overwrites any token key the caller put in the body.
        body["token"] = GameDataManager.WXData.TOKEN;
        StartCoroutine(Post(UnityWebRequest.Post(UnityConfig.server + name, body.ToJson(), "application/json"), callBack));
    }

    IEnumerator Post(UnityWebRequest request, System.Action<JsonData> callBack)
    {
        yield return request.SendWebRequest();
        // A transport or HTTP error leaves reply null, and the toast then shows request.error.
        JsonData reply = request.error == null ? JsonMapper.ToObject(request.downloadHandler.text) : null;
        if (reply == null || (int)reply["code"] != 0)
        {
            Data.GlobalMessage = reply == null ? request.error : (string)reply["msg"];
            SingletonMonoManager<UIManagerFramework>.Instance.ShowUI(UIName.GlobalMessage);
            yield break;
        }
        // OpenApp, AddRedhb and AddIngot pass no callback, so their reply data is dropped.
        callBack?.Invoke(reply["data"]);
    }
}
