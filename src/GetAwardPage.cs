/*
 * Offers two ways to collect a task reward. The double button plays a rewarded ad and then hands
 * over to GetAwardPage_verify. The plain collect button rolls a random amount from config and
 * passes it to GameDataManager's award setup. Both buttons ignore the click when ISKSFeed()
 * returns true.
 */
using LitJson;
using UnityEngine;
using UnityEngine.UI;

public class GetAwardPage : UIManagerController
{
    public Transform upPage;
    Vector2 startPos;

    public Button getAwardButton;
    public Button genButton;
    public Text ShowMessageText_A;

    private void Awake()
    {
        startPos = upPage.GetComponent<RectTransform>().anchoredPosition;
        getAwardButton.onClick.AddListener(() =>   //奖励翻倍
        {
            if (ISKSFeed()) return;
            // The award data is set and the confirm page opened only in the ad's completion
            // callback, so an ad that never completes grants nothing.
            SingletonMonoManager<ATSDKManager>.Instance.ShowRewardVideoAd(() =>
            {
                //弹出 点击领取界面      
                SingletonMonoManager<GameDataManager>.Instance.Award_ShowSetDataOpenPage(1, UIName.NULL, 0, 0, false);
                SingletonMonoManager<UIManagerFramework>.Instance.ShowUI(UIName.GetAwardPage_verify);
                SingletonMonoManager<UIManagerFramework>.Instance.CloseUI(UIName.GetAwardPage);
            });

        });
        genButton.onClick.AddListener(() =>   //点击领取
        {
            if (ISKSFeed()) return;
            // Config holds the range as "min_max". Random.Range on ints excludes the max, so
            // "100_200" gives 100 to 199. A missing "_" or a non-number throws.
            string[] range = SingletonMonoManager<GameDataManager>.Instance.ConfigData.Task_CommontoReceive.Split('_');
            int award = UnityEngine.Random.Range(int.Parse(range[0]), int.Parse(range[1]));
            SingletonMonoManager<GameDataManager>.Instance.Award_ShowSetDataOpenPage(0, UIName.NULL, 0, award, true);
            SingletonMonoManager<UIManagerFramework>.Instance.CloseUI(UIName.GetAwardPage);

        });
    }

    public override void Close()
    {
        // Feed or banner ads opened with the page are closed before it hides.
        UICloseFeedOrBanner();
        
        gameObject.SetActive(false);
    }

    public override void Refresh()
    {

    }
    public override void ShowPage()
    {
        ShowMessageText();
        // Showing the page also triggers an interstitial through the base class.
        UIShowInterstitial(true);
        Refresh();
    }
    public void ShowMessageText()
    {
        ShowSuperMessage(ShowMessageText_A);
    }
}
