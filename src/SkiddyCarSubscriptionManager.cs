using Core.Ads;
using Core.Analytics;
using Core.Utils;
using Evrario.Market;
using Evrario.Market.Subscriptions;
using System;
using UnityEngine;

public class SkiddyCarSubscriptionManager : SubscriptionManager
{
    new public static SkiddyCarSubscriptionManager Instance
    {
        get { return GetTypedInstance<SkiddyCarSubscriptionManager>(); }
    }

    protected override bool SubscriptionEnabledClientSwitch()
    {
        return true;
    }

    protected override bool SubscriptionBootFullScreenPopUpEnabledClientSwitch()
    {
        return true;
    }

    public void TryGiveVIPFreeCoins()
    {
#if UNITY_ANDROID || UNITY_IOS
        bool hasSubscription = SkiddyCarProducts.HasSubscriptionProduct();

        if (hasSubscription)
        {
            long currentTime = Date.GetEpochTimeMills();
            long previousTimeStamp = SaveDataManager.GetLong("NEXT_VIP_COIN_TIME", 0);

            if (currentTime >= previousTimeStamp)
            {
                PrizeBoxCollectPopup popUp = PopupBase.ShowPopup<PrizeBoxCollectPopup>("Prefabs/Popups/PrizeBoxCollectPopup", OnClose);
                popUp.Config(GetDailyCoins(), PrizeBoxCollectPopup.State.DAILY_REWARD);
            }
        }
#endif
    }

    float DailyRewardMultiplier()
    {
         SkiddyCarServerObject.SkiddyCarGameSettings settings = SkiddyCarGameSettingsManager.Instance.GetGameSettings();
        return settings.skiddyCarSubscriptionSettings.dailyCoinRewardMultiplier;
    }

    public void OnSubscriptionPurchased()
    {
        DateTime startOfDay = System.DateTime.Today;
        long time = startOfDay.Millisecond;
        SaveDataManager.SetLong("NEXT_VIP_COIN_TIME", time);
    }

    public int GetDailyCoins()
    {
        float levelMultiplier = LevelManager.Instance.GetCurrentLevel();
        float rewardMultiplier = DailyRewardMultiplier();

        return Mathf.RoundToInt(levelMultiplier * rewardMultiplier);
    }

    private void OnClose(int closeValue)
    {
        DateTime tommorow = DateTime.Today.AddDays(1);
        long time = (long)(tommorow.ToUniversalTime() -
               new DateTime(1970, 1, 1, 0, 0, 0,
                            DateTimeKind.Utc)).TotalMilliseconds;


        SaveDataManager.SetLong("NEXT_VIP_COIN_TIME", time);
    }
}
