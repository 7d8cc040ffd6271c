/*
 * Lets the player watch a rewarded video ad in exchange for a timed coin multiplier, stored as an
 * epoch-millisecond expiry under one save-data key. The static helpers read that key so other code
 * can check whether the window is active and how much time remains. A press checks connectivity
 * and ad availability, and only a finished video starts or extends the window and hides the
 * button.
 */
using System;
using Core.Ads;
using Core.Localisation;
using Core.Utils;
using UnityEngine;
using UnityEngine.UI;

public class DoubleCoinsForXMinsButton : BaseBehaviour
{
	private const string REWARD_FOR_DOUBLE_COINS = "REWARD_FOR_DOUBLE_COINS";
	
	[SerializeField]
	private Text m_buttonText;

	private Action m_pressedCallback;

	protected override void Awake()
	{
		base.Awake();
		// Settings give the duration in milliseconds, and the cast truncates it, so 90000 ms shows
		// as 1 minute.
		int minutes = ConvertMillisecondsToMinutes(GetTimeToAward());
		m_buttonText.text = string.Format(TextManager.Get("ButtonDoubleCoins.ButtonText"), GetMultiplierAmount(), minutes);  
	}

	public void Config(Action callBack)
	{
		m_pressedCallback = callBack;
	}

	public static bool DoesHaveDoubleCoins()
	{
		long timeStamp = SaveDataManager.GetLong("DOUBLE_COIN_TIME_STAMP", 0L);
		long currentTime = Date.GetEpochTimeMills();

		// An expiry equal to the current time still counts as active, and the default of 0 reads
		// as inactive.
		return timeStamp >= currentTime;
	}

	public static long GetTimeRemaining()
	{
		long timeStamp = SaveDataManager.GetLong("DOUBLE_COIN_TIME_STAMP", 0L);
		long currentTime = Date.GetEpochTimeMills();

		// This goes negative once the window has expired.
		return timeStamp - currentTime;
	}

	public void OnDoublePressed()
	{
		var hasAConnection = Application.internetReachability != NetworkReachability.NotReachable;

		if (hasAConnection)
		{
			if (AdsManager.Instance.CanShowUserRequestedAd(REWARD_FOR_DOUBLE_COINS))
			{
				AdsManager.Instance.ShowUserRequestedAd(WatchVideoForDoubleCoinsCallback, REWARD_FOR_DOUBLE_COINS);

				// This runs right after the ad is requested, before its result is known.
				if (m_pressedCallback != null)
					m_pressedCallback();
			}
			else
			{
				// Online but with no ad available, the popup gets a specific message; offline, it
				// keeps its default.
				var popup = PopupBase.ShowPopup<PopupNoConnection>("Prefabs/PopUps/PopUpNoConnection", null);
				popup.Init("PopupNoConnection.NoAdToShow");
			}
		}
		else
		{
			PopupBase.ShowPopup<PopupNoConnection>("Prefabs/PopUps/PopUpNoConnection", null);
		}
	}

	private void WatchVideoForDoubleCoinsCallback(AdsManager.VideoResult result)
	{
		if (result == AdsManager.VideoResult.Finished)
		{
			AwardDoubleCoins();
		}
	}

	private void AwardDoubleCoins()
	{
		long currentTime = Date.GetEpochTimeMills();
		long timeToAward = GetTimeToAward();
		currentTime = currentTime + timeToAward;
		
		// An active window is extended from its old expiry, so 5 minutes left plus 10 awarded
		// gives 15; otherwise the window starts now.
		if (DoesHaveDoubleCoins())
		{
			long timeStamp = SaveDataManager.GetLong("DOUBLE_COIN_TIME_STAMP", 0L);
			timeStamp = timeStamp + timeToAward;
			SaveDataManager.SetLong("DOUBLE_COIN_TIME_STAMP", timeStamp);
		}
		else
		{
			SaveDataManager.SetLong("DOUBLE_COIN_TIME_STAMP", currentTime);
		}

		gameObject.SetActive(false);
	}

	private long GetTimeToAward()
	{
		SkiddyCarServerObject.SkiddyCarGameSettings settings = SkiddyCarGameSettingsManager.Instance.GetGameSettings();

		if (settings != null && settings.customiseScreenGameSettings != null && settings.gameOverSettings != null)
		{
			return settings.gameOverSettings.coinMultiplierForXMins;
		}

		// Missing settings give a zero duration.
		return 0;
	}

	public static float GetMultiplierAmount()
	{
		SkiddyCarServerObject.SkiddyCarGameSettings settings = SkiddyCarGameSettingsManager.Instance.GetGameSettings();

		if (settings != null && settings.customiseScreenGameSettings != null && settings.gameOverSettings != null)
		{
			return settings.gameOverSettings.videoRewardCoinMultiplier;
		}

		// Missing settings fall back to a multiplier of 1.
		return 1;
	}

	private int ConvertMillisecondsToMinutes(long milliseconds)
	{
		return (int)TimeSpan.FromMilliseconds(milliseconds).TotalMinutes;
	}
}
