/*
 * Holds serializable game settings for the customise screen, extending the shared game settings
 * with theme, shop and unlock options. AddMappings registers each field under a literal string key
 * with a getter lambda, after the base class mappings.
 */
using UnityEngine;
using System;

namespace SkiddyCarServerObject
{
	[Serializable]
	public class CustomiseScreenGameSettings : EvrarioObjects.GameSettings
	{
		// CAR STUFF
		public bool isMultiThemeEnabled;
		/// <summary>
		/// None of these fields has an initializer, so a fresh instance starts with false, 0 and a
		/// null autoEquipThemeList.
		/// </summary>
		public int coinsGivenForRewardAd;
		public bool showNewThemePopUp;
		public bool showNewThemeCloseButton;
		public bool autoEquipThemes;
		public string[] autoEquipThemeList;
		public int autoThemeEveryXLevels;
		public bool carsUnlockedByProgress;
		public bool showSpecialStageText;
		public bool autoEquipMissionUnlocks;
        public bool allowGachaCarsToShowInShop;

        protected override void AddMappings()
		{
            // Runs first so inherited mappings are registered before this class adds its own.
            base.AddMappings();
            AddMapping<bool>("isMultiThemeEnabled", () => isMultiThemeEnabled, false);
            AddMapping<int>("coinsGivenForRewardAd", () => coinsGivenForRewardAd, false);
            AddMapping<bool>("showNewThemePopUp", () => showNewThemePopUp, false);
            AddMapping<bool>("showNewThemeCloseButton", () => showNewThemeCloseButton, false);
            AddMapping<bool>("autoEquipThemes", () => autoEquipThemes, false);
            // The getter returns the array reference itself, which may be null.
            AddMapping<string[]>("autoEquipThemeList", () => autoEquipThemeList, false);
            AddMapping<int>("autoThemeEveryXLevels", () => autoThemeEveryXLevels, false);
            AddMapping<bool>("carsUnlockedByProgress", () => carsUnlockedByProgress, false);
            AddMapping<bool>("showSpecialStageText", () => showSpecialStageText, false);
            AddMapping<bool>("autoEquipMissionUnlocks", () => autoEquipMissionUnlocks, false);
            // The keys are literals, so renaming a field leaves its key unchanged.
            AddMapping<bool>("allowGachaCarsToShowInShop", () => allowGachaCarsToShowInShop, false);
        }
	}
}
