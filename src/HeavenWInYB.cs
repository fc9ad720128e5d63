/*
 * Rolls a random ingot award from config each time the page is shown. Clicking collect passes that
 * award to GameDataManager's award setup and closes the page.
 */
using UnityEngine;
using UnityEngine.UI;

public class HeavenWInYB : UIManagerController
{
    public Button getButton;

    public Text ybNunber;

    public override void Close()
    {
        UICloseFeedOrBanner();
        gameObject.SetActive(false);
    }


    //IUIMethod
    public override void Refresh()
    {
        // The range is stored as "min_max" with the max excluded, so "10_20" gives 10 to 19. Equal
        // values give that value.
        string[] range = SingletonMonoManager<GameDataManager>.Instance.ConfigData.HeavenWInYB_AwardNumber.Split('_');
        int minnumber = int.Parse(range[0]);
        int maxnumber = int.Parse(range[1]);
        int award = Random.Range(minnumber, maxnumber);

        // Clearing first keeps one handler, even though Refresh runs on every show. The handler
        // captures this showing's roll.
        getButton.onClick.RemoveAllListeners();
        getButton.onClick.AddListener(() =>
        {
            if (ISKSFeed()) return;
            SingletonMonoManager<GameDataManager>.Instance.Award_ShowSetDataOpenPage(0, UIName.NULL, 0, award, true);
            SingletonMonoManager<UIManagerFramework>.Instance.CloseUI(UIName.HeavenWInYB);
        });
    }
   
    public override void ShowPage()
    {
        UIShowInterstitial(true);
        Refresh();
    }
}
