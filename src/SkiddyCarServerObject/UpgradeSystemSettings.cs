using System;
using EvrarioObjects;

namespace SkiddyCarServerObject
{
	/// <summary>
	/// Whether the upgrade buttons show, after how many race attempts one is offered for a video,
	/// and for each upgrade the cost of each next level and the percentage each level gives.
	/// </summary>
	[Serializable]
	public class UpgradeSystemSettings : GameSettings
	{
		public bool upgradeSystemOn;
		public int raceAttemptsToOfferVideoForUpgrade;
		public int[] speedCosts;
		public int[] speedValues;
		public int[] boostCosts;
		public int[] boostValues;
		public int[] offlineEarningsCosts;
		public int[] offlineEarningsValues;

		protected override void AddMappings()
		{
			base.AddMappings();

			AddMapping("upgradeSystemOn", () => upgradeSystemOn, false);
			AddMapping("raceAttemptsToOfferVideoForUpgrade", () => raceAttemptsToOfferVideoForUpgrade, false);
			AddMapping("speedCosts", () => speedCosts, false);
			AddMapping("speedValues", () => speedValues, false);
			AddMapping("boostCosts", () => boostCosts, false);
			AddMapping("boostValues", () => boostValues, false);
			AddMapping("offlineEarningsCosts", () => offlineEarningsCosts, false);
			AddMapping("offlineEarningsValues", () => offlineEarningsValues, false);
		}
	}
}
