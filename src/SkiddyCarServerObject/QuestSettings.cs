using System;
using EvrarioObjects;

namespace SkiddyCarServerObject
{
	/// <summary>
	/// One active quest: its id, the ObjectiveEvents name that advances it, and its target.
	/// </summary>
	[Serializable]
	public class QuestSettings : GameSettings
	{
		public string id;
		public string objective;
		public int target;

		protected override void AddMappings()
		{
			base.AddMappings();

			AddMapping("id", () => id, false);
			AddMapping("objective", () => objective, false);
			AddMapping("target", () => target, false);
		}
	}
}
