// Stand-in for the game server, not the real one: HTTP on 127.0.0.1 at the port it is given (5080
// by default), accounts in memory while it runs, JSON replies {code, msg, data}; code 0 is success.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using LitJson;

public class GameServer
{
    public class Account
    {
        public string token, group, code;
        public int hb, yb, opens;
        public JsonData tasks;
    }

    public readonly Dictionary<string, Account> Accounts = new Dictionary<string, Account>();
    public readonly string Url;
    readonly HttpListener listener = new HttpListener();

    public GameServer(int port)
    {
        Url = $"http://127.0.0.1:{port}/";
        listener.Prefixes.Add(Url);
    }

    static void Main(string[] args)
    {
        GameServer server = new GameServer(args.Length > 0 ? int.Parse(args[0]) : 5080).Start();
        Console.WriteLine("game server on " + server.Url);
        Thread.Sleep(Timeout.Infinite);
    }

    public GameServer Start()
    {
        listener.Start();
        new Thread(() => { while (true) Serve(listener.GetContext()); }) { IsBackground = true }.Start();
        return this;
    }

    void Serve(HttpListenerContext context)
    {
        JsonData reply = new JsonData { ["code"] = 0, ["msg"] = "" };
        try
        {
            string body = new StreamReader(context.Request.InputStream).ReadToEnd();
            reply["data"] = Handle(context.Request.Url.AbsolutePath.Trim('/'), JsonMapper.ToObject(body));
        }
        catch (Exception e)
        {
            reply["code"] = 1;
            reply["msg"] = e.Message;
        }
        byte[] bytes = Encoding.UTF8.GetBytes(reply.ToJson());
        context.Response.ContentType = "application/json";
        context.Response.OutputStream.Write(bytes);
        context.Response.Close();
    }

    JsonData Handle(string path, JsonData request)
    {
        if (path == "Register")
        {
            Account created = new Account { token = Guid.NewGuid().ToString("N"), group = Accounts.Count % 2 == 0 ? "A" : "B", tasks = Tasks() };
            Accounts[created.token] = created;
            return User(created);
        }
        if (!Accounts.TryGetValue((string)request["token"], out Account a)) throw new Exception("账号不存在,请重新登录");
        switch (path)
        {
            case "Wxbind":
                string code = (string)request["code"];
                if (Accounts.Values.Any(o => o.code == code && o != a)) throw new Exception("该微信已绑定其他账号");
                a.code = code;
                return User(a);
            case "WxSignIn":
                return User(a);
            case "OpenApp":
                a.opens++;
                return null;
            case "GetWebConfigData":
                return new JsonData { ["Task_CommontoReceive"] = "10_20", ["HeavenWInYB_AwardNumber"] = "50_100", ["SuperHBMaxLookVideoNumber"] = 5, ["Task_DownTime"] = 60 };
            case "GetWebGameData":
                return a.tasks;
            case "AddRedhb":
                return Give(a, (int)request["num"], 0);
            case "AddIngot":
                return Give(a, 0, (int)request["num"]);
            case "AdReward":
                // A wheel ad pays double.
                return Give(a, (string)request["type"] == "wheel" ? 200 : 100, 0);
            case "ARewardSuper":
                return Give(a, 50 * (int)request["max"], 0);
        }
        throw new Exception("未知请求 " + path);
    }

    static JsonData User(Account a) => new JsonData { ["token"] = a.token, ["GROUP"] = a.group };

    static JsonData Give(Account a, int hb, int yb)
    {
        a.hb += hb;
        a.yb += yb;
        return new JsonData { ["hb"] = hb, ["yb"] = yb };
    }

    // Each new account's tasks: two video tasks (9 is the one its row never counts) and one of each play task.
    static JsonData Tasks()
    {
        JsonData tasks = new JsonData();
        tasks.SetJsonType(JsonType.Array);
        foreach ((int id, int state, int target, string message) in new[] { (1, 0, 3, "观看3次视频"), (9, 0, 1, "观看1次视频"), (2, 1, 3, "玩3次气泡红包"), (3, 2, 1, "玩1次老虎机"), (4, 3, 1, "分享1次") })
        {
            tasks.Add(new JsonData { ["ID"] = id, ["TaskState"] = state, ["isGetAward"] = false, ["currentNumber"] = 0, ["completeTargetNumber"] = target, ["taskMessage"] = message });
        }
        return tasks;
    }
}
