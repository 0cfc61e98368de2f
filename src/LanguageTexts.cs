/*
 * Groups localized UI strings into nested static classes, each property pairing a constant key
 * with a lookup through the shared languageManager field. Nothing is cached: every property read
 * calls GetTextValue again. After RushLangManager.ChangeLanguage assigns the field and switches
 * the language, the same property returns text in the new language. Character names have no fixed
 * keys; they are built at call time from a prefix and a skin identifier.
 */
using System;

using SmartLocalization;
using UnityEngine;
using Welnora.Rush.Skin;

public class LanguageTexts
{
    /// <summary>
    /// Assigned by RushLangManager.ChangeLanguage and null until then, so reading any property here
    /// before RushLangManager.Init has run fails with a null reference.
    /// </summary>
    public static LanguageManager languageManager;

    #region Common
    /// <summary>
    /// Strings shared across screens: the versus label, the loading title, share text, and the rate
    /// and update prompts with their button labels. Some property names repeat the class name
    /// (CommonRateTitle) and others do not (RateMessage); callers use them as they stand.
    /// </summary>
    public static class Common
    {
        /// <summary>
        /// Each constant is the key looked up in the localization data. Renaming the property
        /// changes nothing at runtime, but changing the string breaks the lookup unless the data
        /// has the same key.
        /// </summary>
        const string CommonVS = "Common_VS";
        public static string VS { get { return languageManager.GetTextValue(CommonVS); } }

        const string CommonLoadingTitleToken = "Common_LoadingTitle";
        public static string LoadingTitle { get { return languageManager.GetTextValue(CommonLoadingTitleToken); } }

        const string CommonShareMessageToken = "Common_ShareMessage";
        public static string ShareMessage { get { return languageManager.GetTextValue(CommonShareMessageToken); } }

        const string CommonRateMessageToken = "Common_RateMessage";
        public static string RateMessage { get { return languageManager.GetTextValue(CommonRateMessageToken); } }

        const string CommonRateTitleToken = "Common_RateTitle";
        public static string CommonRateTitle { get { return languageManager.GetTextValue(CommonRateTitleToken); } }

        const string CommonRateNoThanksToken = "Common_RateNoThanks";
        public static string CommonRateNoThanks { get { return languageManager.GetTextValue(CommonRateNoThanksToken); } }

        const string CommonRateNowToken = "Common_RateNow";
        public static string CommonRateNow { get { return languageManager.GetTextValue(CommonRateNowToken); } }

        const string CommonUpdateMessageToken = "Common_UpdateMessage";
        public static string UpdateMessage { get { return languageManager.GetTextValue(CommonUpdateMessageToken); } }

        const string CommonUpdateTitleToken = "Common_UpdateTitle";
        public static string CommonUpdateTitle { get { return languageManager.GetTextValue(CommonUpdateTitleToken); } }

        const string CommonUpdateLaterToken = "Common_UpdateLater";
        public static string CommonUpdateLater { get { return languageManager.GetTextValue(CommonUpdateLaterToken); } }

        const string CommonUpdateNowToken = "Common_UpdateNow";
        public static string CommonUpdateNow { get { return languageManager.GetTextValue(CommonUpdateNowToken); } }

		/// <summary>
		/// The key says RestoreIAP while the property says ItemsAreRestored; the key, not the
		/// property name, decides which text appears.
		/// </summary>
		const string CommonItemsAreRestoredToken = "Common_RestoreIAP";
		public static string CommonItemsAreRestored { get { return languageManager.GetTextValue(CommonItemsAreRestoredToken); } }

		const string CommonItemsRestoreCloseToken = "Common_RestoreClose";
		public static string CommonItemsRestoreClose { get { return languageManager.GetTextValue(CommonItemsRestoreCloseToken); } }
    }
    #endregion    

    #region TutorialTexts
    /// <summary>
    /// Tutorial prompts. Several property names keep the Tutorial_ prefix of their keys and others
    /// drop it, so search by key when tracing where a text is used.
    /// </summary>
    public static class TutorialTexts
    {
        const string Tutorial_BonusLevelToken = "Tutorial_BonusLevel";
        public static string Tutorial_BonusLevelText { get { return languageManager.GetTextValue(Tutorial_BonusLevelToken); } }

        const string Tutorial_ObstaclesToken = "Tutorial_Obstacles";
        public static string Tutorial_ObstaclesText { get { return languageManager.GetTextValue(Tutorial_ObstaclesToken); } }

        const string Tutorial_EnemyToken = "Tutorial_Enemy";
        public static string Tutorial_EnemyText { get { return languageManager.GetTextValue(Tutorial_EnemyToken); } }

        const string TapRightSideToken = "Tutorial_TapRightSide";
        public static string TapRightSide { get { return languageManager.GetTextValue(TapRightSideToken); } }

        const string TapLeftSideToken = "Tutorial_TapLeftSide";
        public static string TapLeftSide { get { return languageManager.GetTextValue(TapLeftSideToken); } }

        const string TapToPlayToken = "Tutorial_TapToPlay";
        public static string TapToPlay { get { return languageManager.GetTextValue(TapToPlayToken); } }

        const string RunMessageToken = "Tutorial_RunMessage";
        public static string RunMessage { get { return languageManager.GetTextValue(RunMessageToken); } }
    }
    #endregion

    #region PopupTexts
    /// <summary>
    /// Popup texts, grouped by region for settings, skin preview, gem purchase, level end and
    /// language selection. All share the one languageManager field, so they switch language
    /// together.
    /// </summary>
    public static class PopupTexts
    {
        const string SettingsTitleToken = "PopupSettings_Title";
        public static string SettingsTitle { get { return languageManager.GetTextValue(SettingsTitleToken); } }


        const string SkinPreviewUnlockedOutOfToken = "PopupSkinPreview_UnlockedOutOf";
        public static string SkinPreviewUnlockedOutOf { get { return languageManager.GetTextValue(SkinPreviewUnlockedOutOfToken); } }

        const string SkinPreviewProcessingToken = "PopupSkinPreview_Processing";
        public static string SkinPreviewProcessing { get { return languageManager.GetTextValue(SkinPreviewProcessingToken); } }

        const string SkinPreviewLikeWelnoraToken = "PopupSkinPreview_LikeWelnora";
        public static string SkinPreviewLikeWelnora { get { return languageManager.GetTextValue(SkinPreviewLikeWelnoraToken); } }

        const string SkinPreviewLikeTelbetorToken = "PopupSkinPreview_LikeTelbetor";
        public static string SkinPreviewLikeTelbetor { get { return languageManager.GetTextValue(SkinPreviewLikeTelbetorToken); } }

        const string SkinPreviewFollowTelbetorToken = "PopupSkinPreview_FollowTelbetor";
        public static string SkinPreviewFollowTelbetor { get { return languageManager.GetTextValue(SkinPreviewFollowTelbetorToken); } }

        const string SkinPreviewFollowWelnoraToken = "PopupSkinPreview_FollowWelnora";
        public static string SkinPreviewFollowWelnora { get { return languageManager.GetTextValue(SkinPreviewFollowWelnoraToken); } }

        const string SkinPreviewLikeButtonToken = "PopupSkinPreview_BtnLike";
        public static string SkinPreviewLikeButton { get { return languageManager.GetTextValue(SkinPreviewLikeButtonToken); } }

        const string SkinPreviewFollowButtonToken = "PopupSkinPreview_BtnFollow";
        public static string SkinPreviewFollowButton { get { return languageManager.GetTextValue(SkinPreviewFollowButtonToken); } }

        const string PopupSkinPreviewPlayToken = "PopupSkinPreview_Play";
        public static string SkinPreviewPlay { get { return languageManager.GetTextValue(PopupSkinPreviewPlayToken); } }

        /// <summary>
        /// Unlike its neighbours this constant has no Token suffix, but it is used the same way, as
        /// a lookup key.
        /// </summary>
        const string PopupSkinPreviewNotAvailable = "PopupSkinPreview_NotAvailable";
        public static string SkinPreviewNotAvailable { get { return languageManager.GetTextValue(PopupSkinPreviewNotAvailable); } }

        #region BuyGems        
        const string BuyGemsTitleToken = "PopupBuyGems_Title";
        public static string BuyGemsTitle { get { return languageManager.GetTextValue(BuyGemsTitleToken); } }

        /// <summary>
        /// The key says Discount while the property says Save; the key decides the text shown.
        /// </summary>
        const string BuyGemsSaveToken = "PopupBuyGems_Discount";
        public static string BuyGemsSave { get { return languageManager.GetTextValue(BuyGemsSaveToken); } }

        const string BuyGemsNoAdsTextToken = "PopupBuyGems_Notification";
        public static string BuyGemsNoAdsText { get { return languageManager.GetTextValue(BuyGemsNoAdsTextToken); } }

        const string BuyGemsTxtGemsToken = "PopupBuyGems_Gems";
        public static string BuyGemsTxtGems { get { return languageManager.GetTextValue(BuyGemsTxtGemsToken); } }
        #endregion
        
        #region LevelEnd

        const string LevelEndBestScoreToken = "PopupLevelEnd_BestScore";
        public static string LevelEndBest { get { return languageManager.GetTextValue(LevelEndBestScoreToken); } }

        const string LevelEndTapToReplayToken = "PopupLevelEnd_TapToReplay";
        public static string LevelEndTapToReplay { get { return languageManager.GetTextValue(LevelEndTapToReplayToken); } }

        const string LevelEndNewHighscoreToken = "PopupLevelEnd_NewHighscore";
        public static string LevelEndNewHighscore { get { return languageManager.GetTextValue(LevelEndNewHighscoreToken); } }

        const string LevelEndEarnFreeGemsToken = "PopupLevelEnd_EarnGems";
        public static string LevelEndEarnFreeGems { get { return languageManager.GetTextValue(LevelEndEarnFreeGemsToken); } }

        /// <summary>
        /// The key ends in ThanksMessage while the property names a gem heap message; only the key
        /// matters for the lookup.
        /// </summary>
        const string LevelEndGemHeapMessageToken = "PopupLevelEnd_ThanksMessage";
        public static string LevelEndGemHeapMessage { get { return languageManager.GetTextValue(LevelEndGemHeapMessageToken); } }

        #endregion

        #region Language popup
        const string LanguageTitleToken = "PopupLanguages_Title";
        public static string LanguageTitle { get { return languageManager.GetTextValue(LanguageTitleToken); } }
        #endregion

    }
    #endregion
    #region Characters
    /// <summary>
    /// Character names are looked up per skin rather than through fixed properties, so each new
    /// SkinId value needs matching keys in the localization data.
    /// </summary>
    public static class Characters
    {
        /// <summary>
        /// Prefix for the main name key; the skin identifier's string form is appended after the
        /// underscore.
        /// </summary>
        const string Char = "Hero_";

        const string CharAlt = "HeroAlt_";

        /// <summary>
        /// Builds the key by concatenating the prefix with skinId's string form, so a skin whose
        /// string form is X is looked up as Hero_X.
        /// </summary>
        public static string GetCharacterName(SkinId skinId)
        {
            return languageManager.GetTextValue(Char + skinId);
        }

        /// <summary>
        /// Same scheme with the HeroAlt_ prefix, so every skin needs a second key for this
        /// alternate name.
        /// </summary>
        public static string GetCharacterAltername(SkinId skinId)
        {
            return languageManager.GetTextValue(CharAlt + skinId);
        }

    }
    #endregion

}
