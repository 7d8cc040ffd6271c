/*
 * Holds quest objective names as constants. Values are PascalCase and need not echo the constant:
 * TIME_FINISHED's value is 'TimerFinished'.
 */
namespace Quests
{
	public class ObjectiveEvents
	{
		/// <summary>
		/// Each value is a case-sensitive string, so callers must compare the exact text.
		/// </summary>
		public const string PLAY_X_DAYS       = "PlayXDays";
		public const string FINISH_IN_TOP_3_X_TIMES  = "FinishInTop3XTimes";
		public const string WIN_RACE_X_TIMES  = "WinRaceXTimes";
		public const string GET_TO_LEVEL_X    = "GetToLevelX";
		public const string WATCH_X_VIDEOS    = "WatchXVideos";
		public const string GO_OVER_X_BOOSTS  = "GoOverXBoosts";
		public const string GET_SLOWED_DOWN_X_TIMES = "GetSlowedDownXTimes";
		public const string GET_X_GAMEOVERS   = "GetXGameOvers";
		public const string UNLOCK_X_CARS     = "UnlockXCars";
		public const string TIME_FINISHED     = "TimerFinished";
		public const string TEST_OBJECTIVE    = "TestObjective";
	}
}
