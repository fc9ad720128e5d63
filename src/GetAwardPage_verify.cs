/*
 * Confirms an award and hands it over to the fly-in animations. Refresh picks the source by
 * award_countType. Type 0 uses amounts already held in GameDataManager and may report them to the
 * server. Types 1 to 3 request the amounts through HttpTool, with RefreshGetAwardPage_verify as
 * the callback. That callback shows the red-packet and ingot counts and stores them as
 * HaveToReceiveHB/YB. Close reads those values to decide which animation pages to open, then opens
 * any follow-up page.
 */
using UnityEngine;
using UnityEngine.UI;

public class GetAwardPage_verify : UIManagerController
{
    public Button querenButton;

    public Text redPage_Text;
    public Text Lgont_Text;
    public GameObject red_obj;
    public GameObject Lgont_obj;
    public GameObject coupon_obj;
    public Text couponText;

    private void Awake()
    {
        querenButton.onClick.AddListener(() =>
        {
            if (ISKSFeed()) return;
            SingletonMonoManager<UIManagerFramework>.Instance.CloseUI(UIName.GetAwardPage_verify);
        });
    }

    /// <summary>
    /// hb counts red packets and yb counts ingots; a value of 0 or less hides that row. For
    /// example, hb 50 and yb 0 shows only "x50". Both values are stored even when zero, so Close
    /// knows which animations to skip.
    /// </summary>
    public void RefreshGetAwardPage_verify(int hb, int yb)
    {
        if (yb > 0)
        {
            Lgont_obj.SetActive(true);
            Lgont_Text.text = "x" + yb;
        }
        else
        {
            Lgont_obj.SetActive(false);
        }
        if (hb > 0)
        {
            red_obj.SetActive(true);
            redPage_Text.text = "x" + hb;
        }
        else
        {
            red_obj.SetActive(false);
        }

        SingletonMonoManager<GameDataManager>.Instance.HaveToReceiveHB = hb;
        SingletonMonoManager<GameDataManager>.Instance.HaveToReceiveYB = yb;
    }


    #region 界面控制

    public override void Close()
    {
        // Stored before the animation pages open, because HBADDAnimator reads this position as its
        // starting point.
        SingletonMonoManager<GameDataManager>.Instance.AddHBYBStartPos = querenButton.GetComponent<RectTransform>().position;

        if (SingletonMonoManager<GameDataManager>.Instance.HaveToReceiveHB > 0)
        {
            SingletonMonoManager<UIManagerFramework>.Instance.ShowUI(UIName.HBADDAnimator);
        }
        if (SingletonMonoManager<GameDataManager>.Instance.HaveToReceiveYB > 0)
        {
            SingletonMonoManager<UIManagerFramework>.Instance.ShowUI(UIName.YBADDAnimator);
        }

        SingletonMonoManager<UIManagerFramework>.Instance.Refresh(UIName.WithdrawDeposit);
        UICloseFeedOrBanner();
        // The follow-up page name is read before Award_ClosePageData runs on the award data.
        if (SingletonMonoManager<GameDataManager>.Instance.award_ClosePage_OpenName != UIName.NULL)
        {
            SingletonMonoManager<UIManagerFramework>.Instance.ShowUI(SingletonMonoManager<GameDataManager>.Instance.award_ClosePage_OpenName);
        }
        SingletonMonoManager<GameDataManager>.Instance.Award_ClosePageData();
        gameObject.SetActive(false);
    }

    public override void Refresh()
    {
        if (SingletonMonoManager<GameDataManager>.Instance.award_countType == 0)   //0代表普通完成任务  1代表红包雨x2
        {
            // Type 0 shows the stored amounts at once. The HttpTool calls below only report them,
            // and only when IsAddWEBAward is set.
            RefreshGetAwardPage_verify(SingletonMonoManager<GameDataManager>.Instance.award_hbNum, SingletonMonoManager<GameDataManager>.Instance.award_ybNum);
            if (SingletonMonoManager<GameDataManager>.Instance.IsAddWEBAward)
            {
                if (SingletonMonoManager<GameDataManager>.Instance.award_hbNum > 0)
                {
                    SingletonMonoManager<HttpTool>.Instance.AddRedhb(SingletonMonoManager<GameDataManager>.Instance.award_hbNum);
                }
                if (SingletonMonoManager<GameDataManager>.Instance.award_ybNum > 0)
                {
                    SingletonMonoManager<HttpTool>.Instance.AddIngot(SingletonMonoManager<GameDataManager>.Instance.award_ybNum);
                }
            }
        }
        else if (SingletonMonoManager<GameDataManager>.Instance.award_countType == 1)   //0代表普通完成任务  1代表红包雨x2
        {
            // Types 1 to 3 show nothing until the HttpTool request calls
            // RefreshGetAwardPage_verify with the granted amounts. Type 2 tags the request
            // "wheel", and type 3 also passes the configured SuperHBMaxLookVideoNumber. Any other
            // type leaves the page as it was.
            SingletonMonoManager<HttpTool>.Instance.AdReward(SingletonMonoManager<GameDataManager>.Instance.award_RewardData, RefreshGetAwardPage_verify, "");
        }
        else if (SingletonMonoManager<GameDataManager>.Instance.award_countType == 2)   //0代表普通完成任务  1代表红包雨x2
        {
            SingletonMonoManager<HttpTool>.Instance.AdReward(SingletonMonoManager<GameDataManager>.Instance.award_RewardData, RefreshGetAwardPage_verify, "wheel");
        }
        else if (SingletonMonoManager<GameDataManager>.Instance.award_countType == 3)   //0代表普通完成任务  1代表红包雨x2
        {
            SingletonMonoManager<HttpTool>.Instance.ARewardSuper(SingletonMonoManager<GameDataManager>.Instance.ConfigData.SuperHBMaxLookVideoNumber, SingletonMonoManager<GameDataManager>.Instance.award_RewardData, RefreshGetAwardPage_verify, "");
        }

    }

    public override void ShowPage()
    {
        UIShowInterstitial(true);
    }
    #endregion

}
