using System;
using Core.Analytics;
using Core.Utils;
using SkiddyCarServerObject;

namespace Quests
{
	/// <summary>
	/// How far one objective event advances the quests.
	/// </summary>
	public class TargetValueMetadata
	{
		public int value;

		public TargetValueMetadata(int value)
		{
			this.value = value;
		}
	}

	/// <summary>
	/// The active quests, from the game settings, each an ObjectiveEvents name and a target. An
	/// objective event advances the unfinished quests with that objective; a quest that reaches its
	/// target is completed, recorded in the gameplay bucket and reported.
	/// </summary>
	public class QuestSystem : MonoSingleton<QuestSystem>
	{
		private const string PROGRESS_KEY_PREFIX = "QUEST_PROGRESS_";

		protected override void Init()
		{
		}

		public void SendQuestObjectiveEvent(string objective, TargetValueMetadata metadata)
		{
			foreach (QuestSettings quest in SkiddyCarGameSettingsManager.Instance.GetGameSettings().quests)
			{
				string progressKey = PROGRESS_KEY_PREFIX + quest.id;
				int progress = SaveDataManager.GetInt(progressKey, 0);
				if (quest.objective == objective && progress < quest.target)
				{
					progress = Math.Min(progress + metadata.value, quest.target);
					SaveDataManager.SetInt(progressKey, progress);
					if (progress == quest.target)
					{
						Complete(quest);
					}
				}
			}
		}

		private static void Complete(QuestSettings quest)
		{
			string completed = SaveDataManager.GetString(BucketGameplay.NEW_COMPLETED_MISSIONS, "");
			SaveDataManager.SetString(BucketGameplay.NEW_COMPLETED_MISSIONS, completed == "" ? quest.id : completed + "," + quest.id);
			SaveDataManager.SetInt(BucketGameplay.NEW_COMPLETED_MISSIONS_COUNT, SaveDataManager.GetInt(BucketGameplay.NEW_COMPLETED_MISSIONS_COUNT, 0) + 1);
			Dispatcher.SendEvent(Events.MISSION_COMPLETE, Params.MISSION_ID, quest.id);
		}
	}
}
