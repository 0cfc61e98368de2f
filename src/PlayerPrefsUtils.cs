/*
 * Static wrappers around PlayerPrefs for play counters, schedule indexes and flags, each read and
 * written under one of the constant keys. Booleans are stored as strings, counters as ints, and
 * played pairs as one '|'-joined string that grows with each call.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class PlayerPrefsUtils
{
    public const string IsWelnoraFbLiked = "IsWelnoraFbLiked";
    public const string TotalGameplaysCountToken = "TotalGameplaysCount";

    public const string CurrentPipeScheduleIndex = "CurrentPipeScheduleIndex";
    public const string LastGameplayWhenPipeWasEntered = "LastGameplayWhenPipeWasEntered";
    public const string IsEnemyPresented = "IsEnemyPresented";
    public const string AlreadyPlayedCharacktersIndexes = "AlreadyPlayedCharacktersIndexes";

    public static void SetIsEnemyPresented(bool isEnemyPresented)
    {
        PlayerPrefs.SetString(IsEnemyPresented, isEnemyPresented.ToString());
    }

    public static bool GetIsEnemyPresented()
    {
        bool res = false;
        // A missing key returns an empty string, TryParse fails on it, and the result stays false.
        bool.TryParse(PlayerPrefs.GetString(IsEnemyPresented), out res);
        return res;
    }

    public static void IncreaseGameplayCount()
    {
        // Read, add one, write back. The first call on a fresh install stores 1.
        var newGameplaysCount = GetTotalGameplaysCount() + 1;
        PlayerPrefs.SetInt(TotalGameplaysCountToken, newGameplaysCount);
    }

    public static int GetTotalGameplaysCount()
    {
        return PlayerPrefs.GetInt(TotalGameplaysCountToken, 0);
    }

    public static int GetCurrentPipeScheduleIndex()
    {
        return PlayerPrefs.GetInt(CurrentPipeScheduleIndex, 0);
    }

    public static void SetCurrentPipeScheduleIndex(int index)
    {
        PlayerPrefs.SetInt(CurrentPipeScheduleIndex, index);
    }

    public static int GetLastGameplayWhenPipeWasEntered()
    {
        return PlayerPrefs.GetInt(LastGameplayWhenPipeWasEntered, 0);
    }

    public static void SetLastGameplayWhenPipeWasEntered(int index)
    {
        PlayerPrefs.SetInt(LastGameplayWhenPipeWasEntered, index);
    }

    public static List<string> GetAlreadyPlayedPairsIds()
    {
        var allString = PlayerPrefs.GetString(AlreadyPlayedCharacktersIndexes, string.Empty);
        // SetAlreadyPlayedPair always adds a leading '|', so the split result starts with an empty
        // entry. For example, after storing "a" and then "b" the string is "|a|b", which gives
        // ["", "a", "b"]. With nothing stored the result is [""]. Duplicates are not removed.
        return allString.Split('|').ToList();
    }

    public static void SetAlreadyPlayedPair(string pair)
    {
        var allString = PlayerPrefs.GetString(AlreadyPlayedCharacktersIndexes, string.Empty);
        // A pair that itself contains '|' comes back from GetAlreadyPlayedPairsIds as several
        // separate entries.
        allString += "|" + pair;
        PlayerPrefs.SetString(AlreadyPlayedCharacktersIndexes, allString);
    }
    
    /// <summary>
    /// Any stored value other than -1 counts as liked. SetWelnoraLiked(false) stores -1, which is
    /// the same as never set.
    /// </summary>
    public static bool GetWelnoraLiked()
    {
        return PlayerPrefs.GetInt(IsWelnoraFbLiked, -1) != -1;
    }

    public static void SetWelnoraLiked(bool isLiked)
    {
        PlayerPrefs.SetInt(IsWelnoraFbLiked, isLiked ? 1 : -1);
    }
}
