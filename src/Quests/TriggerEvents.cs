/*
 * Holds the single quest trigger name, 'QuestComplete', as a constant.
 */
namespace Quests
{
	public class TriggerEvents
	{
		public const string QUEST_COMPLETE = "QuestComplete";
	}
}
