/*
 * Gathers the game's settings into one object that SkiddyCarGameSettingsManager creates and loads
 * once from the GameSettings resource; AddMappings passes each field to AddMapping under a key
 * matching its name.
 */
using System;
using EvrarioObjects;

namespace SkiddyCarServerObject
{
	/// <summary>
	/// All of the game's settings, one nested settings object per part, and the active quests.
	/// </summary>
	[Serializable]
	public class SkiddyCarGameSettings : GameSettings
	{
		public GameOverSettings gameOverSettings;
		public CustomiseScreenGameSettings customiseScreenGameSettings;
		public UpgradeSystemSettings upgradeSystemSettings;
		public WinACarGameSettings winACarGameSettings;
		public SkiddyCarSubscriptionSettings skiddyCarSubscriptionSettings;
		/// <summary>
		/// QuestSystem walks this array on each objective event, and each entry's id, after
		/// QUEST_PROGRESS_, names its saved progress.
		/// </summary>
		public QuestSettings[] quests;

		protected override void AddMappings()
		{
			base.AddMappings();

			AddMapping("gameOverSettings", () => gameOverSettings, false);
			AddMapping("customiseScreenGameSettings", () => customiseScreenGameSettings, false);
			AddMapping("upgradeSystemSettings", () => upgradeSystemSettings, false);
			AddMapping("winACarGameSettings", () => winACarGameSettings, false);
			AddMapping("skiddyCarSubscriptionSettings", () => skiddyCarSubscriptionSettings, false);
			AddMapping("quests", () => quests, false);
		}
	}
}
