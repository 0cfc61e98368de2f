using UnityEngine;
using Welnora.Rush.Gameplay;
using Welnora.Rush.Managers;
using Welnora.Rush.Skin;
using Welnora.Rush.Utils;

/// <summary>
/// Drives the level-end popup through the game host. Each test starts a game and ends a run by
/// falling, then presses popup buttons by their hierarchy paths. It checks the rewarded-video
/// offer, the character swap and the way back home.
/// </summary>
public class LevelEndTests : GameTest
{
    [Fact]
    public void TheVideoIsOfferedEveryFrequencyRunsAndGivesItsGems()
    {
        StartGame();
        PlayAndFall();
        // A WatchAd scale.y of 0 means the offer is hidden and 1 means it is shown.
        Assert.Equal(0, EngineHost.Find("UI/PopupLevelEnd/WatchAd").transform.localScale.y);
        // One run short of the frequency, so the run that ends next brings the count to
        // RewardedVideoFrequency; with a frequency of 5, the count is set to 4 and becomes 5.
        PlayerPrefs.SetInt(PlayerPrefsUtils.TotalGameplaysCountToken, GameSettings.RewardedVideoFrequency - 1);
        Run("press UI/PopupLevelEnd/Buttons/BtnPlay/Button");
        // Taps the side away from the path, so the hero steps off and this run ends.
        Run(IsOnPath(NextRow()[4]) ? "right" : "left");
        Run("wait 2");
        Assert.Equal(1, EngineHost.Find("UI/PopupLevelEnd/WatchAd").transform.localScale.y);

        Run("press UI/PopupLevelEnd/WatchAd/Background");
        Run("wait 3");

        Assert.Equal(GameSettings.RewardedVideoGemCount, ScoreManager.GemsBalance);

        Run("press UI/PopupLevelEnd/Buttons/BtnSkins/Button");
        Run("press UI/SkinPopup/AnimatablePart/BtnBack");
        Assert.True(IsShown("UI/PopupLevelEnd"));
        Assert.Equal(0, EngineHost.Find("UI/PopupLevelEnd/WatchAd").transform.localScale.y);

        Run("press UI/PopupLevelEnd/Buttons/BtnShare/Button");
        Run("wait 3");
        Assert.Equal(0, EngineHost.Find("UI/PopupLevelEnd/WatchAd").transform.localScale.y);
    }

    [Fact]
    public void TappingACharacterReversesThePairAndPlaysAgain()
    {
        StartGame();
        PlayAndFall();

        Run("press UI/PopupLevelEnd/Characters/Hero/HeroViewBack");
        Run("wait 1");

        Assert.True(GameplayManager.Instance.IsGameStarted);
        Assert.Equal(SkinId.Droid, SkinManager.Instance.CurrentSkinPair.heroSkinId);
        Assert.Equal("Droid faces right", Hero.Instance.GetComponent<SkinChanger>().viewRenderer.sprite.name);
    }

    [Fact]
    public void HomeLeadsBackToTheStartPopup()
    {
        StartGame();
        PlayAndFall();

        Run("press UI/PopupLevelEnd/Buttons/BtnHome/Button");

        Assert.True(IsShown("UI/PopupLevelStart"));
        Assert.False(IsShown("UI/PopupLevelEnd"));
        Assert.Equal(0, Hero.Instance.Row);
    }
}
