/*
 * Runs the first scene's login and loading. Awake publishes StartLoadScene through
 * callBackLoadScene and pings the server when a WeChat token exists. Start shows the WeChat login
 * when no token is stored; otherwise it signs in and continues into StartLoadScene. StartLoadScene
 * initialises the ad SDK, requests config and game data, and starts the async load of
 * nextSceneName once the game data arrives.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LoadPage : MonoBehaviour
{
    //首页界面版本和代码
    public Text version;
    public Text code;

    //微信登入
    public Button WXLoginButton;
    public GameObject wxLogin;
    public GameObject loadProgress;

    //用户协议
    public Button UserAgreementButton;
    public Button PrivacyPolicyButton;

    //上一次加载进度
    private float progressValue;

    [Tooltip("下个场景的名字")]
    public string nextSceneName = "GameScene";

    public Image slider;

    private AsyncOperation async;

    public static System.Action callBackLoadScene;

    private void Awake()
    {
        // All Debug logging is switched off from here on, including the Debug.Log in
        // WxCallBackCode.
        Debug.unityLogger.logEnabled = false;
        callBackLoadScene = StartLoadScene;
        if (!string.IsNullOrEmpty(GameDataManager.WXData.TOKEN))
        {
            SingletonMonoManager<HttpTool>.Instance.OpenApp();
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        // With openHYKS set, Start does nothing more: no buttons are wired, no version is shown
        // and no sign-in starts.
        if (UnityConfig.openHYKS)
        {
            return;
        }

        UnityToAndroidTool.CloseSplash();
        UserAgreementButton.onClick.AddListener(() =>
        {
            SingletonMonoManager<UIManagerFramework>.Instance.ShowUI(UIName.UserAgreement);
        });
        PrivacyPolicyButton.onClick.AddListener(() =>
        {
            SingletonMonoManager<UIManagerFramework>.Instance.ShowUI(UIName.PrivacyPolicy);
        });
        WXLoginButton.onClick.AddListener(() =>
        {
            // The GameObject name and this method name are passed as strings for the login result.
            // Renaming either breaks the callback.
            WXTool.LogIn(transform.name, "WxCallBackCode");
        });

        version.text = "Version :" + UnityConfig.version;
        code.text = "code :" + UnityConfig.code;

        if (string.IsNullOrEmpty(GameDataManager.WXData.TOKEN))
        {
            wxLogin.SetActive(true);
            loadProgress.SetActive(false);
        }
        else
        {
            SingletonMonoManager<HttpTool>.Instance.WxSignIn(StartLoadScene);
        }
    }
    //展示新的登入界面  账号名称登入  或者微信登入
    public void WxCallBackCode(string code)
    {
        Debug.Log("WEB_WX_拉起微信 CODE :" + code);
        GameDataManager.WXData.WXCode = code;//拉取微信成功 开始注册
        SingletonMonoManager<HttpTool>.Instance.Register(() =>
        {    //登录是否有账户
            // Registration runs first; binding the WeChat code then continues into StartLoadScene.
            SingletonMonoManager<HttpTool>.Instance.Wxbind(code, StartLoadScene);//没有账户注册 成功开始登入进入游戏
        });
    }
    /// <summary>
    /// 触发开始登入数据  加载游戏
    /// </summary>
    public void StartLoadScene()
    {
        SingletonMonoManager<ATSDKManager>.Instance.Init();//SDK 初始化
        SingletonMonoManager<HttpTool>.Instance.GetWebConfigData();//获取ConfigData
        // The scene starts loading only in this callback, after the game data has arrived.
        SingletonMonoManager<HttpTool>.Instance.GetWebGameData(() =>
        {
            wxLogin.SetActive(false);
            loadProgress.SetActive(true);
            StartCoroutine("LoadScene");//开始下载场景 
        });
        // Runs right after the requests are issued rather than in the callback, so it reads
        // whatever group UserData holds at that moment.
        TDAAManager.InitTD(SingletonMonoManager<GameDataManager>.Instance.UserData.GROUP);
    }

    IEnumerator LoadScene()
    {
        async = SceneManager.LoadSceneAsync(nextSceneName);
        // With activation held back, Unity stops the reported progress at 0.9, so that value marks
        // the load as ready.
        async.allowSceneActivation = false;

        while (!async.isDone)
        {
            // Below 0.9 the raw value fills the bar; for example, 0.45 shows 45%. From 0.9 the bar
            // jumps to full and activation is allowed, which lets isDone become true.
            if (async.progress < 0.9f)
            {
                progressValue = async.progress;
            }
            else
            {
                progressValue = 1.0f;
            }
            slider.fillAmount = progressValue;
            if (progressValue >= 0.9)
            {
                async.allowSceneActivation = true;
            }
            yield return null;
        }
    }
}
