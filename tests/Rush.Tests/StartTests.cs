using System;
using System.IO;
using System.Linq;
using Assets.Scripts.Soomla;
using UnityEngine;
using UnityEngine.UI;
using Welnora.Rush.Managers;
using Welnora.Rush.Skin;

/// <summary>Starts the game through the player's own scenes, in a data folder of its own.</summary>
public abstract class GameTest : IDisposable
{
    protected readonly string DataFolder = Directory.CreateTempSubdirectory("rush-test").FullName;

    protected static string ResourceFolder
    {
        get
        {
            var dir = new DirectoryInfo(AppContext.BaseDirectory);
            while (!File.Exists(Path.Combine(dir.FullName, "Rush.sln"))) dir = dir.Parent;
            return Path.Combine(dir.FullName, "src", "Resources");
        }
    }

    /// <summary>Requests go to a closed port of this machine, not to the code's addresses.</summary>
    protected void StartGame()
    {
        Environment.SetEnvironmentVariable("RUSH_SERVER_URL", "http://127.0.0.1:9");
        Player.Program.Start(ResourceFolder, DataFolder);
    }

    protected static string Run(string command) => Player.Program.Execute(command);

    protected static T At<T>(string path) => EngineHost.Find(path).GetComponent<T>();

    protected static bool IsShown(string path) => EngineHost.Find(path).activeInHierarchy;

    /// <summary>The row above the hero, as the player prints it: the hero's column is the middle one.</summary>
    protected static string NextRow() => Player.Program.Board().ElementAt(5).Substring(3);

    protected static bool IsOnPath(char cell) => "#*=O".Contains(cell);

    /// <summary>A run without the tutorial, whose first tap leaves the path and ends it.</summary>
    protected static void PlayAndFall()
    {
        PlayerPrefs.SetInt("TutorialShowCount", 1);
        Run("press UI/PopupLevelStart/Buttons/BtnPlay/Button");
        Run(IsOnPath(NextRow()[4]) ? "right" : "left");
        Run("wait 2");
    }

    public void Dispose()
    {
        Assert.Empty(EngineHost.Exceptions);
        EngineHost.Reset();
        Directory.Delete(DataFolder, true);
    }
}

public class StartTests : GameTest
{
    [Fact]
    public void StartShowsTheStartPopupWithTheFirstPairAndTheGemBalance()
    {
        StartGame();

        Assert.True(IsShown("UI/PopupLevelStart"));
        Assert.Equal("Apple faces right", At<Image>("UI/PopupLevelStart/VShape/Hero/View").sprite.name);
        Assert.Equal("Droid faces left", At<Image>("UI/PopupLevelStart/VShape/Enemy/View").sprite.name);
        Assert.Equal("0", At<Text>("UI/GemUI/TxtGemCount").text);
        Assert.True(At<Button>("UI/PopupLevelStart/Buttons/BtnPlay/Button").IsInteractable());
    }

    [Fact]
    public void SecondStartKeepsWhatTheFirstStored()
    {
        StartGame();
        SoomlaScript.Instance.GiveGems(120);
        SkinManager.Instance.SelectSkinPair(SkinPairID.Snowman_XmasTree);

        StartGame();

        Assert.Equal("120", At<Text>("UI/GemUI/TxtGemCount").text);
        Assert.Equal("Snowman faces right", At<Image>("UI/PopupLevelStart/VShape/Hero/View").sprite.name);
        Assert.False(SkinManager.Instance.IsLocked(SkinPairID.Snowman_XmasTree));
    }
}
