// Stands in for the Google Play Games plug-in: a local stand-in player signs in, leaderboards keep
// each one's best score in PlayerPrefs (so across starts), and the leaderboard "UI" is printed.
// Also the types the vendored files under src/GooglePlayGames name, as empty shapes.
using System;
using UnityEngine;

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        static PlayGamesPlatform _instance;
        public static PlayGamesPlatform Instance => _instance ?? (_instance = new PlayGamesPlatform());

        public static PlayGamesPlatform Activate() => Instance;

        public PlayGamesLocalUser localUser { get; } = new PlayGamesLocalUser();

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (localUser.authenticated && score > Best(board)) PlayerPrefs.SetString(Key(board), score.ToString());
            callback?.Invoke(localUser.authenticated);
        }

        public void ShowLeaderboardUI(string leaderboardId) =>
            EngineHost.Print("[Leaderboard " + leaderboardId + "] " + localUser.userName + ": " + Best(leaderboardId));

        static string Key(string board) => "gpgs.best." + board;
        static long Best(string board) => long.TryParse(PlayerPrefs.GetString(Key(board)), out var best) ? best : 0;
    }

    public class PlayGamesLocalUser
    {
        public bool authenticated { get; private set; }
        public string userName => "Local Player";

        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            callback?.Invoke(true);
        }
    }
}

namespace GooglePlayGames.Native.PInvoke
{
    public class PlatformConfiguration { }
}

namespace GooglePlayGames.BasicApi
{
    public enum ResponseStatus { }
}

namespace GooglePlayGames.BasicApi.Events
{
    public interface IEvent { }
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
    public class Invitation { }
}
