using System;
using EvrarioObjects;

namespace SkiddyCarServerObject
{
	/// <summary>
	/// The win-a-car button: on or off, always visible or not, and its cost for each car won so
	/// far.
	/// </summary>
	[Serializable]
	public class WinACarGameSettings : GameSettings
	{
		public bool isEnabled;
		public bool isGachaButtonAlwaysVisible;
		public int[] costs;

		protected override void AddMappings()
		{
			base.AddMappings();

			AddMapping("isEnabled", () => isEnabled, false);
			AddMapping("isGachaButtonAlwaysVisible", () => isGachaButtonAlwaysVisible, false);
			AddMapping("costs", () => costs, false);
		}
	}
}
