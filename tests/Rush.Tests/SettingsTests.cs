/*
 * Checks through UI paths that the language and sound settings survive a restart in the same data
 * folder, that the rate dialog leads to the store page, and how back presses are timed before a
 * quit.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Welnora.Rush.Utils;

public class SettingsTests : GameTest
{
    [Fact]
    public void AChosenLanguageChangesTheTextsAndIsKept()
    {
        StartGame();
        Run("press UI/PopupLevelStart/Buttons/BtnSelectLanguage/Button");
        Run("press UI/LanguagePopup/Content/Russian/Button");
        Assert.Equal("Нажми, чтобы играть", At<Text>("UI/Tutorials/TextHint").text);

        // Starting again reuses DataFolder, so these checks pass only if the choice was stored.
        StartGame();
        Assert.Equal("Нажми, чтобы играть", At<Text>("UI/Tutorials/TextHint").text);
        Assert.Equal("Настройки", At<Text>("UI/PopupSettings/Label").text);
    }

    [Fact]
    public void TheSoundToggleMutesAndIsKept()
    {
        StartGame();
        Run("press UI/PopupLevelStart/Buttons/BtnSettings/Button");
        Run("toggle UI/PopupSettings/Buttons/BtnSounds/Button on");
        Assert.True(AudioPlayer.SoundMute);

        StartGame();
        Run("press UI/PopupLevelStart/Buttons/BtnSettings/Button");
        Assert.True(At<Toggle>("UI/PopupSettings/Buttons/BtnSounds/Button").isOn);
        Assert.False(At<Toggle>("UI/PopupSettings/Buttons/BtnMusic/Button").isOn);
    }

    [Fact]
    public void AfterTheRateRunAMessageBoxOffersTheStorePage()
    {
        var printed = new List<string>();
        StartGame();
        // The stored run count is put one short of ShowRateUsAfterPlayCount, and the second start
        // begins with it, so the run in PlayAndFall is the one expected to bring up the rate
        // dialog.
        PlayerPrefs.SetInt(PlayerPrefsUtils.TotalGameplaysCountToken, GameSettings.ShowRateUsAfterPlayCount - 1);
        PlayerPrefsUtils.SetIsEnemyPresented(true);
        StartGame();
        EngineHost.Output = printed.Add;
        try
        {
            PlayAndFall();
            Run("answer " + LanguageTexts.Common.CommonRateNow);
        }
        finally { EngineHost.Output = System.Console.WriteLine; }

        Assert.True(printed.Exists(line => line.Contains("AlertDialog$Builder.setMessage(\"" + LanguageTexts.Common.RateMessage)), string.Join("\n", printed));
        Assert.Contains("[OpenURL] market://details?id=" + GPGSConstants.package_name, printed);
    }

    [Fact]
    public void BackTwiceWithinASecondQuits()
    {
        StartGame();
        Run("back");
        // 1.5 seconds separate the first two presses, more than the second the test name allows,
        // so a quit is expected only after the third, immediate press.
        Run("wait 1.5");
        Run("back");
        Assert.False(EngineHost.QuitRequested);
        Run("back");
        Assert.True(EngineHost.QuitRequested);
    }
}
