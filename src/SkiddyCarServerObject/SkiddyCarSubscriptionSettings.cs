/*
 * Serializable settings for a monthly subscription offer: win-count thresholds for when it is
 * shown, its length and product ID, and options for the daily free coins. AddMappings registers
 * every field by key with the base GameSettings.
 */
using System;
using UnityEngine;
using EvrarioObjects;

namespace SkiddyCarServerObject
{
	[Serializable]
	public class SkiddyCarSubscriptionSettings : GameSettings
	{
		public int showOnceAfterXWins;
		public int showAfterYWins;
		public int loopYFor;
		/// <summary>
		/// Starts at 1 unless a loaded value replaces it.
		/// </summary>
		public int subscriptionLengthMonthly = 1;
		public string productIDMonthly;
		public bool shouldDoubleButtonShowOnDailyFreeCoins;
		public float dailyCoinRewardMultiplier;

        protected override void AddMappings()
        {
            // Calling the base keeps its mappings, so these entries are added to them.
            base.AddMappings();

			// Each key pairs with a getter lambda for its field and passes false as the third
			// argument.
			AddMapping("showOnceAfterXWins", () => showOnceAfterXWins, false);
			AddMapping("showAfterYWins", () => showAfterYWins, false);
			AddMapping("loopYFor", () => loopYFor, false);
			AddMapping("subscriptionLengthMonthly", () => subscriptionLengthMonthly, false);
			AddMapping("productIDMonthly", () => productIDMonthly, false);
			AddMapping("shouldDoubleButtonShowOnDailyFreeCoins", () => shouldDoubleButtonShowOnDailyFreeCoins, false);
			AddMapping("dailyCoinRewardMultiplier", () => dailyCoinRewardMultiplier, false);
        }
	}
}
