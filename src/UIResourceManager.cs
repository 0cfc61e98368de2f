using System.Linq;
using System.Collections.Generic;
using UnityEngine;

public class UIResourceManager : MonoBehaviour
{
    #region EXPOSED VARIABLES
    /// <summary>Obstacle Top Sprite</summary>
	public List<Sprite> obstacleTops;
	/// <summary>Obstacle Bottom Sprite</summary>
	public List<Sprite> obstacleBottoms;
	/// <summary>Tile Button Sprites</summary>
	public List<Sprite> tileButtons;
    /// <summary>End Popup platform Sprites</summary>
    public List<Sprite> endPopupPlatforms;
    /// <summary>StartPopup logo sprite</summary>
	public Sprite startPopupLogo;
	/// <summary>ExclamationShadow</summary>
	public Sprite exclamationShadow;
	/// <summary>ExclamationIcon</summary>
	public Sprite exclamationIcon;
    /// <summary>ExclamationIconFlat</summary>
	public Sprite exclamationIconFlat;
    /// <summary>ExclamationSign</summary>
	public Sprite exclamationSign;
	/// <summary>Like Icon</summary>
	public Sprite likeIcon;
    /// <summary>Leaderboard Icon</summary>
	public Sprite leaderboardIcon;
	/// <summary>Rate icon</summary>
	public Sprite rateIcon;
	/// <summary>Play icon</summary>
	public Sprite playIcon;
	/// <summary>Settings Icon</summary>
	public Sprite settingsIcon;
	/// <summary>Settings Language Icon</summary>
	public Sprite settingsLanguageIcon;
	/// <summary>Settings Iap Icon</summary>
	public Sprite settingsIapIcon;
	/// <summary>Settings NoAds Icon</summary>
	public Sprite settingsNoAdsIcon;
	/// <summary>Settings Music On Icon</summary>
	public Sprite settingsMusicOnIcon;
	/// <summary>Settings Music Off Icon</summary>
	public Sprite settingsMusicOffIcon;
	/// <summary>Settings Sound On Icon</summary>
	public Sprite settingsSoundOnIcon;
	/// <summary>Settings Sound Off Icon</summary>
	public Sprite settingsSoundOffIcon;
	/// <summary>Settings Welnora Logo</summary>
	public Sprite settingsWelnoraLogo;
	/// <summary>Settings Info BG</summary>
	public Sprite settingsInfoBG;
	/// <summary>Settings Info Arrow</summary>
	public Sprite settingsInfoArrow;
	/// <summary>Settings Info Zombie</summary>
	public Sprite settingsInfoZombie;
	/// <summary>Buy Gems base 1</summary>
	public Sprite buyGemsBase1;
	/// <summary>Buy Gems base 2</summary>
	public Sprite buyGemsBase2;
	/// <summary>Buy Gems base 3</summary>
	public Sprite buyGemsBase3;
	/// <summary>Buy Gems icon 1</summary>
	public Sprite buyGemsIcon1;
	/// <summary>Buy Gems icon 2</summary>
	public Sprite buyGemsIcon2;
	/// <summary>Buy Gems icon 3</summary>
	public Sprite buyGemsIcon3;
	/// <summary>Common btn close</summary>
	public Sprite commonBtnClose;
	/// <summary>Common gem icon</summary>
	public Sprite commonGemIcon;
	/// <summary>Common plus icon</summary>
	public Sprite commonPlusIcon;
	/// <summary>Common border frame</summary>
	public Sprite commonBorder;
	/// <summary>End popup Watch Ad BG</summary>
	public Sprite endPopupWatchAdBg;
	/// <summary>End popup Watch Ad Icon</summary>
	public Sprite endPopupWatchAdIcon;
	/// <summary>End popup Home Icon</summary>
	public Sprite endPopupHomeIcon;
	/// <summary>End popup Share Icon</summary>
	public Sprite endPopupShareIcon;
	/// <summary>End popup Share Icon Shadow</summary>
	public Sprite endPopupShareIconShadow;
	/// <summary>End popup Share Icon Flat</summary>
	public Sprite endPopupShareIconFlat;
	/// <summary>End popup Polaroid Frame</summary>
	public Sprite endPopupPolaroidFrame;
	/// <summary>End popup Polaroid Logo</summary>
	public Sprite endPopupPolaroidLogo;
	/// <summary>Skin popup Gem Icon</summary>
	public Sprite skinsPopupGemIcon;
	/// <summary>Skin popup Plus Icon</summary>
	public Sprite skinsPopupPlusIcon;
	/// <summary>Settings popup back button</summary>
	public Sprite commonBtnBack;
	/// <summary>Language popup flag "English"</summary>
	public Sprite languageFlagEn;
	/// <summary>Language popup flag "Spanish"</summary>
	public Sprite languageFlagEs;
	/// <summary>Language popup flag "Chinese"</summary>
	public Sprite languageFlagCh;
	/// <summary>Language popup flag "Korean"</summary>
	public Sprite languageFlagKo;
	/// <summary>Language popup flag "French"</summary>
	public Sprite languageFlagFr;
	/// <summary>Language popup flag "German"</summary>
	public Sprite languageFlagDe;
	/// <summary>Language popup flag "Italian"</summary>
	public Sprite languageFlagIt;
	/// <summary>Language popup flag "Portuguese"</summary>
	public Sprite languageFlagPt;
	/// <summary>Language popup flag "Brazilian Portuguese"</summary>
	public Sprite languageFlagPtBr;
	/// <summary>Language popup flag "Amharic"</summary>
	public Sprite languageFlagAm;
	/// <summary>Language popup flag "Danish"</summary>
	public Sprite languageFlagDa;
    /// <summary>Language popup flag "Thai"</summary>
    public Sprite languageFlagTh;
    /// <summary>Language popup flag "Russian"</summary>
    public Sprite languageFlagRu;
    /// <summary>Language popup flag "Ukrainian"</summary>
    public Sprite languageFlagUk;
    /// <summary>Language popup flag "Bulgarian"</summary>
    public Sprite languageFlagBg;
    /// <summary>Language popup flag "Turkish"</summary>
    public Sprite languageFlagTr;
    /// <summary>Language popup flag "Japanese"</summary>
    public Sprite languageFlagJp;
    /// <summary>Language popup flag "Greek"</summary>
    public Sprite languageFlagEl;
    /// <summary>Language popup title "English"</summary>
	public Sprite languageTitleEn;
	/// <summary>Language popup title "Spanish"</summary>
	public Sprite languageTitleEs;
	/// <summary>Language popup title "Chinese"</summary>
	public Sprite languageTitleCh;
	/// <summary>Language popup title "Korean"</summary>
	public Sprite languageTitleKo;
	/// <summary>Language popup title "French"</summary>
	public Sprite languageTitleFr;
	/// <summary>Language popup title "German"</summary>
	public Sprite languageTitleDe;
	/// <summary>Language popup title "Italian"</summary>
	public Sprite languageTitleIt;
	/// <summary>Language popup title "Portuguese"</summary>
	public Sprite languageTitlePt;
	/// <summary>Language popup title "Brazilian Portuguese"</summary>
	public Sprite languageTitlePtBr;
	/// <summary>Language popup title "Amharic"</summary>
	public Sprite languageTitleAm;
	/// <summary>Language popup title "Danish"</summary>
	public Sprite languageTitleDa;
    /// <summary>Language popup title "Thai"</summary>
    public Sprite languageTitleTh;
    /// <summary>Language popup title "Russian"</summary>
    public Sprite languageTitleRu;
    /// <summary>Language popup title "Ukrainian"</summary>
    public Sprite languageTitleUk;
    /// <summary>Language popup title "Bulgarian"</summary>
    public Sprite languageTitleBg;
    /// <summary>Language popup title "Turkish"</summary>
    public Sprite languageTitleTr;
    /// <summary>Language popup title "Japanese"</summary>
    public Sprite languageTitleJp;
    /// <summary>Language popup title "Greek"</summary>
    public Sprite languageTitleEl;
    /// <summary>Skin preview buttons fwd</summary>
    public Sprite skinPreviewBtnFwd;
	/// <summary>Skin preview buttons back</summary>
	public Sprite skinPreviewBtnBack;
	/// <summary>Tutorial finger sprite</summary>
	public Sprite tutorialFinger;
	/// <summary>Tutorial circle sprite</summary>
	public Sprite tutorialCircle;
	/// <summary>Tutorial tile left sprite</summary>
	public Sprite tutorialTileLeft;
	/// <summary>Tutorial tile right sprite</summary>
	public Sprite tutorialTileRight;
	/// <summary>Tutorial tile rhythm separator sprite</summary>
	public Sprite tutorialSeparator;
	/// <summary>Tutorial arrow sprite</summary>
	public Sprite tutorialArrow;
	/// <summary>Common Help Icon</summary>
	public Sprite commonHelpIcon;
	/// <summary>Common Help Bubble</summary>
	public Sprite commonBubble;
	/// <summary>Skin preview background</summary>
	public Sprite skinPreviewBg;
	/// <summary>Skin preview locked background</summary>
	public Sprite skinPreviewLockedBg;
	/// <summary>Skin preview unlocked background</summary>
	public Sprite skinPreviewUnlockedBg;
	/// <summary>Skin preview selected background</summary>
	public Sprite skinPreviewSelectedBg;
    /// <summary>Common bubble arrow</summary>
	public Sprite commonBubbleArrow;
	/// <summary>Facebook icon</summary>
	public Sprite skinsPopupFacebookIcon;
	/// <summary>Twitter icon</summary>
	public Sprite skinsPopupTwitterIcon;
	/// <summary>Get button background (blue)</summary>
	public Sprite skinsPopupBtnBgUnlock;
	/// <summary>Play button background (blue)</summary>
	public Sprite skinsPopupBtnBgPlay;
	/// <summary>Facebook button background (darkblue)</summary>
	public Sprite skinsPopupBtnBgFacebook;
	/// <summary>Twitter button background (lightblue)</summary>
	public Sprite skinsPopupBtnBgTwitter;
	/// <summary>Facebook icon transparent</summary>
	public Sprite skinsPopupFacebookIconTrans;
	/// <summary>Twitter icon transparent</summary>
	public Sprite skinsPopupTwitterIconTrans;
	/// <summary>Skins popup reverse icon (or arrow)</summary>
	public Sprite skinsPopupReverseIcon;
	/// <summary>Skins popup lock icon</summary>
	public Sprite skinsPopupLockIcon;
	/// <summary>Skins popup no connection icon</summary>
	public Sprite skinsPopupNoConnectionIcon;
    /// <summary>Skins popup selected dot</summary>
    public Sprite skinsPopupSelectedDot;
    /// <summary>Skins popup unselected dot</summary>
    public Sprite skinsPopupUnselectedDot;
	/// <summary>Pixel</summary>
	public Sprite pixel;
    /// <summary>watch ad blinker</summary>
    public Sprite watchAdBlinker;
	/// <summary>Skin Pair UI exclamation icon</summary>
	public Sprite skinPairUIExclamationIcon;
    #endregion

    // Private variables
    private Dictionary<UIResourceName, Sprite> _resources;
    
    // Singleton
    private static UIResourceManager _instance;

    public static UIResourceManager Instance
    {
        get { return _instance; }
    }

    void Awake()
    {
        // Set singleton
        _instance = this;

        InitResources();

        OrderLists();
    }

    void OrderLists()
    {
        obstacleTops = obstacleTops.OrderBy(item => item.name).ToList();
        obstacleBottoms = obstacleBottoms.OrderBy(item => item.name).ToList();
        tileButtons = tileButtons.OrderBy(item => item.name).ToList();
        endPopupPlatforms = endPopupPlatforms.OrderBy(item => item.name).ToList();
    }

    void InitResources()
    {
        _resources = new Dictionary<UIResourceName, Sprite>();
        _resources.Add(UIResourceName.StartPopupLogo, startPopupLogo);
        _resources.Add(UIResourceName.ExclamationShadow, exclamationShadow);
        _resources.Add(UIResourceName.ExclamationIcon, exclamationIcon);
        _resources.Add(UIResourceName.ExclamationSign, exclamationSign);
        _resources.Add(UIResourceName.ExclamationIconFlat, exclamationIconFlat);
        _resources.Add(UIResourceName.LikeIcon, likeIcon);
        _resources.Add(UIResourceName.LeaderboardIcon, leaderboardIcon);
        _resources.Add(UIResourceName.RateIcon, rateIcon);
        _resources.Add(UIResourceName.PlayIcon, playIcon);
        _resources.Add(UIResourceName.SettingsIcon, settingsIcon);
        _resources.Add(UIResourceName.SettingsLanguageIcon, settingsLanguageIcon);
        _resources.Add(UIResourceName.SettingsIapIcon, settingsIapIcon);
        _resources.Add(UIResourceName.SettingsNoAdsIcon, settingsNoAdsIcon);
        _resources.Add(UIResourceName.SettingsMusicOnIcon, settingsMusicOnIcon);
        _resources.Add(UIResourceName.SettingsMusicOffIcon, settingsMusicOffIcon);
        _resources.Add(UIResourceName.SettingsSoundOnIcon, settingsSoundOnIcon);
        _resources.Add(UIResourceName.SettingsSoundOffIcon, settingsSoundOffIcon);
        _resources.Add(UIResourceName.SettingsWelnoraLogo, settingsWelnoraLogo);
        _resources.Add(UIResourceName.SettingsInfoBG, settingsInfoBG);
        _resources.Add(UIResourceName.SettingsInfoArrow, settingsInfoArrow);
        _resources.Add(UIResourceName.SettingsInfoZombie, settingsInfoZombie);
        _resources.Add(UIResourceName.BayGemsBase1, buyGemsBase1);
        _resources.Add(UIResourceName.BayGemsBase2, buyGemsBase2);
        _resources.Add(UIResourceName.BayGemsBase3, buyGemsBase3);
        _resources.Add(UIResourceName.BayGemsIcon1, buyGemsIcon1);
        _resources.Add(UIResourceName.BayGemsIcon2, buyGemsIcon2);
        _resources.Add(UIResourceName.BayGemsIcon3, buyGemsIcon3);
        _resources.Add(UIResourceName.CommonBtnClose, commonBtnClose);
        _resources.Add(UIResourceName.CommonGemIcon, commonGemIcon);
        _resources.Add(UIResourceName.EndPopupWatchAdBg, endPopupWatchAdBg);
        _resources.Add(UIResourceName.EndPopupWatchAdIcon, endPopupWatchAdIcon);
        _resources.Add(UIResourceName.EndPopupHomeIcon, endPopupHomeIcon);
        _resources.Add(UIResourceName.EndPopupShareIcon, endPopupShareIcon);
        _resources.Add(UIResourceName.EndPopupShareIconFlat, endPopupShareIconFlat);
        _resources.Add(UIResourceName.EndPopupShareIconShadow, endPopupShareIconShadow);
        _resources.Add(UIResourceName.EndPopupPolaroidFrame, endPopupPolaroidFrame);
        _resources.Add(UIResourceName.EndPopupPolaroidLogo, endPopupPolaroidLogo);
        _resources.Add(UIResourceName.CommonPlusIcon, commonPlusIcon);
        _resources.Add(UIResourceName.SkinsPopupGemIcon, skinsPopupGemIcon);
        _resources.Add(UIResourceName.SkinsPopupPlusIcon, skinsPopupPlusIcon);
        _resources.Add(UIResourceName.CommonBtnBack, commonBtnBack);
        _resources.Add(UIResourceName.CommonBorder, commonBorder);
        _resources.Add(UIResourceName.LanguageFlagEn, languageFlagEn);
        _resources.Add(UIResourceName.LanguageFlagEs, languageFlagEs);
        _resources.Add(UIResourceName.LanguageFlagCh, languageFlagCh);
        _resources.Add(UIResourceName.LanguageFlagKo, languageFlagKo);
        _resources.Add(UIResourceName.LanguageFlagFr, languageFlagFr);
        _resources.Add(UIResourceName.LanguageFlagDe, languageFlagDe);
        _resources.Add(UIResourceName.LanguageFlagIt, languageFlagIt);
        _resources.Add(UIResourceName.LanguageFlagPt, languageFlagPt);
        _resources.Add(UIResourceName.LanguageFlagPtBr, languageFlagPtBr);
        _resources.Add(UIResourceName.LanguageFlagAm, languageFlagAm);
        _resources.Add(UIResourceName.LanguageFlagDa, languageFlagDa);
        _resources.Add(UIResourceName.LanguageFlagTh, languageFlagTh);
        _resources.Add(UIResourceName.LanguageFlagRu, languageFlagRu);
        _resources.Add(UIResourceName.LanguageFlagUk, languageFlagUk);
        _resources.Add(UIResourceName.LanguageFlagBg, languageFlagBg);
        _resources.Add(UIResourceName.LanguageFlagTr, languageFlagTr);
        _resources.Add(UIResourceName.LanguageFlagJp, languageFlagJp);
        _resources.Add(UIResourceName.LanguageFlagEl, languageFlagEl);
        _resources.Add(UIResourceName.LanguageTitleEn, languageTitleEn);
        _resources.Add(UIResourceName.LanguageTitleEs, languageTitleEs);
        _resources.Add(UIResourceName.LanguageTitleCh, languageTitleCh);
        _resources.Add(UIResourceName.LanguageTitleKo, languageTitleKo);
        _resources.Add(UIResourceName.LanguageTitleFr, languageTitleFr);
        _resources.Add(UIResourceName.LanguageTitleDe, languageTitleDe);
        _resources.Add(UIResourceName.LanguageTitleIt, languageTitleIt);
        _resources.Add(UIResourceName.LanguageTitlePt, languageTitlePt);
        _resources.Add(UIResourceName.LanguageTitlePtBr, languageTitlePtBr);
        _resources.Add(UIResourceName.LanguageTitleAm, languageTitleAm);
        _resources.Add(UIResourceName.LanguageTitleDa, languageTitleDa);
        _resources.Add(UIResourceName.LanguageTitleTh, languageTitleTh);
        _resources.Add(UIResourceName.LanguageTitleRu, languageTitleRu);
        _resources.Add(UIResourceName.LanguageTitleUk, languageTitleUk);
        _resources.Add(UIResourceName.LanguageTitleBg, languageTitleBg);
        _resources.Add(UIResourceName.LanguageTitleTr, languageTitleTr);
        _resources.Add(UIResourceName.LanguageTitleJp, languageTitleJp);
        _resources.Add(UIResourceName.LanguageTitleEl, languageTitleEl);
        _resources.Add(UIResourceName.SkinPreviewBtnFwd, skinPreviewBtnFwd);
        _resources.Add(UIResourceName.SkinPreviewBtnBack, skinPreviewBtnBack);
        _resources.Add(UIResourceName.TutorialFinger, tutorialFinger);
        _resources.Add(UIResourceName.TutorialCircle, tutorialCircle);
        _resources.Add(UIResourceName.TutorialTileLeft, tutorialTileLeft);
        _resources.Add(UIResourceName.TutorialTileRight, tutorialTileRight);
        _resources.Add(UIResourceName.TutorialSeparator, tutorialSeparator);
        _resources.Add(UIResourceName.TutorialArrow, tutorialArrow);
        _resources.Add(UIResourceName.CommonHelpIcon, commonHelpIcon);
        _resources.Add(UIResourceName.SkinPreviewBg, skinPreviewBg);
        _resources.Add(UIResourceName.SkinPreviewLockedBg, skinPreviewLockedBg);
        _resources.Add(UIResourceName.SkinPreviewUnlockedBg, skinPreviewUnlockedBg);
        _resources.Add(UIResourceName.SkinPreviewSelectedBg, skinPreviewSelectedBg);
        _resources.Add(UIResourceName.CommonBubble, commonBubble);
        _resources.Add(UIResourceName.CommonBubbleArrow, commonBubbleArrow);
        _resources.Add(UIResourceName.SkinsPopupFacebookIcon, skinsPopupFacebookIcon);
        _resources.Add(UIResourceName.SkinsPopupTwitterIcon, skinsPopupTwitterIcon);
        _resources.Add(UIResourceName.SkinsPopupBtnBgUnlock, skinsPopupBtnBgUnlock);
        _resources.Add(UIResourceName.SkinsPopupBtnBgPlay, skinsPopupBtnBgPlay);
        _resources.Add(UIResourceName.SkinsPopupBtnBgFacebook, skinsPopupBtnBgFacebook);
        _resources.Add(UIResourceName.SkinsPopupBtnBgTwitter, skinsPopupBtnBgTwitter);
        _resources.Add(UIResourceName.SkinsPopupFacebookIconTrans, skinsPopupFacebookIconTrans);
        _resources.Add(UIResourceName.SkinsPopupTwitterIconTrans, skinsPopupTwitterIconTrans);
        _resources.Add(UIResourceName.SkinsPopupReverseIcon, skinsPopupReverseIcon);
        _resources.Add(UIResourceName.SkinsPopupLockIcon, skinsPopupLockIcon);
        _resources.Add(UIResourceName.SkinsPopupNoConnectionIcon, skinsPopupNoConnectionIcon);
        _resources.Add(UIResourceName.Pixel, pixel);
		_resources.Add(UIResourceName.SkinsPopupSelectedDot, skinsPopupSelectedDot);
		_resources.Add(UIResourceName.SkinsPopupUnselectedDot, skinsPopupUnselectedDot);
        _resources.Add(UIResourceName.WatchAdBlinker, watchAdBlinker);
		_resources.Add(UIResourceName.SkinPairUIExclamationIcon, skinPairUIExclamationIcon);
    }

    public Sprite GetObstacleTopByThemeIndex(int index)
    {
        return obstacleTops[index];
    }

    public Sprite GetObstacleBottomByThemeIndex(int index)
    {
        return obstacleBottoms[index];
    }

    public Sprite GetSpriteByThemeIndex(UIImageType type, int themeId)
    {
        switch (type)
        {
            case UIImageType.Button:
                return tileButtons[themeId];
            case UIImageType.EndPopupPlatform:
                return endPopupPlatforms[themeId];
            default:
                return null;
        }
    }

    public Sprite GetSpriteByName(UIResourceName name)
    {
        return _resources[name];
    }
}
