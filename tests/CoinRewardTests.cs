/*
 * Exercises the timed double-coins reward and the VIP daily coins. NewButton restarts the scene,
 * builds the popup prefabs and an active button. WatchVideo reactivates the button, queues a video
 * result on AdsManager, presses the button and runs a frame. The tests check the label, the coin
 * multiplier, how remaining time adds up, the no-connection popup messages, and that a
 * subscriber's daily coins are offered in a popup, paid on collect and not offered again before
 * the next local midnight.
 */
using System;
using Core.Ads;
using Evrario.Market;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Double coins for X minutes; VIP daily coins.
/// </summary>
public class CoinRewardTests
{
    /// <summary>
    /// Thirty minutes in milliseconds (30 × 60 × 1000 = 1800000), the boost length that the label
    /// and the remaining-time checks expect.
    /// </summary>
    private const long THIRTY_MINUTES = 1800000L;

    private static DoubleCoinsForXMinsButton NewButton()
    {
        GameScene.Restart(true);
        GameScene.BuildPopupPrefabs();
        DoubleCoinsForXMinsButton button = GameScene.BuildDoubleCoinsButton(new GameObject("Menu"));
        button.gameObject.SetActive(true);
        return button;
    }

    private static void WatchVideo(DoubleCoinsForXMinsButton button, AdsManager.VideoResult result)
    {
        // A finished video hides the button, so it is turned back on before each press.
        button.gameObject.SetActive(true);
        AdsManager.Instance.nextVideoResult = result;
        button.OnDoublePressed();
        // A frame is run so the queued result has been handled before the caller checks anything.
        Host.RunFrame();
    }

    [Fact]
    public void AFinishedVideoDoublesTheCoinsForTheSetMinutes()
    {
        DoubleCoinsForXMinsButton button = NewButton();
        bool pressed = false;
        button.Config(() => pressed = true);
        Assert.Equal("x2 coins for 30 mins", button.GetComponentsInChildren<Text>()[0].text);
        // Before any video the award is unchanged, 5 stays 5; after a finished video the same call
        // gives 10.
        Assert.Equal(5, SkiddyCarProducts.GetCoinsToAward(5));

        WatchVideo(button, AdsManager.VideoResult.Finished);

        Assert.True(pressed);
        Assert.False(button.gameObject.activeSelf);
        // Up to 5000 ms short of the full boost is accepted, allowing for the clock moving while
        // the test runs.
        Assert.InRange(DoubleCoinsForXMinsButton.GetTimeRemaining(), THIRTY_MINUTES - 5000, THIRTY_MINUTES);
        Assert.Equal(10, SkiddyCarProducts.GetCoinsToAward(5));
    }

    [Fact]
    public void ASecondVideoAddsItsTimeOnTopAndASkippedOneGivesNothing()
    {
        DoubleCoinsForXMinsButton button = NewButton();
        // A skipped video starts no boost.
        WatchVideo(button, AdsManager.VideoResult.Skipped);
        Assert.False(DoubleCoinsForXMinsButton.DoesHaveDoubleCoins());

        WatchVideo(button, AdsManager.VideoResult.Finished);
        WatchVideo(button, AdsManager.VideoResult.Finished);

        // Two finished videos stack: about 2 × 1800000 = 3600000 ms remain, so the second video
        // does not reset the boost to thirty minutes.
        Assert.InRange(DoubleCoinsForXMinsButton.GetTimeRemaining(), 2 * THIRTY_MINUTES - 5000, 2 * THIRTY_MINUTES);
    }

    [Fact]
    public void NoConnectionOrNoAdShowsTheNoConnectionPopup()
    {
        DoubleCoinsForXMinsButton button = NewButton();
        // With no rewarded video loaded, the popup is there right after the press, without a frame
        // being run.
        AdsManager.Instance.rewardedVideoLoaded = false;
        button.OnDoublePressed();
        Assert.Equal("No video to show right now", UnityEngine.Object.FindObjectOfType<PopupNoConnection>().GetComponentsInChildren<Text>()[0].text);
        // The popup is closed so that the next FindObjectOfType finds the popup opened by the next
        // press.
        UnityEngine.Object.FindObjectOfType<PopupNoConnection>().Close(0);

        Application.internetReachability = NetworkReachability.NotReachable;
        button.OnDoublePressed();
        Host.RunFrame();

        Assert.Equal("No internet connection", UnityEngine.Object.FindObjectOfType<PopupNoConnection>().GetComponentsInChildren<Text>()[0].text);
        Assert.False(DoubleCoinsForXMinsButton.DoesHaveDoubleCoins());
    }

    [Fact]
    public void ASubscriberCollectsTheDailyCoinsOnceADay()
    {
        GameScene.Restart(true);
        GameScene.BuildPopupPrefabs();
        Text vipCars = GameScene.BuildVIPObjects();
        Host.RunFrame();
        Assert.Equal("2 exclusive VIP cars", vipCars.text);
        // Level 3 is set before any reward is tried; with it, the subscriber's popup offers 30
        // coins.
        SaveDataManager.SetInt(BucketProgress.CURRENT_LEVEL, 3);

        // Without a subscription, no popup appears.
        SkiddyCarSubscriptionManager.Instance.TryGiveVIPFreeCoins();
        Assert.Null(UnityEngine.Object.FindObjectOfType<PrizeBoxCollectPopup>());

        SkiddyCarSubscriptionManager.Instance.SetSubscribedForTest(true);
        SkiddyCarSubscriptionManager.Instance.TryGiveVIPFreeCoins();
        PrizeBoxCollectPopup popup = UnityEngine.Object.FindObjectOfType<PrizeBoxCollectPopup>();
        Assert.Equal("30", popup.GetComponentsInChildren<Text>()[0].text);
        popup.OnCollectPressed();

        Assert.Equal(30, BankManager.Instance.GetCurrencyBalance("coin"));
        Assert.Null(UnityEngine.Object.FindObjectOfType<PrizeBoxCollectPopup>());
        // The next collection time is stored as the next local midnight in Unix milliseconds, so a
        // further try today shows no popup.
        long tomorrow = new DateTimeOffset(DateTime.Today.AddDays(1)).ToUnixTimeMilliseconds();
        Assert.Equal(tomorrow, SaveDataManager.GetLong(BucketGameplay.NEXT_VIP_COIN_TIME, 0));
        SkiddyCarSubscriptionManager.Instance.TryGiveVIPFreeCoins();
        Assert.Null(UnityEngine.Object.FindObjectOfType<PrizeBoxCollectPopup>());
    }
}
