// Stand-in for the ad SDK, not the SDK: no ads are shown. Before Init no ad is ready; a reward
// video plays through at once; an interstitial covers the page for 3 s; a feed ad stays until closed.
using System.Collections;
using UnityEngine;

public class ATSDKManager : MonoBehaviour
{
    public bool IsInit;
    public bool IsInterstitialShowing;
    public bool IsFeedShowing;
    private Coroutine interstitial;

    public void Init()
    {
        IsInit = true;
    }

    public void ShowRewardVideoAd(System.Action onReward)
    {
        if (IsInit) onReward();
    }

    public void ShowInterstitial()
    {
        if (!IsInit) return;
        if (interstitial != null) StopCoroutine(interstitial);
        interstitial = StartCoroutine(Interstitial());
    }

    IEnumerator Interstitial()
    {
        IsInterstitialShowing = true;
        yield return new WaitForSeconds(3);
        IsInterstitialShowing = false;
    }

    public void ShowFeed()
    {
        IsFeedShowing = IsInit;
    }

    public void CloseFeedOrBanner()
    {
        IsFeedShowing = false;
    }
}
