/*
 * Drives the enemy that chases the hero along the hero's own path. Init fetches the Enemy and Hero
 * singletons, resets state and copies the speed tables from GameSettings, so it must run before
 * Move or any other call. Move receives hero positions: the first one places the enemy directly,
 * later ones are queued as its jumping path, and jumping starts once the game has begun. After
 * each enemy jump, OnEnemyJumped checks whether the enemy landed on the hero's tile. It also
 * counts jumps toward the acceleration schedule, which steps the enemy through faster table
 * entries.
 */
using System;
using System.Collections;

using UnityEngine;
using DG.Tweening;

using Welnora.Core.Utils;
using Welnora.Rush.Utils;
using Welnora.Rush.Gameplay;


public class EnemyController : MonoBehaviour
{
    public static EnemyController Instance { get; private set; }
    public event Action EnemyCollidedWithHeroEvent = () => { };
    public event Action EnemyJumpedEvent = () => { };
    public Enemy enemy;

    private Hero hero;

    public float[] _enemyChasingDelayList;
    public float[] _enemyChasingAnimationDurationList;
    public int[] _enemyChasingDistanceList;
    /// <summary>
    /// Each entry is the number of jumps to spend at one speed level before stepping to the next.
    /// </summary>
    private int[] _enemyChasingAccSchedule;
    private int _accelerationScheduleIndex;
    /// <summary>
    /// Index into the delay, duration and distance tables. Once it runs past the duration table,
    /// acceleration stops for good.
    /// </summary>
    private int _chasingSpeedIndex;
    private int _enemyJumpCountDuringSchedule;
    private bool _enemyReachedMaxSpeed;
    private bool _isFirstMove;
    /// <summary>
    /// Ensures StartJumpingByPath runs only once per run; it is reset by Init and
    /// PrepareForMainLevel.
    /// </summary>
    private bool _isHeroStartedMoving;

    void Awake()
    {
        Instance = this;
    }

    public void Init()
    {
        enemy = Enemy.Instance;
        hero = Hero.Instance;

        _isHeroStartedMoving = false;
        _isFirstMove = true;
        // A run started within a second of the last one's end cancels that end's pending hide of the enemy.
        StopAllCoroutines();

        enemy.Init();

        InitListeners();

        _enemyChasingDelayList = GameSettings.ChasingDelayList;
        _enemyChasingAnimationDurationList = GameSettings.ChasingAnimDurationList;
        _enemyChasingDistanceList = GameSettings.EnemyDistanceList;
        _enemyChasingAccSchedule = GameSettings.ChasingAccelerationSchedule;
        _accelerationScheduleIndex = 0;
        _chasingSpeedIndex = 0;
        _enemyJumpCountDuringSchedule = 0;
        _enemyReachedMaxSpeed = false;

        // The starting speed comes from entry 0 of each table, the same entry ChangeEnemySpeed
        // leaves from after the first schedule step.
        enemy.JumpAnimationDuration = _enemyChasingAnimationDurationList[_accelerationScheduleIndex];
        enemy.JumpStepDelay = _enemyChasingDelayList[_accelerationScheduleIndex];
        enemy.MaxTileCountFromHero = _enemyChasingDistanceList[_accelerationScheduleIndex];

    }

    void InitListeners()
    {
        // Removing before adding keeps exactly one subscription however many times Init runs.
        enemy.JumpedEvent -= OnEnemyJumped;
        enemy.JumpedEvent += OnEnemyJumped;
    }

    public void DieEnemy() {
        // The enemy stops at once but is hidden 1.05 s later. Init's StopAllCoroutines cancels
        // that pending hide.
        StartCoroutine(DieEnemyCo());
        enemy.StopJumping();
    }

    IEnumerator DieEnemyCo() {

        yield return new WaitForSeconds(1.05f);
        enemy.Hide();
    }

    void OnEnemyJumped(Vector2 position)
    {
        // A collision counts only when the enemy lands exactly on the hero's row and column.
        if (enemy.Row == hero.Row && enemy.Col == hero.Col)
        {
            enemy.PlayKickAnimation();

            EnemyCollidedWithHeroEvent();
        }

        EnemyJumpedEvent();

        // After the tables are exhausted, jump counting stops and the last applied speed is kept.
        if(!_enemyReachedMaxSpeed)
        ChangeEnemySpeed();
    }

    void ChangeEnemySpeed()
    {
        _enemyJumpCountDuringSchedule++;
        // With the default schedule {30, 20, ...}, the first step happens on the 30th jump and the
        // next one 20 jumps later.
        if (_enemyJumpCountDuringSchedule == _enemyChasingAccSchedule[_accelerationScheduleIndex])
        {
            _accelerationScheduleIndex++;
            // Clamps to the last schedule entry, so every later step waits that many jumps.
            _accelerationScheduleIndex = _enemyChasingAccSchedule.Length -1 < _accelerationScheduleIndex ? _enemyChasingAccSchedule.Length - 1 : _accelerationScheduleIndex;
            _enemyJumpCountDuringSchedule = 0;
            _chasingSpeedIndex++;
            // With the default 10-entry duration table, the speed index reaches 10 after the tenth
            // step; the enemy is then flagged as at max speed and the tables stop changing.
            if(_enemyChasingAnimationDurationList.Length -1 < _chasingSpeedIndex)
            {
                _enemyReachedMaxSpeed = true;
                return;
            }

            enemy.JumpAnimationDuration = _enemyChasingAnimationDurationList[_chasingSpeedIndex];
            enemy.JumpStepDelay = _enemyChasingDelayList[_chasingSpeedIndex];
            enemy.MaxTileCountFromHero = _enemyChasingDistanceList[_chasingSpeedIndex];
        }
    }

    public void PrepareForMainLevel() {
        _isHeroStartedMoving = false;
        enemy.Show();
    }

    public void PrepareForBonusLevel() {
        enemy.StopJumping();
        enemy.Hide();
    }

    /// <summary>
    /// The first call after Init teleports the enemy to the hero's position; every later position
    /// becomes a waypoint in the enemy's path.
    /// </summary>
    public void Move(int row, int col, bool isGameStarted)
    {
        if (isGameStarted && !_isHeroStartedMoving)
        {
            _isHeroStartedMoving = true;
            enemy.StartJumpingByPath();
        }
        if (_isFirstMove)
        {
            _isFirstMove = false;
            enemy.MoveTo(row, col);
        }
        else
        {
            enemy.AddJumpingPath(new Vector2(row, col));
        }
    }
}
