/*
 * Holds game settings as mutable static fields. One part is the string keys that name settings
 * groups and the values inside them. The other part is default values, which stay in effect until
 * other code overwrites them. Because the defaults are plain static fields, a change applies to
 * any reader that runs afterwards. EnemyController, for example, copies the chasing tables only
 * when its Init runs.
 */
using UnityEngine;

using System.Collections.Generic;

namespace Welnora.Rush.Utils {
    public static class GameSettings {


        /// <summary>
        /// This flag is read where banner ads are set up for slow devices.
        /// </summary>
        public static bool IsBannersAdsDisabledForSlowDevices = true;

        #region TokenKeys
        public const string ShowRateUsAfterPlayCountToken = "ShowRateUsAfterPlayCount";
        public const string GetAppDataIntervalToken = "GetAppDataInterval";
        public const string WatchAdIntervalToken = "WatchAdInterval";
        public const string ThemesVisibilityToken = "ThemesVisibility";
        public const string CustomColorsToken = "CustomColors";
        public const string AdBannersEnabledToken = "AdBannersEnabled";


        /// <summary>
        /// Several constants share one string ("Schedule", "GemCount"). They stay distinct only
        /// because each is read inside a different settings group.
        /// </summary>
        public const string GemDensitySliderScheduleToken = "SliderSchedule";
        public const string GemDensityBoardScheduleToken = "BoardSchedule";
        public const string LevelAvailabilityGameplayScheduleToken = "Gameplay";
        public const string LevelAvailabilityPackIndexScheduleToken = "PackIndex";
        public const string GemDensityGemCountToken = "GemCount";

        public const string GemDensity = "GemDensity";
        public const string LevelAvailability = "LevelAvailability";

        public const string RewardedVideoGemCountToken = "GemCount";
        public const string RewardedVideoFrequencyToken = "Frequency";

        public const string PrizeScheduleToken = "PrizeSchedule";
        public const string PrizeValuesToken = "PrizeValues";

        public const string NoAdsToken = "NoAds";
        public const string NoAdsIAPIDToken = "IAP";

        public const string IsBugsnagDisabledToken = "BugSnagDisabled";

        public const string IsBannerDisabledToken = "BannerDisabled";

        public const string DistanceSettingsToken = "Distance";
        public const string DistanceScheduleToken = "Schedule";
        public const string MaxDistancesListToken = "MaxDistances";


        public const string SlowDevicePoolSizeToken = "SlowDevicePoolSize";
        public const string SlowDeviceLevelsPerLoadToken = "SlowDeviceLevelsPerLoad";

        public const string FastDevicePoolSizeToken = "FastDevicePoolSize";
        public const string FastDeviceLevelsPerLoadToken = "FastDeviceLevelsPerLoad";

        public const string BonusSettingGameplaySchedule = "GameplaySchedule";
        public const string BonusSettingsPipeBoards = "PipeBoards";
        public const string PipeDensity = "PipeDensity";

        public const string GemPacksToken = "GemPacks";
        public const string GemPackIapsToken = "PacksIAP";

        public const string GemPack1Token = "Pack1";
        public const string GemPack2Token = "Pack2";

        public const string GemPackPercentToken = "DiscountPercent";
        public const string GemPackAmmountToken = "Amount";

        public const string SpeedSettingsToken = "Speed";
        public const string SpeedSettingsAccScheduleToken = "Schedule";
        public const string SpeedSettingsAnimDurationList = "JumpDurations";
        public const string SpeedSettingsDelayList = "Delays";

        public const string EnemyInvisibleGameplayCountToken = "EnemyInvisibleGameplayCount";
        public const string GameplayMappingsToken = "GameplayMappings";
        public const string InvisibilityMappingToken = "InvisibilityMapping";
        public const string InvisibilityMappingScheduleToken = "Schedule";
        public const string InvisibilityMappingShowAfterScoreToken = "ShowAfterScore";
        public const string GameplayMappingsScheduleToken = "Schedule";
        public const string GameplayMappingsSettingGroupsToken = "SettingGroups";
        #endregion

        #region Defaults
        /// <summary>
        /// These are parallel arrays: entry i of the board schedule pairs with entry i of the gem
        /// count, so both must keep the same length.
        /// </summary>
        public static int[] GemDensityBoardSchedule = new int[] { 5, 7, 10 };
        public static int[] GemDensityGemCountPerBoard = new int[] { 3, 4, 5 };

        /// <summary>
        /// This is a parallel pair: the gameplay count at index i goes with the pack index at index
        /// i.
        /// </summary>
        public static int[] LevelAvailabilityGamePlaySchedule = new int[] { 50, 50, 100 };
        public static int[] LevelAvailabilityPackIndexSchedule = new int[] { 1, 2, 3 };

        public static int ShowRateUsAfterPlayCount = 12;
        public static int GetAppDataInterval = 10;

        /// <summary>
        /// Pool size and levels loaded per batch are chosen by device speed.
        /// </summary>
        public static int SlowDevicePoolSize = 10;
        public static int SlowDeviceLevelsPerLoad = 4;
        public static int FastDevicePoolSize = 30;
        public static int FastDeviceLevelsPerLoad = 10;

        public static int RewardedVideoGemCount = 25;
        public static int RewardedVideoFrequency = 4;
        /// <summary>
        /// This is a parallel pair: the invisibility schedule entry at index i goes with the score
        /// threshold at index i.
        /// </summary>
        public static int[] EnemyInvisibilitySchedule = new int[] { 2, 2, 1 };
        public static int[] EnemyInvisibilityShowAfterScores = new int[] { 50, 30, 15 };

        /// <summary>
        /// EnemyController indexes this with its speed index, which reaches at most 9 under the
        /// default 10-entry duration table, so only the first ten entries are read.
        /// </summary>
        public static int[] EnemyDistanceList = new int[] { 9, 8, 7, 6, 5, 5, 5, 5, 5, 5, 5, 5 };
        /// <summary>
        /// Each inner array is a two-number pair. The layout is the same for all three entries.
        /// </summary>
        public static int[][] SliderSchedule = new int[][] { new int[] { 3, 5 }, new int[] { 4, 7 }, new int[]  {5, 7} };
        public static float EnemyMaxDistanceLimit = 6;
        public static int EnemyJumpCountToChangeMax = 200;
        public static int IncentivizedAdGemsCount = 20;
        /// <summary>
        /// PipeSchedule has seven entries and PipeBoards has seven pairs, so an index into one also
        /// fits the other.
        /// </summary>
        public static int[] PipeSchedule = new int[] { 6, 10, 10, 10, 20, 20, 30};
        public static int[][] PipeBoards = new int[][]
        {
            new int[]{ 0, 0 },
            new int[]{ 0, 1 },
            new int[]{ 0, 2 },
            new int[]{ 1, 3 },
            new int[]{ 2, 4 },
            new int[]{ 2, 5 },
            new int[]{ 2, 9 }
        };

        /// <summary>
        /// These are in-app purchase product ids with the gem amount of each pack. The percent
        /// fields belong to the second and third packs.
        /// </summary>
        public static string GemPack1Iap = "com.telbetor.versus.gempack1";
        public static int GemPack1Ammount = 500;

        public static string GemPack2Iap = "com.telbetor.versus.gempack2";
        public static int GemPack2Ammount = 2000;
        public static float BuyGemsSaveSecondItemsPercent = 25;

        public static string GemPack3Iap = "com.telbetor.versus.gempack3";
        public static int GemPack3Ammount = 5000;
        public static float BuyGemsSaveThirdItemsPercent = 50;

        public static string NoAdsProductId = "com.telbetor.versus.noads";

        /// <summary>
        /// Theme visibility is keyed by theme index as a string ("0" to "15"), with every theme
        /// visible by default. The values are boxed as object.
        /// </summary>
        public static Dictionary<string, object> ThemesVisibility = new Dictionary<string, object>()
		{
			{ "0", true },
			{ "1", true },
			{ "2", true },
			{ "3", true },
			{ "4", true },
			{ "5", true },
			{ "6", true },
			{ "7", true },
			{ "8", true },
			{ "9", true },
			{ "10", true },
			{ "11", true },
            { "12", true },
            { "13", true },
            { "14", true },
            { "15", true }
        };

		/// <summary>
		/// Hex color strings keyed by theme index; only the listed themes have an entry.
		/// </summary>
		public static Dictionary<string, object> CustomColors = new Dictionary<string, object>()
		{
            { "5" , "#a43db1" },
            { "1" , "#69790f" },
            { "4" , "#a94622" },
            { "2" , "#883b40" },
            { "7" , "#557512" },
            { "10" , "#316906" },
            { "12" , "#046866" }
        };

        /// <summary>
        /// Maps each language name to its position, 0 to 16.
        /// </summary>
        public static Dictionary<string, object> LanguageOrderDictionary = new Dictionary<string, object>()
	    {
		    { "English", 0 },
		    { "Spanish", 1 },
		    { "Korean", 2 },
		    { "Chinese", 3 },
		    { "French", 4 },
		    { "German", 5 },
            { "Italian", 6},
		    { "Portuguese", 7 },
            { "PortugueseBr", 8},
            { "Armenian", 9},
            { "Danish", 10},
		    { "Thai", 11 },
		    { "Russian", 12 },
		    { "Bulgarian", 13 },
		    { "Ukrainian", 14 },
            { "Turkish", 15 },
            { "Japanese", 16 }

	    };


        /// <summary>
        /// The cumulative jumps at which the enemy steps to the next speed level are 30, 50, 70,
        /// 90, 110, 150, 200, 250 and 490. The final 999 means max speed is flagged after jump
        /// 1489.
        /// </summary>
        public static int[] ChasingAccelerationSchedule = new int[] { 30, 20, 20, 20, 20, 40, 50, 50, 240, 999 };
        /// <summary>
        /// This table must be at least as long as ChasingAnimDurationList, which sets how many
        /// speed levels exist. In the defaults every level has the same delay and duration, so only
        /// the distance changes between levels.
        /// </summary>
        public static float[] ChasingDelayList = new float[] { 0.2f, 0.2f, 0.2f, 0.2f, 0.2f, 0.2f, 0.2f, 0.2f, 0.2f, 0.2f };
        public static float[] ChasingAnimDurationList = new float[] { 0.1f, 0.1f, 0.1f, 0.1f, 0.1f, 0.1f, 0.1f, 0.1f, 0.1f, 0.1f };
        public static float EnemyMaxDistanceFromHero = 8;
        /// <summary>
        /// This has no default and stays null until it is assigned.
        /// </summary>
        public static Dictionary<string, object> Heroes;
        public static bool IsBugsnagDisabled = false;
        /// <summary>
        /// Two values packed into one string and separated by '|', such as "5|5", paired by
        /// position with the setting group names on the next line.
        /// </summary>
        public static string GameplayMappingSchedule = "5|5";
        public static string GameplayMappingSettingGroups = "Settings1|DefaultSettings";
        #endregion
    }
}
