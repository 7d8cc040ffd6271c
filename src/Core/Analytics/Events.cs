/*
 * Collects analytics event name strings as compile-time constants, so callers share one spelling
 * per event instead of retyping literals. The class has no methods or instance state; callers read
 * its fields directly. What a caller receives is the string value, not the constant name, and the
 * two often differ: UI_BUTTON yields 'uiselect'. A few GDPR names near the end are static fields
 * rather than constants.
 */
namespace Core.Analytics
{
	public class Events
	{
		/// <summary>
		/// Because these are const, C# copies each value into the calling code at compile time. A
		/// changed value reaches other assemblies only after they are rebuilt.
		/// </summary>
		public const   string DRIFT_RACE_GAME_OVER_STATS                = "driftrace_game_over_stats";
		public const   string VEHICLE_EQUIP								= "vehicle_equip";
		public const   string REWARD_VID_TOWARDS_VEHICLE				= "reward_vid_towards_vehicle";
		public const   string USERNAME_CHANGED							= "username_changed";
		public const   string UPGRADE_PURCHASED							= "upgrade_purchased";
		public const   string DOUBLE_COINS								= "double_coins";
		public const   string GACHA_COIN								= "gacha_coin";
		public const   string GACHA_VIDEO								= "gacha_video";
		public const   string VIP_COINS_POPUP							= "vip_coins_popup";
		public const   string VIP_IN_GAME_POPUP							= "vip_in_game_popup";
		public const   string RENT_A_CAR_OFFERED						= "rent_a_car_offered";
		public const   string COIN_BOX_OFFERED							= "coin_box_offered";
		public const   string YOU_CRASHED_CLOSED						= "you_crashed_closed";
		public const   string YOU_CRASHED								= "you_crashed";
		public const   string DOUBLE_COIN_FOR_TIME_OFFERED				= "double_coin_for_time_offered";
		/// <summary>
		/// Matching uses the value 'forced_upgrade_popup', not the constant's name.
		/// </summary>
		public const   string FORCE_UPGRADE_SHOWN						= "forced_upgrade_popup";
		public const   string PUSH_NOTIFICATIONS_ACCEPTED_IOS			= "push_notifications_accepted_ios";
		public const   string NEW_GAME_INSTALLATION						= "new_game_installation";
		/// <summary>
		/// SESSION_LENGTH and NEW_GAME_INSTALLATION are names only. No timing or install detection
		/// happens here.
		/// </summary>
		public const   string SESSION_LENGTH							= "session_length";

		/// <summary>
		/// Screen view and button selection names. UI_BUTTON's value is 'uiselect', which is not
		/// built from the constant name.
		/// </summary>
		public const   string UI_SCREEN                                 = "uiscreen";
		public const   string UI_BUTTON                                 = "uiselect";
    
		/// <summary>
		/// Value casing is not uniform: this value is camelCase, while most are lower snake case.
		/// Comparisons on these strings are case-sensitive.
		/// </summary>
		public const   string IMAGE_OVER_SIZE_LIMIT                     = "imageOverSizeLimit";
		/// <summary>
		/// Ad events, split by format (interstitial, rewarded, banner, playable) and by outcome,
		/// with one string per pair.
		/// </summary>
		public const   string AD_INTERSTITIAL_DISPLAYED                 = "ad_interstitial_displayed";
		public const   string AD_INTERSTITIAL_SHOW_FAILED               = "ad_interstitial_show_failed";
		public const   string AD_INTERSTITIAL_NOT_LOADED                = "ad_interstitial_not_loaded";
		public const   string AD_REWARD_DISPLAYED                       = "ad_reward_displayed";
		public const   string AD_INTERSTITIAL_CLOSED                    = "ad_interstitial_closed";
		public const   string AD_INTERSTITIAL_CLICKED                   = "ad_interstitial_clicked";
		public const   string AD_REWARD_CLOSED                          = "ad_reward_closed";
		public const   string AD_REWARD_REWARDED                        = "ad_reward_rewarded";
		public const   string AD_REWARD_SKIPPED                         = "ad_reward_skipped";
		public const   string AD_REWARD_FAILED                          = "ad_reward_failed";
		public const   string AD_BANNER_CLICKED                         = "ad_banner_clicked";
		public const   string AD_VIDEO_CONTINUE                         = "ad_video_continue";
		public const   string NO_ADS_PRESSED                            = "no_ads_pressed";
		public const   string AD_PLAYABLE_REWARDED                      = "ad_playable_rewarded";
		public const   string AD_PLAYABLE_FAILED                        = "ad_playable_failed";
		public const   string AD_PLAYABLE_CLOSED                        = "ad_playable_closed";
		public const   string AD_PLAYABLE_DISPLAYED                     = "ad_playable_displayed";
		public const   string AD_ATTRIBUTION                            = "adAttribution";
		public const   string AD_ATTRIBUTION_ANON_PLAYER                = "adAttributionAnonPlayer";

		/// <summary>
		/// PascalCase value, unlike the lower snake case ad events above.
		/// </summary>
		public const   string AD_WATCHED                                = "AdWatched";

		public const   string TUTORIAL_PLAYED                           = "tutorial_played";

		public const   string APPSFLYER_PRODUCT_PURCHASED               = "appsflyer_product_purchased";
		public const   string PURCHASED_PRODUCT                         = "purchased_product";
		public const   string KANGA_PURCHASE_SPEND                      = "kanga_purchase_spend";

		/// <summary>
		/// These two values begin with 'replay_' rather than with the constant's prefix.
		/// </summary>
		public const   string EVERYPLAY_REPLAY_MOMENT_CLICKED           = "replay_moment_clicked";
		public const   string EVERYPLAY_MOMENT_SHARED                   = "replay_moment_shared";

		public const   string GAME_OVER                                 = "game_over";
    
		/// <summary>
		/// Values in this group share the 'adventure_' prefix, except LEVEL_SKIPPED.
		/// </summary>
		public const   string ADVENTURE_RETRY                           = "adventure_retry";
		public const   string ADVENTURE_HOME                            = "adventure_home";
		public const   string ADVENTURE_NEXT                            = "adventure_next";
		public const   string LEVEL_SKIPPED                             = "level_skipped";
		public const   string ADVENTURE_PRESSED                         = "adventure_pressed";

		public const   string FACEBOOK_LOGIN_SUCCESS                    = "facebook_login_success";
		public const   string FACEBOOK_LOGIN_FAIL                       = "facebook_login_fail";

		public const   string MOMENT_SHARED                             = "moment_shared";

		public const   string AMBIENT_VIDEO_CLICK                       = "ambient_video_clicked";
		/// <summary>
		/// BANNER_ADD_CLICK's value starts with a different prefix than its constant name. The
		/// three names below spell 'intersitial' in both the constant and the value, so any lookup
		/// must use that spelling.
		/// </summary>
		public const   string BANNER_ADD_CLICK                          = "ellavio_banner_clicked";
		public const   string ELLAVIO_INTERSITIAL_DISPLAYED              = "ellavio_intersitial_displayed";
		public const   string ELLAVIO_INTERSITIAL_CLICKED                = "ellavio_intersitial_clicked";
		public const   string ELLAVIO_INTERSITIAL_CLOSED                 = "ellavio_intersitial_closed";

		/// <summary>
		/// Showing the rating prompt and pressing the rate button are separate names.
		/// </summary>
		public const   string NATIVE_RATEAPP_SHOW 						= "native_rateapp_show";
		public const   string RATE_US_PRESSED 							= "rate_us_pressed";
		
		#region COMPETITION_EVENTS

		/// <summary>
		/// Competition events covering acknowledgement, team pick, stats press, prize claim and
		/// personal goal.
		/// </summary>
		public const   string COMPETITION_ACKNOWLEDGED					= "competition_acknowledged";
		public const   string COMPETITION_PICKED_TEAM 					= "competition_picked_team";
		public const   string COMPETITION_STATS_PRESSED 				= "competition_stats_pressed";
		public const   string COMPETITION_PRIZE_CLAIMED 				= "competition_prize_claimed";
		public const   string COMPETITION_PERSONAL_GOAL_ACHIEVED		= "competition_personal_goal_achieved";

		#endregion

		#region REWARD_EVENTS
		/// <summary>
		/// Reward offer and payout events; PRIZE_REROLL sits in the same region.
		/// </summary>
		public const   string DOUBLE_XP_DISPLAYED 						= "double_xp_displayed";
		public const   string DOUBLE_XP_ACCEPTED 						= "double_xp_accepted";
		public const   string PRIZE_AWARDED 							= "prize_awarded";

		public const   string PRIZE_REROLL 								= "prize_reroll";
		#endregion

		#region COSMETICS_EVENTS
		public const   string COSMETICS_PRESSED 						= "cosmetics_pressed";
		/// <summary>
		/// The value is spelled 'costmetics_changed'; callers must match this exact string.
		/// </summary>
		public const   string COSMETICS_CHANGED							= "costmetics_changed";
		#endregion

		public const   string VIDEO_TO_LEVEL_UP_OFFERED					= "video_to_level_up_offered";
		public const   string VIDEO_TO_LEVEL_UP_ACCEPTED				= "video_to_level_up_accepted";

		/// <summary>
		/// Single-event names for the special offer popup, free prize collection and item equip.
		/// </summary>
		public const   string SPECIAL_OFFER_POPUP 						= "special_offer_popup";

		public const   string FREE_PRIZE_COLLECTED 						= "free_prize_collected";

		public const   string ITEM_EQUIPPED 							= "item_equipped";

		/// <summary>
		/// Settings and social link presses, plus sound and haptic toggles.
		/// </summary>
		public const   string EMAIL_FEEDBACK_CLICKED 					= "email_feedback_clicked";
		public const   string FACEBOOK_CLICKED 							= "facebook_clicked";
		public const   string TWITTER_CLICKED 							= "twitter_clicked";
		public const   string SOUND_TOGGLED 							= "sound_toggled";
		public const   string HAPTIC_TOGGLED							= "haptic_toggled";

		/// <summary>
		/// Consent popup interactions held as constants. The later GDPR names are static instead.
		/// </summary>
		public const   string GDPR_POPUP_SHOWN							= "gdpr_popup_shown";
		public const   string GDPR_LINK_PRESSED							= "gdpr_link_pressed";
		public const   string GDPR_NO_THANKS_PRESSED					= "gdpr_no_thanks_pressed";
		public const   string GDPR_I_AGREE_OK_PRESSED					= "gdpr_I_agree_ok_pressed";

		/// <summary>
		/// VIP screen and boot prompt events, each split into shown and pressed.
		/// </summary>
		public const   string VIP_PRESSED								= "vip_pressed";
		public const   string VIP_SHOWN									= "vip_shown";
		public const   string VIP_BOOT_BUTTON_PRESSED					= "vip_boot_button_pressed";
		public const   string VIP_BOOT_SHOWN							= "vip_boot_shown";

		/// <summary>
		/// Mission swap and completion events, plus multi-prize awards.
		/// </summary>
		public const   string MISSION_SWAP              				= "mission_swap";
		public const   string MISSION_COMPLETE          				= "mission_complete";
		public const   string MULTI_PRIZE_AWARDED						= "multi_prize_awarded";


		public const   string TRAVEL_TO_WORLD							= "travel_to_world";
		/// <summary>
		/// Static rather than const: the value is read at run time, any code can reassign it, and
		/// it cannot serve as a switch case label or an attribute argument.
		/// </summary>
		public static  string GDPR_COMPLETE								= "gdpr_complete";

		public static  string GDPR_LEARN_MORE							= "gdpr_learn_more";
		public static  string GDPR_AWESOME								= "gdpr_awesome";
		public static  string GDPR_CONSENT_GENERIC						= "gdpr_consent_generic";
		public static  string GDPR_CONSENT_GENERIC_CHANGED				= "gdpr_consent_generic_changed";
		public static  string GDPR_CONSENT_SETTINGS						= "gdpr_consent_settings";
		public static  string GDPR_CONSENT_SETTINGS_CHANGED				= "gdpr_consent_settings_changed";
		public static  string GDPR_INTERRUPTING_POPUP					= "gdpr_interrupting_popup";

		/// <summary>
		/// AR mode events from entry to game over, including lost connection.
		/// </summary>
		public const   string AR_GAME_OVER_STATS						= "ar_game_over_stats";
		public const   string AR_GAME_STARTED							= "ar_game_started";
		public const   string AR_PRESSED							    = "ar_pressed";
		public const   string AR_NEXT_OPTION							= "ar_next_option";
		public const   string AR_LOST_CONNECTION						= "ar_lost_connection";
	}
}
