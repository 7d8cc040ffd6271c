using System;
using EvrarioObjects;

namespace SkiddyCarServerObject
{
	/// <summary>
	/// What the game over screen offers. coinMultiplierForXMins is the timed boost's length in
	/// milliseconds; the two weights share the draw between the free trial and the timed boost.
	/// </summary>
	[Serializable]
	public class GameOverSettings : GameSettings
	{
		public bool showDoubleCoinsButton;
		public long coinMultiplierForXMins;
		public float videoRewardCoinMultiplier;
		public int showFreeTrialWeight;
		public int showDoubleCoinsWeight;
		public bool canStackDoubleCoinTime;
		public bool autoRaceStartOnGameOverContinuePress;

		protected override void AddMappings()
		{
			base.AddMappings();

			AddMapping("showDoubleCoinsButton", () => showDoubleCoinsButton, false);
			AddMapping("coinMultiplierForXMins", () => coinMultiplierForXMins, false);
			AddMapping("videoRewardCoinMultiplier", () => videoRewardCoinMultiplier, false);
			AddMapping("showFreeTrialWeight", () => showFreeTrialWeight, false);
			AddMapping("showDoubleCoinsWeight", () => showDoubleCoinsWeight, false);
			AddMapping("canStackDoubleCoinTime", () => canStackDoubleCoinTime, false);
			AddMapping("autoRaceStartOnGameOverContinuePress", () => autoRaceStartOnGameOverContinuePress, false);
		}
	}
}
