/*
 * Defines analytics parameter name strings as compile-time constants in the same namespace as
 * Events. Like Events, the class holds fields only. A caller gets the value, which sometimes
 * differs from the constant name: DAILY_SPIN_BONUS is just 'bonus'. Every value here is lower
 * snake case.
 */
namespace Core.Analytics
{
	public class Params
	{
		// param names

		public const string COINS                 = "coins";
		/// <summary>
		/// Each constant is inlined into callers at compile time, so a changed value takes effect
		/// only in code rebuilt afterwards.
		/// </summary>
		public const string LEVEL_COMPLETE_BONUS  = "level_complete_bonus";
		public const string THEME_ID              = "theme_id";
		/// <summary>
		/// Player level and game number keys, then first-time and VIP keys.
		/// </summary>
		public const string PLAYER_LEVEL_NUMBER   = "player_level_number";
		public const string PLAYER_GAME_NUMBER    = "player_game_number";
		public const string FIRST_TIME            = "first_time";
		public const string VIP                   = "vip";
		public const string POSITION_TARGET       = "position_target";
		public const string POSITION              = "position";
		public const string ITEM_ID               = "item_id";
		/// <summary>
		/// Keys ending in '_pressed' share one naming pattern and are separate from the plain
		/// PRESSED key below.
		/// </summary>
		public const string COINS_OFFERED         = "coins_offered";
		public const string WEEK_PRESSED          = "week_pressed";
		public const string MONTH_PRESSED         = "month_pressed";
		public const string DOUBLE_PRESSED        = "double_pressed";
		public const string OPEN_PRESSED          = "open_pressed";
		public const string IS_SPHERE             = "is_sphere";
		public const string CONTINUE_PRESSED      = "continue_pressed";
		public const string PRESSED               = "pressed";
		public const string COMPETITION_ID        = "competition_id";
		public const string TEAM_ID               = "team_id";
		public const string SESSIONS              = "sessions";
		/// <summary>
		/// Stat counter keys named after what is counted: tens made, undos, shuffles, bombs,
		/// combos, multi-line plays and clears.
		/// </summary>
		public const string TENS_MADE             = "tens_made";
		public const string UNDOS_USED            = "undos_used";
		public const string SHUFFLES_USED         = "shuffles_used";
		public const string BOMB_USED             = "bomb_used";
		public const string COMBOS_DONE           = "combos_done";
		public const string MULTILINE_DONE        = "multiline_done";
		public const string CLEARS_DONE           = "clears_done";
		public const string SCORE                 = "score";
		/// <summary>
		/// Level identification uses two keys here, LEVEL_ID and LEVEL_NUMBER, and LEVEL further
		/// below is a third distinct string.
		/// </summary>
		public const string LEVEL_ID              = "level_id";
		public const string LEVEL_NUMBER          = "level_number";
		public const string TIME_STARTED          = "time_started";
		public const string REASON                = "reason";
		public const string LOCATION              = "location";
		public const string MESSAGE               = "message";
		public const string DICE                  = "dice";
		public const string DICE_ID               = "dice_id";
		public const string MULTIPLIER            = "multiplier";
		public const string AMOUNT                = "amount";
		public const string COUNT                 = "count";
		public const string TOTAL                 = "total";
		public const string PRODUCT_ID            = "product_id";
		public const string COST                  = "cost";
		public const string CHOICE                = "choice";
		public const string METHOD                = "method";
		public const string BALANCE               = "balance";
		public const string BALANCE_STRING        = "balance_string";
		public const string COIN_AMOUNT           = "coin_amount";
		public const string COIN_BONUS            = "coin_bonus";
		public const string ROTATES_USED          = "rotates_used";
		public const string DAYS_REMAINING        = "days_remaining";
		public const string ID                    = "id";
		public const string CAUSE                 = "cause";
		public const string ENABLED               = "enabled";
		public const string NAME                  = "name";
		public const string STARS                 = "stars";
		public const string HIGH_STARS            = "high_stars";
		/// <summary>
		/// Differs from BucketProgress.HIGH_SCORE, whose value is 'HIGH_SCORE' in upper case; the
		/// two are separate strings.
		/// </summary>
		public const string HIGH_SCORE            = "high_score";
		public const string LEVEL                 = "level";
		public const string PRICE                 = "price";
		/// <summary>
		/// DOUBLED_INT ('doubled_int') and DOUBLED ('doubled') are different keys.
		/// </summary>
		public const string DOUBLED_INT           = "doubled_int";
		public const string ACCEPTED_INT          = "accepted_int";
		/// <summary>
		/// These values drop the 'DAILY_SPIN_' part of the constant name, so 'bonus' and 'day' are
		/// generic keys that other events can also use.
		/// </summary>
		public const string DAILY_SPIN_BONUS      = "bonus";
		public const string DAILY_SPIN_DAY        = "day";
		/// <summary>
		/// Purchase keys: product and purchase identifiers, a cash-spend key, and cost code, type,
		/// value and USD value.
		/// </summary>
		public const string PRODUCT_CODE          = "product_code";
		public const string PURCHASE_ID           = "purchase_id";
		public const string IS_CASH_SPEND         = "is_cash_spend";
		public const string COST_CODE             = "cost_code";
		public const string COST_TYPE             = "cost_type";
		public const string COST_VALUE            = "cost_value";
		public const string COST_VALUE_USD        = "cost_value_usd";
		/// <summary>
		/// New and old product ids are kept as two separate keys.
		/// </summary>
		public const string PRODUCT_ID_NEW        = "product_id_new";
		public const string PRODUCT_ID_OLD        = "product_id_old";
		public const string EQUIP                 = "equip";
		/// <summary>
		/// The value is 'later_shown', without the 'equip' part of the constant name.
		/// </summary>
		public const string EQUIP_LATER_SHOWN     = "later_shown";
		public const string XP_LEVEL              = "xp_level";
		public const string CAR_TYPE              = "car_type";
		public const string XP_AWARDED            = "xp_awarded";
		/// <summary>
		/// Race keys for status, lap count and last lap.
		/// </summary>
		public const string STATUS                = "status";
		public const string NUM_LAPS              = "num_laps";
		public const string LAST_LAP              = "last_lap";
		public const string LAST_CHANCE_USED      = "last_chance_used";
		public const string SKIP_LEVEL_USED       = "skip_level_used";
		public const string HINT_USED             = "hint_used";
		public const string NEXT_OPTION           = "next_option";
		public const string SPEED                 = "speed";
		public const string TIME_SPENT            = "time_spent";
		public const string TIME                  = "time";
		public const string CURRENT_TIME          = "current_time";
		public const string TOTAL_BEATS           = "total_beats";
		public const string LAST_BEAT             = "last_beat";
		public const string BEAT_ID               = "beat_id";
		public const string SEE_SOLUTION          = "see_solution";
		public const string SLOW_DOWN             = "slow_down";
		/// <summary>
		/// The value is 'reboot_helper', which does not match the constant name.
		/// </summary>
		public const string BOOT_SPEED_HELPER     = "reboot_helper";
		public const string HELPING_HAND          = "helping_hand";
		public const string UNLOCK_OFFERED        = "unlock_offered";
		public const string TYPE                  = "type";
		/// <summary>
		/// The constant name spells 'CONSTENT', but the value is 'no_consent_allowed'; code must
		/// refer to the constant as spelled.
		/// </summary>
		public const string NO_CONSTENT_ALLOWED   = "no_consent_allowed";
		public const string VERSION               = "version";
		/// <summary>
		/// Identifier keys for vehicle, enemy and character end in '_id', while PRODUCT_ID_NEW and
		/// PRODUCT_ID_OLD carry it mid-name.
		/// </summary>
		public const string VEHICLE_ID            = "vehicle_id";
		public const string ENEMY_ID              = "enemy_id";
		public const string HIGHEST_COMBO         = "highest_combo";
		public const string COINS_COLLECTED       = "coins_collected";
		public const string WHO                   = "who";
		public const string VEHICLE_COST          = "vehicle_cost";
		public const string REWARD_TYPE           = "reward_type";
		public const string CURRENCY_TYPE         = "currency_type";
		public const string MISSION_ID            = "mission_id";
		/// <summary>
		/// Before and after keys come in pairs; TIME_AFTER and COIN_AMOUNT_AFTER below use the same
		/// suffix.
		/// </summary>
		public const string SCORE_BEFORE          = "score_before";
		public const string SCORE_AFTER           = "score_after";
		public const string WORLD_ID              = "world_id";
		public const string ABILITY_USED          = "ability_used";
		public const string TRAVEL_FROM           = "travel_from";
		public const string TRAVEL_TO             = "travel_to";
		/// <summary>
		/// Keys for the current and the maximum upgrade level.
		/// </summary>
		public const string LEVEL_OF_UPGRADE      = "level_of_upgrade";
		public const string MAX_LEVEL_OF_UPGRADE  = "max_level_of_upgrade";
		public const string TIME_AFTER            = "time_after";
		public const string COIN_AMOUNT_AFTER     = "coin_amount_after";
		public const string OPPONENT              = "opponent";
		public const string RESULT                = "result";
		public const string CHARACTER_ID          = "character_id";
		/// <summary>
		/// Completion and merge keys; accumulative and combined merges are two separate strings.
		/// </summary>
		public const string PERCENTAGE_COMPLETE	= "percentage_complete";
		public const string ACCUMULATIVE_WORLD_MERGES = "accumulative_world_merges";
		public const string COMBINED_WORLD_MERGES = "combined_world_merges";

		/// <summary>
		/// '_to' keys, paired by name with LEVEL_NUMBER and NAME.
		/// </summary>
		public const string LEVEL_NUMBER_TO       = "level_number_to";
		public const string NAME_TO               = "name_to";

		/// <summary>
		/// Keys for cash and cost as strings, then doubled, start-pressed and close-pressed keys.
		/// </summary>
		public const string CASH_STRING          = "cash_string";
		public const string COST_STRING          = "cost_string";
		public const string DOUBLED				 = "doubled";
		public const string START_PRESSED		 = "start_pressed";
		public const string CLOSE_PRESSED 		 = "close_pressed";
	}
}
