/*
 * Builds an endless diagonal runner from Saltr matrix boards and drives the hero, the enemy and
 * the camera over it. Boards are laid into a Track, a dictionary of cell types keyed by "row_col",
 * and ShowRowsAhead turns cells into tiles and items a fixed number of rows above the hero. Each
 * tap is checked against the Track: walkable cells advance the hero, score and the enemy's path,
 * and other cells end the run. A pipe swaps the Track for a separate bonus Track and later
 * restores it. Awake must run before Init, Init before StartGame, and Restart resets the board so
 * that StartGame can be called again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using Saltr.UnitySdk.Domain.Model;
using Saltr.UnitySdk.Domain.Model.Matrix;
using Welnora.Rush.Gameplay;
using Welnora.Rush.Utils;
using Welnora.UI;
using Welnora.Utils;
using UnityEngine;

namespace Welnora.Rush.Managers
{
    /// <summary>
    /// Runs a run on the board: the level's matrix boards are laid one after another, the path ahead of the
    /// hero is shown with tiles, gems, obstacles, sliders and pipes, and each tap moves the hero one row up and
    /// one column left or right, the enemy following the same path. A pipe leads to a bonus level and back.
    /// </summary>
    public class GameplayManager : MonoBehaviour
    {
        /// <summary>
        /// Columns of the shown window and the start column: BoardWidth / 2 is 4, and cells are
        /// shown from LastCol - 18 to LastCol + 18.
        /// </summary>
        private const int BoardWidth = 9;
        /// <summary>
        /// Cells are shown up to hero row + 12; ExitBonusLevel also uses it to rewind ShownRow so
        /// that the main rows are drawn again.
        /// </summary>
        private const int RowsAhead = 12;
        /// <summary>
        /// 13 default tiles fill rows -13 to -1 below the start tile, which gives the enemy a path
        /// to appear on.
        /// </summary>
        private const int DefaultTilesCount = 13;
        private const int ObstacleOrderOverBlocker = 10;
        /// <summary>
        /// Each direction's integer value is added to LastCol when the tutorial path is laid, one
        /// row per entry.
        /// </summary>
        private static readonly TileDirection[] TutorialPath = { TileDirection.Right, TileDirection.Left, TileDirection.Right, TileDirection.Left };

        public static GameplayManager Instance { get; private set; }

        public TileCreator TileCreator { get; private set; }

        /// <summary>
        /// Row offset added to the hero's row when the camera target is computed; PrepareBoard
        /// resets it to 0.
        /// </summary>
        public int CameraShfit { get; set; }

        /// <summary>
        /// Read from PlayerPrefs in Init; while it is false, ShowEnemy flags the tutorial to wait
        /// for the enemy.
        /// </summary>
        public bool isEnemyPresented;

        /// <summary>
        /// Set by StartGame and cleared by EndRun and Restart; it gates input, the pipe callback
        /// and the enemy collision.
        /// </summary>
        public bool IsGameStarted { get; private set; }

        /// <summary>
        /// The cells of the boards laid so far, the items shown on them, and the boards still to lay.
        /// </summary>
        private class Track
        {
            /// <summary>
            /// A missing key reads as Free through GetCellType, so unlaid rows and cells off the
            /// board count as empty.
            /// </summary>
            public readonly Dictionary<string, RushCellType> Cells = new Dictionary<string, RushCellType>();
            /// <summary>
            /// Transforms created by ShowCell for obstacles, gems, sliders and pipes; EnterPipe and
            /// SetObstaclesOrder look them up by the same key.
            /// </summary>
            public readonly Dictionary<string, Transform> Items = new Dictionary<string, Transform>();
            /// <summary>
            /// Filled from a level's MatrixBoards in key order and drained by AppendNextBoard.
            /// </summary>
            public readonly Queue<SLTMatrixBoard> Boards = new Queue<SLTMatrixBoard>();
            /// <summary>
            /// Row of the last laid board's end row; the next board's row 0 is placed on it.
            /// </summary>
            public int LastRow;
            /// <summary>
            /// Column of the walkable cell on the last laid row, which the next board's start cell
            /// is shifted onto.
            /// </summary>
            public int LastCol;
            /// <summary>
            /// Highest row already passed to ShowCell, so that rows are not created twice.
            /// </summary>
            public int ShownRow;
            /// <summary>
            /// Count of boards laid on this track, compared with _pipeBoard to pick the pipe's
            /// board.
            /// </summary>
            public int BoardsLaid;
        }

        private BoardCreator _boardCreator;
        private HeroController _heroController;
        private EnemyController _enemyController;
        private SmoothMover _cameraMover;
        private RushSaltr _rushSaltr;
        private readonly MainLevelProvider _mainLevelProvider = new MainLevelProvider();
        private readonly BonusLevelProvider _bonusLevelProvider = new BonusLevelProvider();

        private Track _track = new Track();
        /// <summary>
        /// Holds the main track while a bonus level runs and is null otherwise; many methods use
        /// its null state to tell the main level from the bonus level.
        /// </summary>
        private Track _mainTrack;
        /// <summary>
        /// Cells the hero has stood on in the main level, as x = row and y = column; the enemy is
        /// placed and moved along it.
        /// </summary>
        private readonly List<Vector2> _heroPath = new List<Vector2>();
        /// <summary>
        /// Hero steps left before the enemy appears; MoveEnemy counts it down.
        /// </summary>
        private int _enemyHiddenSteps;
        /// <summary>
        /// Set when the enemy is placed on the path, and cleared by StartChase once the enemy's
        /// jumping is started.
        /// </summary>
        private bool _isChaseWaitingForStep;
        /// <summary>
        /// Value of BoardsLaid at which a tile becomes the run's pipe; -1 means no pipe is placed.
        /// </summary>
        private int _pipeBoard = -1;
        /// <summary>
        /// Blocks OnInput during a slide or a pipe transition; the animation callbacks clear it.
        /// </summary>
        private bool _isHeroMoving;

        private void Awake()
        {
            Instance = this;
        }

        /// <summary>
        /// The board creator is initialised before TileCreator is read from it, and the board is
        /// prepared last, once the hero, the enemy and the tutorial are ready.
        /// </summary>
        public void Init(RushSaltr rushSaltr)
        {
            _rushSaltr = rushSaltr;
            _boardCreator = GetComponentInChildren<BoardCreator>(true);
            _boardCreator.Init(BoardWidth);
            TileCreator = _boardCreator.TileCreator;
            _cameraMover = Camera.main.GetComponent<SmoothMover>();
            _heroController = HeroController.Instance;
            _heroController.Init();
            _enemyController = EnemyController.Instance;
            _enemyController.Init();
            _enemyController.EnemyCollidedWithHeroEvent += OnEnemyCollidedWithHero;
            TutorialManager.Instance.Init(this);
            isEnemyPresented = PlayerPrefsUtils.GetIsEnemyPresented();
            PrepareBoard();
        }

        /// <summary>
        /// Lays the default tiles that lead to the hero's start tile at row 0, the hero on it and the enemy
        /// hidden behind; the enemy's path begins on the default tiles.
        /// </summary>
        private void PrepareBoard()
        {
            _boardCreator.Clear();
            // Starts with LastRow 0 and LastCol 4, the hero's start cell.
            _track = new Track { LastCol = BoardWidth / 2 };
            _mainTrack = null;
            _heroPath.Clear();
            GameManager.Instance.isInBonusLevel = false;
            ThemeManager.Instance.ChangeTheme();
            // Alternates Right and Left for 13 rows, a zigzag between columns 3 and 4.
            var path = Enumerable.Range(0, DefaultTilesCount).Select(i => i % 2 == 0 ? TileDirection.Right : TileDirection.Left).ToList();
            TileCreator.CreateDefaultTiles(-DefaultTilesCount, _track.LastCol - 1, path);
            // Traces the same zigzag into the hero path: row -13 gives column 3 + 0 = 3, row -12
            // gives 4, and row 0 gives 3 + 13 % 2 = 4, the start tile, so the path ends where the
            // hero stands.
            for (var row = -DefaultTilesCount; row <= 0; row++)
            {
                _heroPath.Add(new Vector2(row, _track.LastCol - 1 + (row + DefaultTilesCount) % 2));
            }
            // Of the default tiles, only the start cell is entered in Cells here.
            _track.Cells[Key(0, _track.LastCol)] = RushCellType.Tile;
            _heroController.Move(0, _track.LastCol, false);
            _enemyController.enemy.Hide();
            CameraShfit = 0;
            MoveCamera(true);
        }

        /// <summary>
        /// With the tutorial, the board begins with the path of the tutorial's taps (right, left, right, left),
        /// and the tutorial hides the enemy as its schedule says. A run whose turn it is in the pipe schedule gets
        /// a pipe on one of the boards PipeBoards names.
        /// </summary>
        public void StartGame(bool withTutorial)
        {
            // Tutorial tiles are laid before any board, so the first board's row 0 aligns with the
            // end of this path, four rows up.
            if (withTutorial)
            {
                foreach (var direction in TutorialPath)
                {
                    _track.LastRow++;
                    _track.LastCol += (int)direction;
                    _track.Cells[Key(_track.LastRow, _track.LastCol)] = RushCellType.Tile;
                }
            }
            var pipeIndex = PlayerPrefsUtils.GetCurrentPipeScheduleIndex();
            var gameplaysSincePipe = PlayerPrefsUtils.GetTotalGameplaysCount() - PlayerPrefsUtils.GetLastGameplayWhenPipeWasEntered();
            // Runs past the last schedule entry keep using that last entry.
            var schedule = Math.Min(pipeIndex, GameSettings.PipeSchedule.Length - 1);
            // Random.Range with ints excludes its upper bound, hence the + 1; PipeBoards {2, 4}
            // would give board 2, 3 or 4, counted in BoardsLaid from 0.
            _pipeBoard = gameplaysSincePipe >= GameSettings.PipeSchedule[schedule]
                ? UnityEngine.Random.Range(GameSettings.PipeBoards[schedule][0], GameSettings.PipeBoards[schedule][1] + 1)
                : -1;
            ScoreManager.Score = 0;
            UIManager.Instance.ScoreUI.UpdateScore(0);
            UIManager.Instance.GemAddedUI.ResetCounter();
            _isHeroMoving = false;
            IsGameStarted = true;
            if (!withTutorial)
            {
                // The enemy stays hidden for EnemyHiddenStepsCount steps; a count of 0 places it
                // behind the hero at once.
                EnemyInvisibilitySchedule.GetIsEnemyInvisible();
                DontShowEnemyInStart(EnemyInvisibilitySchedule.EnemyHiddenStepsCount);
            }
            // Lays the first boards and shows the rows above the hero.
            ShowRowsAhead();
        }

        public void Restart()
        {
            IsGameStarted = false;
            // Only resets and prepares; StartGame must be called again to accept input.
            _enemyController.Init();
            PrepareBoard();
        }

        public void OnInput(InputType inputType)
        {
            // Taps during a slide or a pipe animation are dropped, not queued.
            if (!IsGameStarted || _isHeroMoving)
            {
                return;
            }
            TutorialManager.Instance.HideStaticTutorial();
            var hero = _heroController.hero;
            var row = hero.Row + 1;
            // Each tap moves one row up; Left goes one column left, any other input one column
            // right.
            var col = hero.Col + (inputType == InputType.Left ? -1 : 1);
            var cellType = GetCellType(row, col);
            switch (cellType)
            {
                case RushCellType.Obstacle:
                case RushCellType.MovingObstacle:
                    // EndRun comes before DieHero so that IsGameStarted is already false and no
                    // later tap or collision ends the run twice.
                    EndRun();
                    _heroController.DieHero(false, _track.Items[Key(row, col)], false, Vector2.zero);
                    break;
                // Empty and transparent cells: the hero jumps into the gap and then dies there.
                case RushCellType.Free:
                case RushCellType.MovingObstacleTransparent:
                    EndRun();
                    _heroController.Move(row, col, true);
                    _heroController.DieHero(false, null, false, Vector2.zero);
                    break;
                // Every other cell type counts as a step and scores.
                default:
                    if (cellType == RushCellType.Slider)
                    {
                        // The slide carries the hero onto the slider too, so that no jump moves the hero beside it.
                        _heroController.hero.SetRowCol(row, col);
                    }
                    else
                    {
                        _heroController.Move(row, col, true);
                    }
                    // Runs before Slide, which starts from the row and column set on the hero
                    // above.
                    OnHeroStepped(row, col);
                    if (cellType == RushCellType.Slider)
                    {
                        Slide();
                    }
                    else if (cellType == RushCellType.Pipe)
                    {
                        EnterPipe(row, col);
                    }
                    break;
            }
        }

        private void OnHeroStepped(int row, int col)
        {
            // One point per cell, so each cell of a slide scores too.
            ScoreManager.Score++;
            UIManager.Instance.ScoreUI.UpdateScore(ScoreManager.Score);
            TileCreator.PassTile(row, col);
            CollectGem(row, col);
            // Only main-level steps extend the enemy's path and move the enemy; in a bonus level
            // the enemy does not follow.
            if (_mainTrack == null)
            {
                _heroPath.Add(new Vector2(row, col));
                MoveEnemy(row, col);
            }
            ShowRowsAhead();
            MoveCamera();
        }

        /// <summary>
        /// Carries the hero onto the slider and along the slider cells that follow, as one slide.
        /// </summary>
        private void Slide()
        {
            var hero = _heroController.hero;
            var cells = new List<Vector2>();
            int row = hero.Row, col = hero.Col;
            // Follows the path upward until the first non-slider cell, which is included, or until
            // no walkable cell lies ahead; from a slider at (5,4) with a slider at (6,3) and a
            // tile at (7,4), cells become (6,3), (7,4).
            while (true)
            {
                var next = NextPathCell(row, col);
                if (next == null)
                {
                    break;
                }
                row = (int)next.Value.x;
                col = (int)next.Value.y;
                cells.Add(next.Value);
                if (GetCellType(row, col) != RushCellType.Slider)
                {
                    break;
                }
            }
            _isHeroMoving = true;
            AudioPlayer.Instance.PlaySound(GameSound.SliderCollect);
            // World positions of the slide, starting at the hero's current cell.
            var path = new[] { new Vector2(hero.Row, hero.Col) }.Concat(cells)
                .Select(c => BoardCreator.GetTilePositionByRowCol((int)c.x, (int)c.y, true)).ToList();
            _heroController.StartSliding(path, () =>
            {
                _isHeroMoving = false;
                // row and col hold the slide's last cell here, as the loop left them.
                if (GetCellType(row, col) == RushCellType.Pipe)
                {
                    // The hero enters the pipe at the end of a jump, here one in place.
                    _heroController.Move(row, col, true);
                    EnterPipe(row, col);
                }
            });
            // The hero's cell, score, enemy path and shown rows move on at once while the slide
            // animation plays.
            foreach (var cell in cells)
            {
                _heroController.hero.SetRowCol((int)cell.x, (int)cell.y);
                OnHeroStepped((int)cell.x, (int)cell.y);
            }
        }

        private Vector2? NextPathCell(int row, int col)
        {
            // The left cell is tried first, so when both diagonal cells are walkable the slide
            // turns left.
            foreach (var nextCol in new[] { col - 1, col + 1 })
            {
                if (IsWalkable(GetCellType(row + 1, nextCol)))
                {
                    return new Vector2(row + 1, nextCol);
                }
            }
            return null;
        }

        private void CollectGem(int row, int col)
        {
            Transform gem;
            var key = Key(row, col);
            // A gem cell whose item is missing is left as it is.
            if (GetCellType(row, col) == RushCellType.Gem && _track.Items.TryGetValue(key, out gem))
            {
                _track.Items.Remove(key);
                // The cell becomes a plain Tile, so rows shown again after a bonus level draw no
                // gem here.
                _track.Cells[key] = RushCellType.Tile;
                gem.GetComponent<Gem>().Collect();
                Assets.Scripts.Soomla.SoomlaScript.Instance.GiveGems(1);
                UIManager.Instance.GemUI.UpdateGemCountText(ScoreManager.GemsBalance);
                UIManager.Instance.GemAddedUI.AddCount(1);
                UIManager.Instance.GemAddedUI.ShowGemsAdded();
            }
        }

        /// <summary>
        /// Into the pipe: from the main level to a bonus level, whose last pipe leads back.
        /// </summary>
        private void EnterPipe(int row, int col)
        {
            _isHeroMoving = true;
            // The pipe's item must already exist, which holds for any cell within the shown rows.
            var pipeZ = _track.Items[Key(row, col)].position.z;
            _heroController.HeroEnterPipe(pipeZ, () =>
            {
                // A run that ended during the pipe animation does not change levels.
                if (!IsGameStarted)
                {
                    return;
                }
                if (_mainTrack == null)
                {
                    EnterBonusLevel();
                }
                else
                {
                    ExitBonusLevel(pipeZ);
                }
            });
        }

        private void EnterBonusLevel()
        {
            // Read before the schedule index is increased below.
            var isFirstBonusLevel = PlayerPrefsUtils.GetCurrentPipeScheduleIndex() == 0;
            // StartGame counts gameplays since this value to decide the next pipe.
            PlayerPrefsUtils.SetLastGameplayWhenPipeWasEntered(PlayerPrefsUtils.GetTotalGameplaysCount());
            _bonusLevelProvider.RemoveOutdateLevelsFromPool();
            // The next run uses the next schedule entry, clamped to the last one in StartGame.
            PlayerPrefsUtils.SetCurrentPipeScheduleIndex(PlayerPrefsUtils.GetCurrentPipeScheduleIndex() + 1);
            var levels = _bonusLevelProvider.GetRandomLevelsForPool(_rushSaltr.BonusLevels);
            levels.ForEach(_rushSaltr.LoadLevelContent);
            _bonusLevelProvider.UpdateNewLevels(levels);

            GameManager.Instance.isInBonusLevel = true;
            _enemyController.PrepareForBonusLevel();
            _heroController.PrepareForBonusLevel();
            // The main track is kept with its cells and hero path; the bonus track starts fresh at
            // row 0, column 4.
            _mainTrack = _track;
            _track = new Track { LastCol = BoardWidth / 2 };
            _boardCreator.Clear();
            // Only the first pooled bonus level is laid, and ShowRowsAhead stops once its boards
            // run out.
            foreach (var pair in _bonusLevelProvider.LoadedLevelsPool[0].Content.MatrixBoards.OrderBy(pair => pair.Key))
            {
                _track.Boards.Enqueue(pair.Value);
            }
            // ShownRow starts at 0, so the start tile is created here; ShowRowsAhead begins at row
            // 1.
            TileCreator.CreateTileWithEvent(0, _track.LastCol);
            _track.Cells[Key(0, _track.LastCol)] = RushCellType.Tile;
            _heroController.Move(0, _track.LastCol, false);
            _isHeroMoving = false;
            ShowRowsAhead();
            MoveCamera(true);
            if (isFirstBonusLevel)
            {
                TutorialManager.Instance.ShowBonusTutorial();
            }
        }

        private void ExitBonusLevel(float pipeZ)
        {
            GameManager.Instance.isInBonusLevel = false;
            _track = _mainTrack;
            _mainTrack = null;
            _boardCreator.Clear();
            // The cleared board's items are dropped so that ShowRowsAhead creates new ones.
            _track.Items.Clear();
            // Rewinds the shown rows: a pipe entered at row 40 gives 28, so rows 29 and up are
            // drawn again.
            _track.ShownRow = (int)_heroPath.Last().x - RowsAhead;
            _heroController.PrepareForMainLevel(pipeZ, () =>
            {
                _isHeroMoving = false;
            });
            ShowRowsAhead();
            MoveCamera(true);
            _enemyController.Init();
            // The enemy keeps the hidden-step count it had; with none left it is placed behind the
            // hero at once and waits for the next step.
            DontShowEnemyInStart(_enemyHiddenSteps);
        }

        private void MoveEnemy(int row, int col)
        {
            // While hidden, the step only counts down; the step that reaches 0 shows the enemy
            // instead of moving it.
            if (_enemyHiddenSteps > 0)
            {
                _enemyHiddenSteps--;
                if (_enemyHiddenSteps == 0)
                {
                    ShowEnemy(true);
                }
                return;
            }
            _enemyController.Move(row, col, true);
            StartChase();
        }

        /// <summary>
        /// The enemy shown before the hero has moved waits, force-stopped, for the hero's first step after the
        /// tutorial's stages.
        /// </summary>
        private void StartChase()
        {
            // Starts the chase at most once per placement, and not while the dynamic tutorial is
            // shown.
            if (_isChaseWaitingForStep && !TutorialManager.Instance.IsDynamicTutorialShown)
            {
                _isChaseWaitingForStep = false;
                _enemyController.enemy.ForceStartJumping();
            }
        }

        /// <summary>
        /// The enemy appears on the path some steps behind the hero and chases along it once the hero has moved. The first
        /// time it ever appears, it runs up to the hero and the enemy tutorial explains it.
        /// </summary>
        private void ShowEnemy(bool hasHeroMoved)
        {
            // Index of the path cell EnemyDistanceList[0] steps behind the hero, clamped to 0;
            // with 14 path cells and a distance of 5 it is 8, row -5 after PrepareBoard.
            var start = Math.Max(0, _heroPath.Count - 1 - GameSettings.EnemyDistanceList[0]);
            var enemy = _enemyController.enemy;
            enemy.Show();
            // Placed at the start cell, then the path from there up to the hero is queued below.
            _enemyController.Move((int)_heroPath[start].x, (int)_heroPath[start].y, false);
            if (!isEnemyPresented)
            {
                TutorialManager.Instance.waitingForEnemy = true;
            }
            // A kick that ended the last run leaves the enemy force-stopped: it is stopped while the
            // path is queued and started once after the hero has moved, so that exactly one chain of jumps runs.
            enemy.ForceStopJumping();
            for (int i = start; i < _heroPath.Count; i++)
            {
                _enemyController.Move((int)_heroPath[i].x, (int)_heroPath[i].y, hasHeroMoved);
            }
            _isChaseWaitingForStep = true;
            if (hasHeroMoved)
            {
                StartChase();
            }
        }

        public void DontShowEnemyInStart(int stepsCount)
        {
            // A positive count hides the enemy until MoveEnemy has counted it down; 0 or less
            // shows it now.
            _enemyHiddenSteps = stepsCount;
            if (stepsCount > 0)
            {
                _enemyController.enemy.Hide();
            }
            else
            {
                ShowEnemy(false);
            }
        }

        private void OnEnemyCollidedWithHero()
        {
            // Ignored once the run has already ended, for example after the hero hit an obstacle.
            if (!IsGameStarted)
            {
                return;
            }
            EndRun();
            _heroController.DieHero(true, null, false, Vector2.zero);
        }

        /// <summary>
        /// A run that ends during the tutorial ends it too: none of its panels stays on screen.
        /// </summary>
        private void EndRun()
        {
            IsGameStarted = false;
            // Halts the enemy so that it does not keep chasing after the run ends.
            _enemyController.enemy.StopJumping();
            if (TutorialManager.Instance.IsDynamicTutorialShown)
            {
                TutorialManager.Instance.HideTutorial();
            }
        }

        public void SendGameOverEvent()
        {
            _enemyController.DieEnemy();
        }

        /// <summary>
        /// Smooth camera move for callers outside this class.
        /// </summary>
        public void MoveCamera()
        {
            MoveCamera(false);
        }

        private void MoveCamera(bool jump)
        {
            var hero = _heroController.hero;
            // Targets the tile CameraShfit rows from the hero; callers pass jump true after the
            // board was rebuilt.
            var target = BoardCreator.GetTilePositionByRowCol(hero.Row + CameraShfit, hero.Col, true);
            _cameraMover.UpdatePosition(new Vector2(target.x, target.y), jump);
        }

        public void MoveObstaclesUnderBlocker()
        {
            SetObstaclesOrder(0);
        }

        public void MoveObstaclesOverTheBlocker()
        {
            // Sorting order 10 puts obstacle sprites above the blocker; order 0 puts them back
            // under it.
            SetObstaclesOrder(ObstacleOrderOverBlocker);
        }

        public void ShowBufferedObstaclesBottonsAfterTutorial()
        {
            ShowRowsAhead();
        }

        private void SetObstaclesOrder(int order)
        {
            // Only plain Obstacle cells are re-ordered; each key in Items has a Cells entry
            // because ShowCell creates items only for non-Free cells.
            foreach (var item in _track.Items.Where(pair => _track.Cells[pair.Key] == RushCellType.Obstacle))
            {
                foreach (var spriteRenderer in item.Value.GetComponentsInChildren<SpriteRenderer>(true))
                {
                    spriteRenderer.sortingOrder = order;
                }
            }
        }

        public void MoveUpObstacle(Transform obstacle)
        {
            // Raises the obstacle by half a vertical tile step over 0.1 s with DOTween.
            obstacle.DOMoveY(obstacle.position.y + BoardCreator.TileVerticalStepSize / 2, 0.1f);
            AudioPlayer.Instance.PlaySound(GameSound.Hit);
        }

        /// <summary>
        /// Shows every cell up to RowsAhead rows above the hero, laying the next boards as they are needed.
        /// </summary>
        private void ShowRowsAhead()
        {
            var targetRow = _heroController.hero.Row + RowsAhead;
            // In the main level LoadNextLevel always refills the queue, so boards are added until
            // row 12 above the hero is laid; a bonus level stops when its boards run out.
            while (_track.LastRow < targetRow && (_track.Boards.Count > 0 || _mainTrack == null))
            {
                AppendNextBoard();
            }
            // With the hero at row 0 and ShownRow 0, rows 1 to 12 are shown, in columns up to 18
            // either side of LastCol.
            for (var row = _track.ShownRow + 1; row <= targetRow; row++)
            {
                for (var col = _track.LastCol - BoardWidth * 2; col <= _track.LastCol + BoardWidth * 2; col++)
                {
                    ShowCell(row, col);
                }
            }
            _track.ShownRow = Math.Max(_track.ShownRow, targetRow);
        }

        private void ShowCell(int row, int col)
        {
            var type = GetCellType(row, col);
            if (type == RushCellType.Free)
            {
                return;
            }
            var key = Key(row, col);
            var isBonusLevel = GameManager.Instance.isInBonusLevel;
            switch (type)
            {
                // Obstacles get an item but no tile.
                case RushCellType.Obstacle:
                case RushCellType.MovingObstacle:
                    _track.Items[key] = _boardCreator.CreateObstacle(row, col);
                    return;
                case RushCellType.Gem:
                    _track.Items[key] = _boardCreator.CreateGem(row, col, isBonusLevel);
                    break;
                case RushCellType.Slider:
                    // The flag is true when neither lower diagonal cell is a slider, that is, for
                    // the first slider of a chain.
                    _track.Items[key] = _boardCreator.CreateSliderItem(GetCellType(row - 1, col - 1) != RushCellType.Slider && GetCellType(row - 1, col + 1) != RushCellType.Slider, row, col);
                    break;
                case RushCellType.Pipe:
                    _track.Items[key] = _boardCreator.CreatePipe(row, col, isBonusLevel);
                    break;
            }
            // A transparent moving obstacle gets neither an item nor a tile.
            if (type != RushCellType.MovingObstacleTransparent)
            {
                TileCreator.CreateTileWithEvent(row, col);
            }
        }

        /// <summary>
        /// Lays the next board so that its start tile at row 0 is the last board's end tile. The run's pipe
        /// stands on the first path tile of the upper half of its board.
        /// </summary>
        private void AppendNextBoard()
        {
            // Only reached in the main level; ShowRowsAhead stops calling with an empty queue in a
            // bonus level.
            if (_track.Boards.Count == 0)
            {
                LoadNextLevel();
            }
            var board = _track.Boards.Dequeue();
            // Only the board's first layer is read.
            var layerToken = board.LayerTokens.First();
            // Start column is the first walkable cell of board row 0; a row 0 with none makes
            // First throw.
            var startCol = Enumerable.Range(0, board.Cols).First(col => IsWalkable(CellTypeOf(board, 0, col, layerToken)));
            // Board row 0 lands on the last laid row, so it is skipped below; with LastRow 16,
            // LastCol 5, start column 2 and 10 rows, rows 1 to 9 go to rows 17 to 25, shifted 3
            // columns.
            var colShift = _track.LastCol - startCol;
            var rowShift = _track.LastRow;
            for (var row = 1; row < board.Rows; row++)
            {
                for (var col = 0; col < board.Cols; col++)
                {
                    var type = CellTypeOf(board, row, col, layerToken);
                    if (type == RushCellType.Free)
                    {
                        continue;
                    }
                    // On the chosen main board, the first Tile in row order from board row Rows /
                    // 2 up becomes the pipe; _pipeBoard is reset to -1 so that only one is placed.
                    if (_mainTrack == null && _track.BoardsLaid == _pipeBoard && row >= board.Rows / 2 && type == RushCellType.Tile)
                    {
                        type = RushCellType.Pipe;
                        _pipeBoard = -1;
                    }
                    _track.Cells[Key(row + rowShift, col + colShift)] = type;
                    // With several walkable cells in the last row, the rightmost one sets LastCol.
                    if (row == board.Rows - 1 && IsWalkable(type))
                    {
                        _track.LastCol = col + colShift;
                    }
                }
            }
            _track.LastRow = rowShift + board.Rows - 1;
            _track.BoardsLaid++;
        }

        private void LoadNextLevel()
        {
            // The pool is refilled only when it is empty; its first level is then taken and
            // removed.
            if (_mainLevelProvider.LoadedLevelsPool.Count == 0)
            {
                var allLevels = _rushSaltr.GameLevels;
                _mainLevelProvider.RemoveOutdateLevelsFromPool(allLevels);
                var levelsToLoad = _mainLevelProvider.GetRandomLevelsForPool(allLevels);
                levelsToLoad.ForEach(_rushSaltr.LoadLevelContent);
                _mainLevelProvider.UpdateNewLevels(levelsToLoad);
            }
            var level = _mainLevelProvider.LoadedLevelsPool[0];
            _mainLevelProvider.LoadedLevelsPool.RemoveAt(0);
            foreach (var pair in level.Content.MatrixBoards.OrderBy(pair => pair.Key))
            {
                _track.Boards.Enqueue(pair.Value);
            }
        }

        private static RushCellType CellTypeOf(SLTMatrixBoard board, int row, int col, string layerToken)
        {
            var asset = board.Cells[row, col].GetAssetByLayerToken(layerToken);
            // The asset token is parsed by name into RushCellType; a cell without an asset on this
            // layer is Free.
            return asset == null ? RushCellType.Free : (RushCellType)Enum.Parse(typeof(RushCellType), asset.Token);
        }

        private static bool IsWalkable(RushCellType type)
        {
            return type == RushCellType.Tile || type == RushCellType.Gem || type == RushCellType.Slider || type == RushCellType.Pipe;
        }

        /// <summary>
        /// Cells never laid read as Free, so stepping there ends the run.
        /// </summary>
        private RushCellType GetCellType(int row, int col)
        {
            RushCellType type;
            return _track.Cells.TryGetValue(Key(row, col), out type) ? type : RushCellType.Free;
        }

        private static string Key(int row, int col)
        {
            // For example Key(-3, 4) is "-3_4"; the separator keeps negative rows distinct.
            return row + "_" + col;
        }
    }
}
