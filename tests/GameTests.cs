using System.Net;
using System.Net.Sockets;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

// The stand-in engine is one world: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    /// <summary>
    /// Started once for the class on a free loopback port; the constructor points the game at its
    /// Url.
    /// </summary>
    static readonly GameServer Server = new GameServer(FreePort()).Start();
    static GameDataManager Data => SingletonMonoManager<GameDataManager>.Instance;
    static UIManagerFramework UI => SingletonMonoManager<UIManagerFramework>.Instance;

    public GameTests()
    {
        // xUnit makes a new instance per test, so this clears the engine world and resets the
        // server address, openHYKS, the saved token and the TDAA group before every test.
        Engine.Reset();
        UnityConfig.server = Server.Url;
        UnityConfig.openHYKS = false;
        GameDataManager.WXData.TOKEN = "";
        TDAAManager.Group = null;
    }

    static int FreePort()
    {
        // Port 0 lets the operating system pick an unused port, which is read back and released
        // for the server to use.
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    static void Play(float seconds)
    {
        // Runs seconds times 30 frames, so Play(0.5f) is 15 frames and Play(1) is 30; a fractional
        // count rounds up because the loop runs while i is below it.
        for (int i = 0; i < seconds * 30; i++) Engine.Frame(1 / 30f);
    }

    static LoadPage Launch()
    {
        // Pages go under a new root named Canvas, where the tests' Find paths, such as the one in
        // Shown, start.
        LoadPage page = Make<LoadPage>(new GameObject("Canvas").transform);
        Play(0.1f);
        return page;
    }

    static GameServer.Account LogIn()
    {
        // After half a second of frames, the token the game saved is the key under which the
        // server holds the new account.
        Launch().WXLoginButton.onClick.Invoke();
        Play(0.5f);
        return Server.Accounts[GameDataManager.WXData.TOKEN];
    }

    /// <summary>
    /// Loads the prefab named after the type, so Make&lt;LoadPage&gt; loads LoadPage, and returns
    /// that component of the copy.
    /// </summary>
    static T Make<T>(Transform parent) => Object.Instantiate(Resources.Load<GameObject>(typeof(T).Name), parent).GetComponent<T>();

    static T Show<T>(UIName name) => UI.ShowUI(name).GetComponent<T>();

    /// <summary>
    /// Reads a named Text on the GetAwardPage_verify copy under Canvas, such as redPage_Text, which
    /// the tests expect in the form x100.
    /// </summary>
    static string Shown(string field) => GameObject.Find("Canvas/GetAwardPage_verify(Clone)/" + field).GetComponent<Text>().text;

    [Fact]
    public void FirstLaunchLogsInThroughWeChatAndLoadsGameScene()
    {
        LoadPage page = Launch();
        Assert.Equal(("Version :1.0.0", "code :1"), (page.version.text, page.code.text));
        Assert.True(page.wxLogin.activeSelf);
        Assert.False(page.loadProgress.activeSelf);
        page.WXLoginButton.onClick.Invoke();
        Play(0.5f);
        // The server account behind the saved token must hold the code the game got from sign-in,
        // and its group, the ad SDK setup, the config, five tasks and the move to GameScene all
        // follow from this one sign-in.
        GameServer.Account account = Server.Accounts[GameDataManager.WXData.TOKEN];
        Assert.Equal(GameDataManager.WXData.WXCode, account.code);
        Assert.Equal(account.group, TDAAManager.Group);
        Assert.True(SingletonMonoManager<ATSDKManager>.Instance.IsInit);
        Assert.Equal("10_20", Data.ConfigData.Task_CommontoReceive);
        Assert.Equal(5, Data.TaskData.Count);
        Assert.True(page.loadProgress.activeSelf);
        Assert.Equal("GameScene", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void LaterLaunchSignsInWithTheSavedToken()
    {
        GameServer.Account account = LogIn();
        // The constructor does not run again here, so the second launch still has the first
        // sign-in's token, and the server counts exactly one open.
        Engine.Reset();
        Launch();
        Play(0.5f);
        Assert.Equal(1, account.opens);
        Assert.Equal(account.group, Data.UserData.GROUP);
        Assert.Equal("GameScene", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void UnknownSavedTokenShowsTheServersMessageAndLoadsNothing()
    {
        // No account has this token, so the server's message must show in the toast and the scene
        // must stay at the stub's start scene.
        GameDataManager.WXData.TOKEN = "nobody";
        Launch();
        Play(0.5f);
        Assert.Equal("账号不存在,请重新登录", GameObject.Find("Canvas/GlobalMessage(Clone)/shwoMessageText").GetComponent<Text>().text);
        Assert.Equal("LoadScene", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void StartScreenLinksOpenTheirPagesUnlessOpenHYKS()
    {
        LoadPage page = Launch();
        page.UserAgreementButton.onClick.Invoke();
        page.PrivacyPolicyButton.onClick.Invoke();
        Assert.True(UI.GetUIPageIsShow(UIName.UserAgreement) && UI.GetUIPageIsShow(UIName.PrivacyPolicy));

        Engine.Reset();
        // With openHYKS on, the link opens nothing, the version text stays empty and the WeChat
        // press saves no token.
        UnityConfig.openHYKS = true;
        page = Launch();
        page.UserAgreementButton.onClick.Invoke();
        page.WXLoginButton.onClick.Invoke();
        Play(0.5f);
        Assert.False(UI.GetUIPageIsShow(UIName.UserAgreement));
        Assert.Equal("", page.version.text);
        Assert.Equal("", GameDataManager.WXData.TOKEN);
    }

    [Fact]
    public void VideoTaskWatchesTheAdStartsTheCooldownAndConfirmsTheServersAmount()
    {
        LogIn();
        UI.ShowUI(UIName.Navigation);
        ATaskBGShow row = Make<ATaskBGShow>(UI.ShowUI(UIName.TaskPage).transform);
        TaskData task = Data.TaskData.Find(t => t.ID == 1);
        row.SetATaskData(task);
        row.taskButton.onClick.Invoke();
        Assert.Equal(1, task.currentNumber);
        // One press counts a step, starts a 60-second cooldown shown as 01:00 and disables the
        // button.
        Assert.Equal("01:00", row.downTimeText.text);
        Assert.False(row.taskButton.enabled);
        Play(0.1f);
        Assert.Equal("x100", Shown("redPage_Text"));
        Play(30);
        // At 30 s the countdown reads 00:30; at 62 s, past its end, it reads 00:00 with the button
        // back and the countdown hidden.
        Assert.Equal("00:30", row.downTimeText.text);
        Play(32);
        Assert.Equal("00:00", row.downTimeText.text);
        Assert.True(row.taskButton.enabled);
        Assert.False(row.downTimeObj.activeSelf);

        // The last step is claimed at once, with no ad and no cooldown.
        task.currentNumber = 2;
        row.SetATaskData(task);
        row.taskButton.onClick.Invoke();
        Assert.Equal((3, true, 0), (task.currentNumber, task.isGetAward, Data.Task_CurrentTimeCD));
        row.SetATaskData(task);
        Assert.False(row.taskButton.enabled);
    }

    [Fact]
    public void VideoTaskCountsNothingWithoutAReadyAd()
    {
        ATaskBGShow row = Make<ATaskBGShow>(UI.ShowUI(UIName.TaskPage).transform);
        // Built by hand without signing in, so no ad is ready and the press must change nothing.
        TaskData task = new TaskData { ID = 1, completeTargetNumber = 3 };
        Data.TaskData.Add(task);
        row.SetATaskData(task);
        row.taskButton.onClick.Invoke();
        Assert.Equal((0, 0), (task.currentNumber, Data.Task_CurrentTimeCD));
        Assert.False(UI.GetUIPageIsShow(UIName.GetAwardPage_verify));
    }

    [Fact]
    public void PlayTasksJumpBelowTheirTargetAndAreClaimedAtIt()
    {
        LogIn();
        ATaskBGShow row = Make<ATaskBGShow>(UI.ShowUI(UIName.TaskPage).transform);
        TaskData nine = Data.TaskData.Find(t => t.ID == 9);
        row.SetATaskData(nine);
        row.taskButton.onClick.Invoke();
        Assert.Equal((0, false), (nine.currentNumber, nine.isGetAward));
        Assert.False(UI.GetUIPageIsShow(UIName.GetAwardPage_verify));

        // Tasks 2 and 3 open their game pages; task 4 leaves the task page hidden. Progress stays
        // at 0 of the target, 3 for task 2 and 1 for the others.
        foreach ((int id, UIName page) in new[] { (2, UIName.BubbleRedPage), (3, UIName.LuckySlyderAdventures), (4, UIName.TaskPage) })
        {
            UI.ShowUI(UIName.TaskPage);
            row.SetATaskData(Data.TaskData.Find(t => t.ID == id));
            row.taskButton.onClick.Invoke();
            Assert.Equal(id != 4, UI.GetUIPageIsShow(page));
            Assert.Equal("0/" + (id == 2 ? 3 : 1), row.progressText.text);
        }

        TaskData play = Data.TaskData.Find(t => t.ID == 2);
        // At its target of 3 the task is claimed through the award page, and the rebuilt row keeps
        // its button off.
        play.currentNumber = 3;
        row.SetATaskData(play);
        row.taskButton.onClick.Invoke();
        Assert.True(play.isGetAward);
        Assert.True(UI.GetUIPageIsShow(UIName.GetAwardPage));
        row.SetATaskData(play);
        Assert.False(row.taskButton.enabled);
    }

    [Fact]
    public void WithdrawRecordShowsDateAmountAndState()
    {
        AWithdrawRecord row = Make<AWithdrawRecord>(new GameObject("list").transform);
        // 31579200 s is 365 days plus 12 hours after the Unix epoch, noon on 1 January 1971 in
        // UTC; only the date is checked.
        row.SetShowBody(new WithdrawRecordData { time = 31579200, amount = 0.3, desc = "已到账" });
        Assert.StartsWith("1971-01-01 ", row.showTime.text);
        Assert.Equal(("0.3", "已到账"), (row.showMoneyNum.text, row.showState.text));
    }

    [Fact]
    public void LockedAccountStopsGameTime()
    {
        Data.ConfigData.Task_DownTime = 60;
        // Three seconds after AbnormalAccount opens, the time scale is 0, the 60-second cooldown
        // has not moved and neither has the bubble.
        Data.Task_OpenDownTime();
        BubbleEnvelopesMove bubble = Make<BubbleEnvelopesMove>(new GameObject("page").transform);
        UI.ShowUI(UIName.AbnormalAccount);
        Play(3);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(60, Data.Task_CurrentTimeCD);
        Assert.Equal(Vector2.zero, bubble.GetComponent<RectTransform>().anchoredPosition);
    }

    [Fact]
    public void BubbleDriftsAt40UnitsASecondToPointsInTheUpperScreen()
    {
        BubbleEnvelopesMove bubble = Make<BubbleEnvelopesMove>(new GameObject("page").transform);
        Play(1);
        // The bubble covers 40 units from the origin in one second of frames, within 0.1.
        Assert.InRange(bubble.GetComponent<RectTransform>().anchoredPosition.magnitude, 39.9f, 40.1f);
        for (int i = 0; i < 100; i++)
        {
            Vector2 target = bubble.GetTargetPos();
            Assert.InRange(target.x, 0, 1079);
            // Targets span the stub's 1080-wide screen and heights from 1920 / 3.4, about 564.7,
            // up to 1920.
            Assert.InRange(target.y, 1920 / 3.4f, 1920);
        }
    }

    [Fact]
    public void AwardPageDoublesThroughTheAdOrReceivesAnIngotRoll()
    {
        GameServer.Account account = LogIn();
        GetAwardPage page = Show<GetAwardPage>(UIName.GetAwardPage);
        // A press before 3 s does nothing; after 3.1 s it closes the page and the server adds 10
        // to 19 ingots, which the confirmation page shows.
        page.genButton.onClick.Invoke();
        Assert.False(UI.GetUIPageIsShow(UIName.GetAwardPage_verify));
        Play(3.1f);
        page.genButton.onClick.Invoke();
        Play(0.1f);
        Assert.False(UI.GetUIPageIsShow(UIName.GetAwardPage));
        Assert.InRange(account.yb, 10, 19);
        Assert.Equal("x" + account.yb, Shown("Lgont_Text"));

        UI.ShowUI(UIName.GetAwardPage);
        Play(3.1f);
        page.getAwardButton.onClick.Invoke();
        Play(0.1f);
        Assert.Equal("x100", Shown("redPage_Text"));
        Assert.Equal(100, account.hb);
    }

    [Fact]
    public void ConfirmPageAddsOnlyWhenAskedAndClosingFliesInAndOpensTheNextPage()
    {
        GameServer.Account account = LogIn();
        UI.ShowUI(UIName.Navigation);
        // The first call only shows x7: the final 450 is 200 from the second call plus 250 from
        // the third.
        Data.Award_ShowSetDataOpenPage(0, UIName.NULL, 7, 0, false);
        Assert.Equal("x7", Shown("redPage_Text"));
        Data.Award_ShowSetDataOpenPage(2, UIName.NULL, 0, 0, false);
        Play(0.1f);
        Assert.Equal("x200", Shown("redPage_Text"));
        Data.Award_ShowSetDataOpenPage(3, UIName.HeavenWInYB, 0, 0, false);
        Play(0.1f);
        Assert.Equal("x250", Shown("redPage_Text"));
        Assert.Equal(450, account.hb);

        Play(3.1f);
        // Closing starts the flying animation, opens the page the third call named and clears the
        // pending page to NULL.
        GameObject.Find("Canvas/GetAwardPage_verify(Clone)/querenButton").GetComponent<Button>().onClick.Invoke();
        Assert.False(UI.GetUIPageIsShow(UIName.GetAwardPage_verify));
        Assert.True(UI.GetUIPageIsShow(UIName.HBADDAnimator) && UI.GetUIPageIsShow(UIName.HeavenWInYB));
        Assert.Equal(UIName.NULL, Data.award_ClosePage_OpenName);
    }

    [Fact]
    public void ToastHidesAfterTwoSecondsAndANewMessageRestartsThem()
    {
        Data.GlobalMessage = "a";
        UI.ShowUI(UIName.GlobalMessage);
        Play(1.5f);
        // The second message comes 1.5 s after the first; the toast is still up 3 s after the
        // first show and gone 2.1 s after the second.
        Data.GlobalMessage = "b";
        GlobalMessage toast = Show<GlobalMessage>(UIName.GlobalMessage);
        Play(1.5f);
        Assert.True(UI.GetUIPageIsShow(UIName.GlobalMessage));
        Assert.Equal("b", toast.shwoMessageText.text);
        Play(0.6f);
        Assert.False(UI.GetUIPageIsShow(UIName.GlobalMessage));
    }

    [Fact]
    public void RedPacketFliesFromTheStartToTheNavigationIconFadingAfterHalfway()
    {
        UI.ShowUI(UIName.Navigation);
        Vector3 icon = GameObject.Find("Canvas/Navigation(Clone)/NavigationUP/RedPage").transform.position;
        Data.HaveToReceiveHB = 5;
        Data.AddHBYBStartPos = new Vector3(100, 100, 0);
        HBADDAnimator fly = Show<HBADDAnimator>(UIName.HBADDAnimator);
        Assert.Equal("+ 5", fly.showT.text);
        // MaxDir must match the start-to-icon distance to two decimals; after 20 s the packet is
        // within 0.1 of the icon with its image transparent.
        Assert.Equal(Vector3.Distance(Data.AddHBYBStartPos, icon), fly.MaxDir, 2);
        Play(0.5f);
        Assert.True(fly.showT.color.a > 1);
        Play(20);
        Assert.True(Vector3.Distance(fly.thisRect.position, icon) <= 0.1f);
        Assert.Equal(0, fly.showI.color.a);
    }

    [Fact]
    public void HeavenWinIngotPageConfirmsItsRolledAmount()
    {
        GameServer.Account account = LogIn();
        HeavenWInYB page = Show<HeavenWInYB>(UIName.HeavenWInYB);
        Play(3.1f);
        // After 3.1 s the button closes the page and the server adds 50 to 99 ingots.
        page.getButton.onClick.Invoke();
        Play(0.1f);
        Assert.False(UI.GetUIPageIsShow(UIName.HeavenWInYB));
        Assert.InRange(account.yb, 50, 99);
        Assert.Equal("x" + account.yb, Shown("Lgont_Text"));
    }

    [Fact]
    public void WithdrawMessageCodePicksItsButton()
    {
        LogIn();
        GetMoneyMessageBG.message = "提现失败";
        GetMoneyMessageBG.code = "200006";
        // Codes 200006 and an unknown 999999 show only kenow, which closes the page; 200018 shows
        // only the other button, which closes it and brings the confirmation with x100.
        GetMoneyMessageBG page = Show<GetMoneyMessageBG>(UIName.GetMoneyMessageBG);
        Assert.Equal((true, false), (page.kenow.gameObject.activeSelf, page.button.gameObject.activeSelf));
        Assert.Equal("提现失败", page.message_Text.text);
        GetMoneyMessageBG.code = "999999";
        UI.ShowUI(UIName.GetMoneyMessageBG);
        Assert.Equal((true, false), (page.kenow.gameObject.activeSelf, page.button.gameObject.activeSelf));
        page.kenow.onClick.Invoke();
        Assert.False(UI.GetUIPageIsShow(UIName.GetMoneyMessageBG));

        GetMoneyMessageBG.code = "200018";
        UI.ShowUI(UIName.GetMoneyMessageBG);
        Assert.Equal((false, true), (page.kenow.gameObject.activeSelf, page.button.gameObject.activeSelf));
        page.button.onClick.Invoke();
        Play(0.1f);
        Assert.False(UI.GetUIPageIsShow(UIName.GetMoneyMessageBG));
        Assert.Equal("x100", Shown("redPage_Text"));
    }

    [Fact]
    public void WithdrawOptionsShowTheirAmountsAndKeepOneSelected()
    {
        Transform list = new GameObject("list").transform;
        ToggleGroup group = list.gameObject.AddComponent<ToggleGroup>();
        int picked = 0;
        WDIngotMoney ingot = Make<WDIngotMoney>(list);
        ingot.SetShowState(new InfiniteGetMoneyData { ID = 1, moneyNum = 0.5 }, group, id => picked = id, true);
        WDRedMoney red = Make<WDRedMoney>(list);
        red.SetShowState(new GetMoneyOrLevelData { ID = 2, getmoneyNumber = "0.3" }, false, group, id => picked = id);
        WDRedMoney withdrawn = Make<WDRedMoney>(list);
        withdrawn.SetShowState(new GetMoneyOrLevelData { ID = 3, getmoneyNumber = "1" }, true, group, id => picked = id);
        Assert.Equal(("0.5元", 1, "-3000"), (ingot.moneyNumber.text, picked, red.redNumber.text));

        // Turning the red option on turns the ingot option off through the shared group and
        // reports ID 2; the option passed true has no toggle and shows its completed state.
        red.toggleButton.isOn = true;
        Assert.Equal((2, false, false), (picked, ingot.toggleButton.isOn, ingot.selectedState.activeSelf));
        Assert.True(red.selectedState.activeSelf);
        Assert.True(withdrawn.toggleButton == null && withdrawn.completeState.activeSelf);
    }
}
