using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using Saltr.UnitySdk.Domain.Model;
using Saltr.UnitySdk.Domain.Model.Matrix;
using Welnora.Core.Utils;
using Welnora.Pool;
using Welnora.Rush.Gameplay;
using Welnora.Rush.Utils;
using Welnora.UI;
using Welnora.Utils;
using UnityEngine;

namespace Welnora.Rush.Managers
{
    /// <summary>
    /// Runs a run on the board: the level's matrix boards are laid one after another, the path ahead of the
    /// hero is shown with tiles, gems, obstacles and sliders, and each tap moves the hero one row up and one
    /// column left or right, the enemy following the same path.
    /// </summary>
    public class GameplayManager : MonoBehaviour
    {
        private const int BoardWidth = 9;
        private const int RowsAhead = 12;
        private const int DefaultTilesCount = 13;
        private const int ObstacleOrderOverBlocker = 10;
        private static readonly TileDirection[] TutorialPath = { TileDirection.Right, TileDirection.Left, TileDirection.Right, TileDirection.Left };

        public static GameplayManager Instance { get; private set; }

        public event Action GameOverEvent = delegate { };

        public TileCreator TileCreator { get; private set; }

        public int CameraShfit { get; set; }

        public bool isEnemyPresented;

        public bool IsGameStarted { get; private set; }

        private BoardCreator _boardCreator;
        private HeroController _heroController;
        private EnemyController _enemyController;
        private SmoothMover _cameraMover;
        private RushSaltr _rushSaltr;
        private readonly MainLevelProvider _mainLevelProvider = new MainLevelProvider();

        private readonly Dictionary<string, RushCellType> _cells = new Dictionary<string, RushCellType>();
        private readonly Dictionary<string, Transform> _items = new Dictionary<string, Transform>();
        private readonly Queue<SLTMatrixBoard> _boards = new Queue<SLTMatrixBoard>();
        private readonly List<Vector2> _heroPath = new List<Vector2>();
        private int _lastRow;
        private int _lastCol;
        private int _shownRow;
        private int _enemyHiddenSteps;
        private bool _isHeroMoving;

        private void Awake()
        {
            Instance = this;
        }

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
        /// hidden behind.
        /// </summary>
        private void PrepareBoard()
        {
            _boardCreator.Clear();
            _cells.Clear();
            _items.Clear();
            _boards.Clear();
            _heroPath.Clear();
            ThemeManager.Instance.ChangeTheme();
            _lastRow = 0;
            _lastCol = BoardWidth / 2;
            _shownRow = 0;
            var path = Enumerable.Range(0, DefaultTilesCount).Select(i => i % 2 == 0 ? TileDirection.Right : TileDirection.Left).ToList();
            TileCreator.CreateDefaultTiles(-DefaultTilesCount, _lastCol - 1, path);
            _cells[Key(0, _lastCol)] = RushCellType.Tile;
            _heroController.Move(0, _lastCol, false);
            _heroPath.Add(new Vector2(0, _lastCol));
            _enemyController.enemy.Hide();
            CameraShfit = 0;
            MoveCamera(true);
        }

        /// <summary>
        /// With the tutorial, the board begins with the path of the tutorial's taps (right, left, right, left).
        /// </summary>
        public void StartGame(bool withTutorial)
        {
            if (withTutorial)
            {
                foreach (var direction in TutorialPath)
                {
                    _lastRow++;
                    _lastCol += (int)direction;
                    _cells[Key(_lastRow, _lastCol)] = RushCellType.Tile;
                }
            }
            ScoreManager.Score = 0;
            UIManager.Instance.ScoreUI.UpdateScore(0);
            _isHeroMoving = false;
            IsGameStarted = true;
            EnemyInvisibilitySchedule.GetIsEnemyInvisible();
            DontShowEnemyInStart(EnemyInvisibilitySchedule.EnemyHiddenStepsCount);
            ShowRowsAhead();
        }

        public void Restart()
        {
            IsGameStarted = false;
            _enemyController.Init();
            PrepareBoard();
        }

        public void OnInput(InputType inputType)
        {
            if (!IsGameStarted || _isHeroMoving)
            {
                return;
            }
            TutorialManager.Instance.HideStaticTutorial();
            var hero = _heroController.hero;
            var row = hero.Row + 1;
            var col = hero.Col + (inputType == InputType.Left ? -1 : 1);
            var cellType = GetCellType(row, col);
            switch (cellType)
            {
                case RushCellType.Obstacle:
                case RushCellType.MovingObstacle:
                    EndRun();
                    _heroController.DieHero(false, _items[Key(row, col)], false, Vector2.zero);
                    break;
                case RushCellType.Free:
                case RushCellType.MovingObstacleTransparent:
                    EndRun();
                    _heroController.Move(row, col, true);
                    _heroController.DieHero(false, null, false, Vector2.zero);
                    break;
                default:
                    Step(row, col, cellType);
                    break;
            }
        }

        private void Step(int row, int col, RushCellType cellType)
        {
            _heroController.Move(row, col, true);
            OnHeroStepped(row, col);
            if (cellType == RushCellType.Slider)
            {
                Slide();
            }
        }

        private void OnHeroStepped(int row, int col)
        {
            ScoreManager.Score++;
            UIManager.Instance.ScoreUI.UpdateScore(ScoreManager.Score);
            _heroPath.Add(new Vector2(row, col));
            TileCreator.PassTile(row, col);
            CollectGem(row, col);
            MoveEnemy(row, col);
            ShowRowsAhead();
            MoveCamera();
        }

        /// <summary>
        /// Carries the hero along the slider cells that follow, as one slide.
        /// </summary>
        private void Slide()
        {
            var hero = _heroController.hero;
            var cells = new List<Vector2>();
            int row = hero.Row, col = hero.Col;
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
            if (cells.Count == 0)
            {
                return;
            }
            _isHeroMoving = true;
            AudioPlayer.Instance.PlaySound(GameSound.SliderCollect);
            var path = cells.Select(c => BoardCreator.GetTilePositionByRowCol((int)c.x, (int)c.y, true)).ToList();
            _heroController.StartSliding(path, () =>
            {
                _isHeroMoving = false;
            });
            foreach (var cell in cells)
            {
                _heroController.hero.SetRowCol((int)cell.x, (int)cell.y);
                OnHeroStepped((int)cell.x, (int)cell.y);
            }
        }

        private Vector2? NextPathCell(int row, int col)
        {
            foreach (var nextCol in new[] { col - 1, col + 1 })
            {
                var type = GetCellType(row + 1, nextCol);
                if (type == RushCellType.Tile || type == RushCellType.Gem || type == RushCellType.Slider || type == RushCellType.Pipe)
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
            if (GetCellType(row, col) == RushCellType.Gem && _items.TryGetValue(key, out gem))
            {
                _items.Remove(key);
                _cells[key] = RushCellType.Tile;
                gem.GetComponent<Gem>().Collect();
                Assets.Scripts.Soomla.SoomlaScript.Instance.GiveGems(1);
                UIManager.Instance.GemUI.UpdateGemCountText(ScoreManager.GemsBalance);
                UIManager.Instance.GemAddedUI.AddCount(1);
                UIManager.Instance.GemAddedUI.ShowGemsAdded();
            }
        }

        private void MoveEnemy(int row, int col)
        {
            if (_enemyHiddenSteps > 0)
            {
                _enemyHiddenSteps--;
                if (_enemyHiddenSteps > 0)
                {
                    return;
                }
                ShowEnemy();
                return;
            }
            _enemyController.Move(row, col, true);
        }

        /// <summary>
        /// The enemy appears on the path some steps behind the hero and starts chasing along it. The first
        /// time it ever appears, it runs up to the hero and the enemy tutorial explains it.
        /// </summary>
        private void ShowEnemy()
        {
            var start = Math.Max(0, _heroPath.Count - 1 - GameSettings.EnemyDistanceList[0]);
            var enemy = _enemyController.enemy;
            enemy.Show();
            _enemyController.Move((int)_heroPath[start].x, (int)_heroPath[start].y, false);
            if (!isEnemyPresented)
            {
                TutorialManager.Instance.waitingForEnemy = true;
            }
            // A kick that ended the last run leaves the enemy force-stopped: it is stopped while the
            // path is queued and started once after, so that exactly one chain of jumps runs.
            enemy.ForceStopJumping();
            for (int i = start; i < _heroPath.Count; i++)
            {
                _enemyController.Move((int)_heroPath[i].x, (int)_heroPath[i].y, true);
            }
            enemy.ForceStartJumping();
        }

        public void DontShowEnemyInStart(int stepsCount)
        {
            _enemyHiddenSteps = stepsCount;
            if (stepsCount > 0)
            {
                _enemyController.enemy.Hide();
            }
            else
            {
                ShowEnemy();
            }
        }

        private void OnEnemyCollidedWithHero()
        {
            if (!IsGameStarted)
            {
                return;
            }
            EndRun();
            _heroController.DieHero(true, null, false, Vector2.zero);
        }

        private void EndRun()
        {
            IsGameStarted = false;
            _enemyController.enemy.StopJumping();
        }

        public void SendGameOverEvent()
        {
            _enemyController.DieEnemy();
            GameOverEvent();
        }

        public void MoveCamera()
        {
            MoveCamera(false);
        }

        private void MoveCamera(bool jump)
        {
            var hero = _heroController.hero;
            var target = BoardCreator.GetTilePositionByRowCol(hero.Row + CameraShfit, hero.Col, true);
            _cameraMover.UpdatePosition(new Vector2(target.x, target.y), jump);
        }

        public void MoveObstaclesUnderBlocker()
        {
            SetObstaclesOrder(0);
        }

        public void MoveObstaclesOverTheBlocker()
        {
            SetObstaclesOrder(ObstacleOrderOverBlocker);
        }

        public void ShowBufferedObstaclesBottonsAfterTutorial()
        {
            ShowRowsAhead();
        }

        private void SetObstaclesOrder(int order)
        {
            foreach (var item in _items.Where(pair => _cells[pair.Key] == RushCellType.Obstacle))
            {
                foreach (var spriteRenderer in item.Value.GetComponentsInChildren<SpriteRenderer>(true))
                {
                    spriteRenderer.sortingOrder = order;
                }
            }
        }

        public void MoveUpObstacle(Transform obstacle)
        {
            obstacle.DOMoveY(obstacle.position.y + BoardCreator.TileVerticalStepSize / 2, 0.1f);
            AudioPlayer.Instance.PlaySound(GameSound.Hit);
        }

        /// <summary>
        /// Shows every cell up to RowsAhead rows above the hero, laying the next boards as they are needed.
        /// </summary>
        private void ShowRowsAhead()
        {
            var targetRow = _heroController.hero.Row + RowsAhead;
            while (_lastRow < targetRow)
            {
                AppendNextBoard();
            }
            for (var row = _shownRow + 1; row <= targetRow; row++)
            {
                for (var col = _lastCol - BoardWidth * 2; col <= _lastCol + BoardWidth * 2; col++)
                {
                    ShowCell(row, col);
                }
            }
            _shownRow = Math.Max(_shownRow, targetRow);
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
                case RushCellType.Obstacle:
                case RushCellType.MovingObstacle:
                    _items[key] = _boardCreator.CreateObstacle(row, col);
                    return;
                case RushCellType.Gem:
                    _items[key] = _boardCreator.CreateGem(row, col, isBonusLevel);
                    break;
                case RushCellType.Slider:
                    _items[key] = _boardCreator.CreateSliderItem(GetCellType(row - 1, col - 1) != RushCellType.Slider && GetCellType(row - 1, col + 1) != RushCellType.Slider, row, col);
                    break;
                case RushCellType.Pipe:
                    _items[key] = _boardCreator.CreatePipe(row, col, isBonusLevel);
                    break;
            }
            if (type != RushCellType.MovingObstacleTransparent)
            {
                TileCreator.CreateTileWithEvent(row, col);
            }
        }

        /// <summary>
        /// Lays the next board so that its start tile at row 0 is the last board's end tile.
        /// </summary>
        private void AppendNextBoard()
        {
            if (_boards.Count == 0)
            {
                LoadNextLevel();
            }
            var board = _boards.Dequeue();
            var layerToken = board.LayerTokens.First();
            var startCol = Enumerable.Range(0, board.Cols).First(col => IsWalkable(CellTypeOf(board, 0, col, layerToken)));
            var colShift = _lastCol - startCol;
            var rowShift = _lastRow;
            for (var row = 1; row < board.Rows; row++)
            {
                for (var col = 0; col < board.Cols; col++)
                {
                    var type = CellTypeOf(board, row, col, layerToken);
                    if (type == RushCellType.Free)
                    {
                        continue;
                    }
                    _cells[Key(row + rowShift, col + colShift)] = type;
                    if (row == board.Rows - 1 && IsWalkable(type))
                    {
                        _lastCol = col + colShift;
                    }
                }
            }
            _lastRow = rowShift + board.Rows - 1;
        }

        private void LoadNextLevel()
        {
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
                _boards.Enqueue(pair.Value);
            }
        }

        private static RushCellType CellTypeOf(SLTMatrixBoard board, int row, int col, string layerToken)
        {
            var asset = board.Cells[row, col].GetAssetByLayerToken(layerToken);
            return asset == null ? RushCellType.Free : (RushCellType)Enum.Parse(typeof(RushCellType), asset.Token);
        }

        private static bool IsWalkable(RushCellType type)
        {
            return type == RushCellType.Tile || type == RushCellType.Gem || type == RushCellType.Slider || type == RushCellType.Pipe;
        }

        private RushCellType GetCellType(int row, int col)
        {
            RushCellType type;
            return _cells.TryGetValue(Key(row, col), out type) ? type : RushCellType.Free;
        }

        private static string Key(int row, int col)
        {
            return row + "_" + col;
        }
    }
}
