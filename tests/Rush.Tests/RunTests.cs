/*
 * Plays runs through the game host and checks scoring, the tutorial, the enemy's chase, sliders
 * and the bonus level reached by a pipe. A step is a "left" or "right" tap, and the tests choose
 * it from the next row of the board. They read column 4 of that row for the left choice and column
 * 6 for the right. IsOnPath then tells them whether the step keeps to the path or leaves it.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Welnora.Rush.Gameplay;
using Welnora.Rush.Managers;
using Welnora.Rush.Utils;

public class RunTests : GameTest
{
    const string Play = "press UI/PopupLevelStart/Buttons/BtnPlay/Button";

    [Fact]
    public void TheTutorialPassesOnlyTheTapsOfItsSequence()
    {
        StartGame();
        Run(Play);

        // A tap outside the tutorial's sequence is ignored, so the hero stays on row 0.
        Run("left");
        Assert.Equal(0, Hero.Instance.Row);
        foreach (var tap in new[] { "right", "left", "right", "left" }) Run(tap);

        Assert.Equal(4, ScoreManager.Score);
        // Each of the four accepted taps moves one row and scores one, and the last left puts the
        // hero in column 4.
        Assert.Equal((4, 4), (Hero.Instance.Row, Hero.Instance.Col));
        Assert.True(IsShown("UI/Tutorials/ObstaclesTutorial"));
    }

    [Fact]
    public void AfterHelpTheNextRunOfTheSameStartPlaysTheWholeTutorial()
    {
        StartGame();
        Run(Play);
        foreach (var tap in new[] { "right", "left", "right", "left" }) Run(tap);
        Run("wait 1");
        Run("press UI/HelpUI/BtnHelp");
        Run("right");
        // Steps off the path, so this run ends and the level-end popup appears.
        Run(IsOnPath(NextRow()[4]) ? "right" : "left");
        Run("wait 2");
        Run("press UI/PopupLevelEnd/FreeSpace");

        foreach (var tap in new[] { "right", "left", "right", "left" }) Run(tap);

        Assert.Equal(4, ScoreManager.Score);
        Assert.True(IsShown("UI/Tutorials/ObstaclesTutorial"));
        // The count stays at 1 even though the tutorial was played a second time.
        Assert.Equal(1, PlayerPrefs.GetInt("TutorialShowCount"));
    }

    [Fact]
    public void AnEnemyOnTheBoardFromTheStartChasesOnlyFromTheFirstStep()
    {
        StartWithEnemy(6);
        Run(Play);
        var enemyRow = Enemy.Instance.Row;
        // The enemy stays on its row while the hero has not yet stepped.
        Run("wait 3");

        Assert.True(GameplayManager.Instance.IsGameStarted);
        Assert.Equal(enemyRow, Enemy.Instance.Row);
        // One step along the path starts the chase; the hero then stands still until the enemy
        // ends the run.
        Run(IsOnPath(NextRow()[4]) ? "left" : "right");
        Run("wait 5");
        Assert.False(GameplayManager.Instance.IsGameStarted);
    }

    [Fact]
    public void TheTutorialFromHelpInALaterRunCanBePlayedToItsEnd()
    {
        StartGame();
        PlayerPrefsUtils.SetIsEnemyPresented(true);
        PlayerPrefs.SetInt(PlayerPrefsUtils.TotalGameplaysCountToken, 6);
        StartGame();
        Run(Play);
        foreach (var tap in new[] { "right", "left", "right", "left" }) Run(tap);
        Run("wait 3");
        Run("right");
        var forwarded = 0;
        // Subscribed only after the tutorial taps, so it counts just the five taps of the loop
        // below.
        TutorialManager.Instance.InputEvent += inputType => forwarded++;
        for (int hint = 0; hint < 5; hint++) Run(IsOnPath(NextRow()[4]) ? "left" : "right");

        Assert.False(TutorialManager.Instance.IsDynamicTutorialShown);
        Assert.Equal(5, forwarded);
        // The score of 9 is the four tutorial steps plus the five steps of the loop.
        Assert.Equal(9, ScoreManager.Score);
        Assert.True(GameplayManager.Instance.IsGameStarted);
    }

    [Fact]
    public void ANextRunStartsTheEnemysChaseFromItsFirstSpeed()
    {
        StartWithEnemy(6);
        var (schedule, delays, durations, distances) = (GameSettings.ChasingAccelerationSchedule, GameSettings.ChasingDelayList,
            GameSettings.ChasingAnimDurationList, GameSettings.EnemyDistanceList);
        // The enemy's speed changes to a slow one at its first jump and stays there, at its top speed, from its second.
        (GameSettings.ChasingAccelerationSchedule, GameSettings.ChasingDelayList, GameSettings.ChasingAnimDurationList, GameSettings.EnemyDistanceList) =
            (new[] { 1, 1 }, new[] { 0.2f, 10f }, new[] { 0.1f, 0.1f }, new[] { 9, 9 });
        // The settings are static and shared, so the finally block puts them back even when an
        // assertion fails; the other tests then keep the real values.
        try
        {
            Run(Play);
            Run(IsOnPath(NextRow()[4]) ? "left" : "right");
            Run("wait 8");
            // The enemy has caught the hero and ended the first run before the popup's free space
            // is pressed.
            Assert.False(GameplayManager.Instance.IsGameStarted);
            Run("press UI/PopupLevelEnd/FreeSpace");
            Run(IsOnPath(NextRow()[4]) ? "left" : "right");
            Run("wait 3");

            Assert.True(GameplayManager.Instance.IsGameStarted);
        }
        finally
        {
            (GameSettings.ChasingAccelerationSchedule, GameSettings.ChasingDelayList, GameSettings.ChasingAnimDurationList, GameSettings.EnemyDistanceList) =
                (schedule, delays, durations, distances);
        }
    }

    [Fact]
    public void AReplayWithinASecondOfTheEndKeepsTheNextRunsEnemyOnTheBoard()
    {
        StartWithEnemy(6);
        Run(Play);
        Run(IsOnPath(NextRow()[4]) ? "right" : "left");
        // The replay is pressed 1.2 seconds after the losing step, shortly after the run has
        // ended.
        Run("wait 1.2");
        Run("press UI/PopupLevelEnd/Buttons/BtnPlay/Button");
        Run("wait 1");

        Assert.True(GameplayManager.Instance.IsGameStarted);
        Assert.True(Enemy.Instance.gameObject.activeSelf);
    }

    [Fact]
    public void StepsOnThePathScoreAndAStepOffItEndsTheRun()
    {
        StartGame();
        // With TutorialShowCount at 1 the taps go straight to the board, so each step on the path
        // scores.
        PlayerPrefs.SetInt("TutorialShowCount", 1);
        Run(Play);

        for (int i = 0; i < 3; i++) Run(IsOnPath(NextRow()[4]) ? "left" : "right");
        var score = ScoreManager.Score;
        // Each step moves one row and scores one, so the score equals the hero's row.
        Assert.Equal(Hero.Instance.Row, score);
        Run(IsOnPath(NextRow()[4]) ? "right" : "left");
        Run("wait 2");

        Assert.False(GameplayManager.Instance.IsGameStarted);
        Assert.True(IsShown("UI/PopupLevelEnd"));
        Assert.Equal(score.ToString(), At<Text>("UI/PopupLevelEnd/Texts/TextScore").text);
        Assert.Equal(score, ScoreManager.BestScore);
        Assert.Equal(1, PlayerPrefsUtils.GetTotalGameplaysCount());
    }

    [Fact]
    public void ASliderCarriesTheHeroPastItAndLeavesItDrawnOnItsTile()
    {
        StartGame();
        PlayerPrefs.SetInt("TutorialShowCount", 1);
        Run(Play);
        // An '=' in column 4 or 6 of the next row marks a slider. The loop walks the path, at most
        // 60 steps, until one appears.
        for (int i = 0; i < 60 && NextRow()[4] != '=' && NextRow()[6] != '='; i++) Run(IsOnPath(NextRow()[4]) ? "left" : "right");
        var row = Hero.Instance.Row;
        Run(NextRow()[4] == '=' ? "left" : "right");
        Run("wait 1");

        var hero = Hero.Instance;
        var tile = BoardCreator.GetTilePositionByRowCol(hero.Row, hero.Col, true);
        // The hero's row is greater than row + 1, the slider's own row, so the slider carried the
        // hero beyond it.
        Assert.True(hero.Row > row + 1);
        Assert.Equal(tile.x, hero.transform.position.x, 3);
        Assert.Equal(tile.y, hero.transform.position.y, 3);
    }
}

public class BonusLevelTests : GameTest
{
    [Fact]
    public void ThePipeOfTheScheduleLeadsToABonusLevelAndBack()
    {
        StartWithEnemy(GameSettings.PipeSchedule[0]);
        Run("press UI/PopupLevelStart/Buttons/BtnPlay/Button");

        var wasInBonusLevel = false;
        for (var step = 0; step < 80 && GameplayManager.Instance.IsGameStarted; step++)
        {
            // A tap on the left quarter of the screen steps left and one on the right quarter
            // steps right; the steps come 0.35 seconds apart.
            EngineHost.Tap(new Vector2(Screen.width * (IsOnPath(NextRow()[4]) ? 0.25f : 0.75f), 0));
            EngineHost.Run(0.35f);
            if (GameManager.Instance.isInBonusLevel && !wasInBonusLevel)
            {
                wasInBonusLevel = true;
                // Bonus level 0, the first of the sequential pack, begins to the right.
                Assert.True(IsOnPath(NextRow()[6]) && !IsOnPath(NextRow()[4]));
            }
            // Stops once the hero has left the bonus level, so the asserts below see the return to
            // the main run.
            if (wasInBonusLevel && !GameManager.Instance.isInBonusLevel) break;
        }

        Assert.True(wasInBonusLevel);
        Assert.False(GameManager.Instance.isInBonusLevel);
        Run("wait 2");
        Assert.True(GameplayManager.Instance.IsGameStarted);
        // Entering the pipe moves the schedule on to index 1 and records the gameplay count at
        // which the pipe was entered.
        Assert.Equal(1, PlayerPrefsUtils.GetCurrentPipeScheduleIndex());
        Assert.Equal(GameSettings.PipeSchedule[0], PlayerPrefsUtils.GetLastGameplayWhenPipeWasEntered());
    }

    [Fact]
    public void AHeroCaughtOnThePipeEndsTheRunWithoutTheBonusLevel()
    {
        // The boards are random: each start whose pipe is one step away steps onto it a little later after the enemy
        // has come one row behind, until the enemy catches the hero on the pipe.
        var delay = 0f;
        for (var start = 0; start < 40 && delay < 0.4f; start++)
        {
            // Deleting the saved prefs gives each attempt fresh progress, with the pipe schedule
            // back at index 0.
            System.IO.File.Delete(System.IO.Path.Combine(DataFolder, "playerprefs.txt"));
            StartWithEnemy(GameSettings.PipeSchedule[0]);
            Run("press UI/PopupLevelStart/Buttons/BtnPlay/Button");
            // Walks the path until the next row shows an 'O' or an '='. An attempt that meets an
            // '=' first, or neither within 20 steps, is skipped.
            for (var step = 0; step < 20 && !NextRow().Contains('O') && !NextRow().Contains('='); step++)
            {
                Run(IsOnPath(NextRow()[4]) ? "left" : "right");
            }
            if (!NextRow().Contains('O')) continue;
            // Waits in ticks of 0.05 seconds, 5 seconds at most, until the enemy is one row behind
            // the hero.
            for (var i = 0; i < 100 && Enemy.Instance.Row < Hero.Instance.Row - 1; i++) EngineHost.Run(0.05f);
            EngineHost.Run(delay);
            // Each attempt that reaches the pipe waits 0.05 seconds longer than the one before.
            // The outer loop stops once the delay reaches 0.4, so the waits run from 0 to 0.35.
            delay += 0.05f;
            var row = Hero.Instance.Row;
            Run(NextRow()[4] == 'O' ? "left" : "right");
            Run("wait 3");
            // The enemy's row is past the hero's row before the step, so the enemy reached the
            // hero on the pipe's row.
            if (!GameplayManager.Instance.IsGameStarted && Enemy.Instance.Row > row)
            {
                Assert.False(GameManager.Instance.isInBonusLevel);
                Assert.Equal(0, PlayerPrefsUtils.GetCurrentPipeScheduleIndex());
                return;
            }
        }
        Assert.Fail("The enemy never caught the hero on the pipe.");
    }
}
