using System;
using EvrarioObjects;

namespace SkiddyCarServerObject
{
	/// <summary>
	/// Whether the upgrade buttons show, and after how many race attempts one is offered for a
	/// video.
	/// </summary>
	[Serializable]
	public class UpgradeSystemSettings : GameSettings
	{
		public bool upgradeSystemOn;
		public int raceAttemptsToOfferVideoForUpgrade;

		protected override void AddMappings()
		{
			base.AddMappings();

			AddMapping("upgradeSystemOn", () => upgradeSystemOn, false);
			AddMapping("raceAttemptsToOfferVideoForUpgrade", () => raceAttemptsToOfferVideoForUpgrade, false);
		}
	}
}
