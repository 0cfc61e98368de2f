/*
 * A singleton facade that forwards movement, pipe and death commands to the Hero instance and
 * relays its death as HeroDiedEvent. Awake publishes Instance, and Init must run before any other
 * call so that hero is set. PrepareForBonusLevel remembers the hero's row and column.
 * PrepareForMainLevel later moves the hero back to that cell, plays the pipe exit and restores
 * z-order before invoking the optional callback.
 */
using System;
using System.Collections.Generic;
using Welnora.Rush.Gameplay;
using UnityEngine;

public class HeroController : MonoBehaviour
{
    public static HeroController Instance { get; private set; }

    /// <summary>
    /// Starts with an empty delegate, so raising the event without subscribers does not throw.
    /// </summary>
    public event Action HeroDiedEvent = delegate { };

    public Hero hero;

    private int _heroRowBeforeSwitchingToBonusLevel;
    private int _heroColBeforeSwitchingToBonusLevel;

    void Awake()
    {
        Instance = this;
    }

    public void Init()
    {
        hero = Hero.Instance;
    }

    public void SendHeroDiedEvent()
    {
        HeroDiedEvent();
    }

    public void PrepareForMainLevel(float pipeZPosition, Action finishCallback)
    {
        
        // Uses the cell saved by PrepareForBonusLevel; without that earlier call both fields are
        // still 0.
        hero.MoveTo(_heroRowBeforeSwitchingToBonusLevel, _heroColBeforeSwitchingToBonusLevel);
        hero.Show();
        hero.ExitPipe(pipeZPosition, ()=>
        {
            hero.ResetZOrder();
            if (finishCallback != null)
            {
                finishCallback();
            }
        });
    }

    public void PrepareForBonusLevel()
    {
        _heroRowBeforeSwitchingToBonusLevel = hero.Row;
        _heroColBeforeSwitchingToBonusLevel = hero.Col;
        hero.Show();
        hero.ResetZOrder();
    }

    public void HeroEnterPipe(float pipeZPosition, Action finishCallback)
    {
        hero.EnterPipe(pipeZPosition, () =>
        {
            if (finishCallback != null)
            {
                finishCallback();
            }
        });
    }

    /// <summary>
    /// A non-enemy hit with a known obstacle plays only the hit animation and does not raise
    /// HeroDiedEvent here. An enemy collision or a missing obstacle runs Die, which raises the
    /// event when it completes.
    /// </summary>
    public void DieHero(bool isCollidedWithEnemy, Transform obstacleTransform, bool dontMoveUpObstacle, Vector2 alternativePosition)
    {
        if (!isCollidedWithEnemy && obstacleTransform != null)
        {
            hero.PlayHitObstacleAnimation(obstacleTransform, dontMoveUpObstacle, alternativePosition);
        }
        else
        {
            hero.Die(isCollidedWithEnemy, () => HeroDiedEvent());
        }
    }

    public void StartSliding(List<Vector3> path, Action finishCallback)
    {
        hero.SlideToPosition(path, finishCallback);
    }

    /// <summary>
    /// Before the game starts the hero is placed directly; once it has started, the hero jumps.
    /// </summary>
    public void Move(int row, int col, bool isGameStarted)
    {
        if (isGameStarted)
        {
            hero.JumpToPosition(row, col);
        }
        else
        {
            hero.MoveTo(row, col);
        }
    }

    public void TurnHero(Vector2 position)
    {
        hero.TurnHeroSkin(position);
    }
}
