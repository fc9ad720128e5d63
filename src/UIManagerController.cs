using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 界面基类: Show calls ShowPage; the ad calls every page shares.
/// </summary>
public abstract class UIManagerController : MonoBehaviour, IUIMethod
{
    public abstract void Close();
    public abstract void Refresh();
    public abstract void ShowPage();

    //IUIMethod
    public void Show()
    {
        ShowPage();
    }

    /// <summary>
    /// 插屏广告; with true the feed ad shows under the page too.
    /// </summary>
    public void UIShowInterstitial(bool showFeed)
    {
        SingletonMonoManager<ATSDKManager>.Instance.ShowInterstitial();
        if (showFeed)
        {
            SingletonMonoManager<ATSDKManager>.Instance.ShowFeed();
        }
    }

    public void UICloseFeedOrBanner()
    {
        SingletonMonoManager<ATSDKManager>.Instance.CloseFeedOrBanner();
    }

    /// <summary>
    /// True while the interstitial put over the page is still on screen; the page's buttons wait.
    /// </summary>
    public bool ISKSFeed()
    {
        return SingletonMonoManager<ATSDKManager>.Instance.IsInterstitialShowing;
    }

    //激励视频 the callback runs only when the video is watched
    public void UIShowReward(System.Action callBack)
    {
        SingletonMonoManager<ATSDKManager>.Instance.ShowRewardVideoAd(callBack);
    }

    //超级红包提示
    public void ShowSuperMessage(Text text)
    {
        text.text = string.Format("看满{0}次视频必得超级红包", SingletonMonoManager<GameDataManager>.Instance.ConfigData.SuperHBMaxLookVideoNumber);
    }
}
