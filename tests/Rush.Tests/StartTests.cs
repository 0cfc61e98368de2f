/*
 * Holds the GameTest base that each test class in these files derives from, plus the start tests.
 * Every test instance gets its own temporary data folder and drives the player by text commands
 * and engine object paths. On Dispose it fails if the engine logged exceptions, then resets the
 * engine and deletes the folder. StartTests checks the first screen, what a second start keeps,
 * and the update offer for several store versions served over local HTTP.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Assets.Scripts.Soomla;
using UnityEngine;
using UnityEngine.UI;
using Welnora.Rush.Managers;
using Welnora.Rush.Skin;
using Welnora.Rush.Utils;

/// <summary>Starts the game through the player's own scenes, in a data folder of its own.</summary>
public abstract class GameTest : IDisposable
{
    /// <summary>
    /// xUnit makes a new instance per test, so each test gets a fresh empty folder that Dispose
    /// removes.
    /// </summary>
    protected readonly string DataFolder = Directory.CreateTempSubdirectory("rush-test").FullName;

    protected static string ResourceFolder
    {
        get
        {
            // Walks up from the test binaries until a folder holds Rush.sln; one must exist above
            // them, since the root's Parent is null.
            var dir = new DirectoryInfo(AppContext.BaseDirectory);
            while (!File.Exists(Path.Combine(dir.FullName, "Rush.sln"))) dir = dir.Parent;
            return Path.Combine(dir.FullName, "src", "Resources");
        }
    }

    /// <summary>Requests go to the given server or a closed port of this machine, not to the code's addresses.</summary>
    protected void StartGame(string serverUrl = "http://127.0.0.1:9")
    {
        // The variable is process-wide and set on every call, so a start without an argument
        // replaces an address from an earlier start.
        Environment.SetEnvironmentVariable("RUSH_SERVER_URL", serverUrl);
        Player.Program.Start(ResourceFolder, DataFolder);
    }

    /// <summary>The server stand-in on a free port of this machine, serving src/Resources/Saltr; url is its address.</summary>
    public static Servers.Server StartServer(string version, out string url)
    {
        // Port 0 lets the system pick a free port; the listener is stopped right away so the
        // server can bind it.
        var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
        listener.Start();
        var port = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        var server = new Servers.Server(port, Path.Combine(ResourceFolder, "Saltr"), version);
        server.Start();
        url = "http://127.0.0.1:" + port;
        return server;
    }

    /// <summary>A second start after the tutorial, with the enemy presented and the given count of runs played.</summary>
    protected void StartWithEnemy(int gameplaysCount)
    {
        StartGame();
        // The first start sets up the stores; these values are written between the two starts so
        // the second start begins with them.
        PlayerPrefs.SetInt("TutorialShowCount", 1);
        PlayerPrefsUtils.SetIsEnemyPresented(true);
        PlayerPrefs.SetInt(PlayerPrefsUtils.TotalGameplaysCountToken, gameplaysCount);
        StartGame();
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
        // The cell at index 4 of that row decides the turn: on the path it turns right, otherwise
        // left, the tap the summary says leaves the path; the wait of 2 lets the run end.
        Run(IsOnPath(NextRow()[4]) ? "right" : "left");
        Run("wait 2");
    }

    public void Dispose()
    {
        // Fails the test if the engine recorded any exception, checked before Reset runs.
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

    [Fact]
    public void ANewerStoreVersionOffersAnUpdateWhoseAnswerOpensTheStorePage()
    {
        StartGame();
        var updateNow = "answer " + LanguageTexts.Common.CommonUpdateNow;
        // With the default closed port no update is offered, so the answer is refused.
        Assert.StartsWith("no such answer", Run(updateNow));

        foreach (var version in new[] { "0.9.0", "1.1.0", "1.1" })
        {
            var server = StartServer(version, out var url);
            var printed = new List<string>();
            EngineHost.Output = printed.Add;
            try
            {
                StartGame(url);
                var reply = Run(updateNow);
                // A null reply means the answer was accepted: 0.9.0 must not offer the update,
                // while 1.1.0 and the two-part 1.1 both must and must open the store page.
                Assert.Equal(version != "0.9.0", reply == null);
                Assert.Equal(version != "0.9.0", printed.Contains("[OpenURL] market://details?id=" + UpdateCheckerConfig.Instance.appId));
            }
            finally
            {
                EngineHost.Output = Console.WriteLine;
                server.Stop();
            }
        }
    }

    [Fact]
    public void AStoreAnswerThatIsNotJsonOffersNoUpdate()
    {
        // The server is started and stopped at once only to obtain a free local address for the
        // listener below.
        StartServer("1.0.0", out var url).Stop();
        var store = new System.Net.HttpListener();
        store.Prefixes.Add(url + "/");
        store.Start();
        System.Threading.Tasks.Task.Run(() =>
        {
            while (store.IsListening)
            {
                try
                {
                    // A GetContext interrupted by Stop in finally throws HttpListenerException,
                    // which the catch swallows so the loop then sees IsListening false and ends.
                    var context = store.GetContext();
                    // Only /api/market answers 200, and every reply carries an HTML body, so the
                    // update check gets a success status without JSON.
                    context.Response.StatusCode = context.Request.Url.AbsolutePath == "/api/market" ? 200 : 404;
                    context.Response.Close(System.Text.Encoding.UTF8.GetBytes("<html>Not found</html>"), false);
                }
                catch (System.Net.HttpListenerException) { }
            }
        });
        try
        {
            StartGame(url);
            Assert.StartsWith("no such answer", Run("answer " + LanguageTexts.Common.CommonUpdateNow));
        }
        finally
        {
            store.Stop();
        }
    }
}
