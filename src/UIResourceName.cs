/*
 * Names the UI images, grouped by the screen or element that uses them. The groups cover the start
 * popup, settings, gem buying, the end popup, the skins popup, language flags and titles, the
 * tutorial, and skin preview.
 */
using Welnora.Utils;

/// <summary>
/// Values are implicit and numbered by position from 0. Inserting or reordering members changes the
/// number of every later member, while appending at the end keeps existing numbers.
/// </summary>
public enum UIResourceName
{
    StartPopupLogo,
    ExclamationShadow,
    ExclamationIcon,
    ExclamationSign,
    ExclamationIconFlat,
    LikeIcon,
    LeaderboardIcon,
    RateIcon,
    PlayIcon,
    SettingsIcon,
    SettingsLanguageIcon,
    SettingsIapIcon,
    SettingsNoAdsIcon,
    SettingsMusicOnIcon,
    SettingsMusicOffIcon,
    SettingsSoundOnIcon,
    SettingsSoundOffIcon,
    /// <summary>
    /// Gem buying uses three numbered base and icon pairs, matched by index 1 to 3.
    /// </summary>
    BayGemsBase1,
    BayGemsBase2,
    BayGemsBase3,
    BayGemsIcon1,
    BayGemsIcon2,
    BayGemsIcon3,
    CommonBtnClose,
    CommonGemIcon,
    EndPopupWatchAdBg,
    EndPopupWatchAdIcon,
    EndPopupHomeIcon,
    EndPopupShareIcon,
    EndPopupShareIconShadow,
    EndPopupShareIconFlat,
    EndPopupPolaroidFrame,
    EndPopupPolaroidLogo,
    CommonPlusIcon,
    SkinsPopupGemIcon,
    SkinsPopupPlusIcon,
    CommonBtnBack,
    CommonBorder,

    /// <summary>
    /// One flag per language; the Greek flag and title are a separate pair further down.
    /// </summary>
    LanguageFlagEn,
    LanguageFlagEs,
    LanguageFlagCh,
    LanguageFlagKo,
    LanguageFlagFr,
    LanguageFlagDe,
    LanguageFlagIt,
    LanguageFlagPt,
    LanguageFlagPtBr,
    LanguageFlagAm,
    LanguageFlagDa,
    LanguageFlagTh,
    LanguageFlagRu,
    LanguageFlagUk,
    LanguageFlagBg,
    LanguageFlagTr,
    LanguageFlagJp,

    /// <summary>
    /// Titles follow the same language order as the flags above: En, Es, Ch and so on through Jp.
    /// </summary>
    LanguageTitleEn,
    LanguageTitleEs,
    LanguageTitleCh,
    LanguageTitleKo,
    LanguageTitleFr,
    LanguageTitleDe,
    LanguageTitleIt,
    LanguageTitlePt,
    LanguageTitlePtBr,
    LanguageTitleAm,
    LanguageTitleDa,
    LanguageTitleTh,
    LanguageTitleRu,
    LanguageTitleUk,
    LanguageTitleBg,
    LanguageTitleTr,
    LanguageTitleJp,

    SkinPreviewBtnFwd,
    SkinPreviewBtnBack,

    TutorialFinger,
    TutorialCircle,

    TutorialTileLeft,
    TutorialTileRight,

    TutorialSeparator,

    CommonHelpIcon,

    SkinPreviewBg,
    SkinPreviewLockedBg,
    SkinPreviewUnlockedBg,
    SkinPreviewSelectedBg,

    SkinPreviewPremiumIcon,
    SkinPreviewPremiumIconSmall,

    CommonBubble,
    CommonBubbleArrow,

    SkinsPopupFacebookIcon,
    SkinsPopupTwitterIcon,

    SkinsPopupBtnBgUnlock,
    SkinsPopupBtnBgPlay,
    SkinsPopupBtnBgFacebook,
    SkinsPopupBtnBgTwitter,

    SkinsPopupFacebookIconTrans,
    SkinsPopupTwitterIconTrans,

    SkinsPopupReverseIcon,
    SkinsPopupLockIcon,
    SkinsPopupNoConnectionIcon,

    Pixel,

    SkinsPopupSelectedDot,
    SkinsPopupUnselectedDot,

    /// <summary>
    /// Greek flag and title, placed apart from the language groups above.
    /// </summary>
    LanguageFlagEl,
    LanguageTitleEl,

    TutorialArrow,

    SettingsWelnoraLogo,
    SettingsInfoBG,
    SettingsInfoArrow,
    SettingsInfoZombie,

    WatchAdBlinker,
    SkinPairUIExclamationIcon
}
