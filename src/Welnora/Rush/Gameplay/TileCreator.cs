/*
 * Spawns board tiles from the "Tile" pool and keeps a sliding window of recent tiles that can be
 * darkened as the hero passes them. CreateDefaultTiles lays a start tile, then one tile per path
 * step, each a row up and a column left or right. CreateTileWithEvent raises TileCreatedEvent and
 * records the tile under a "row_col" key. Keys are kept in creation order, so CheckForAddToPool
 * can return the oldest tile to the pool. PassTile darkens a recorded tile. The pool is fetched in
 * Start, so tiles can only be created after Start has run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welnora.Core.Utils;
using Welnora.Pool;
using Welnora.Rush.Managers;
using PathologicalGames;
using UnityEngine;
using View = Welnora.Rush.Gameplay.View;

namespace Welnora.Rush.Gameplay
{
    public class TileCreator : MonoBehaviour
    {
        public const float TileHorizontalStepSize = 0.902f;
        private const int DefaultOrderInLayer = -3;
        private const float TileZStepSize = 0.01f;
        private const float TileVerticalStepSize = 0.672f;
        private const int FirstTileRowIndex = -13;
        private const int FirstTileColIndex = 5;
        public static TileCreator Instance { get; private set; }
        public event Action<int, int> TileCreatedEvent = delegate { };

        private SpawnPool _tilePool;
        /// <summary>
        /// Stores tiles by "row_col" key, while _tileKeys holds the same keys in creation order;
        /// the two must always change together.
        /// </summary>
        private Dictionary<string, Transform> _changableTiles;
        private List<string> _tileKeys;

        public void Clear()
        {
            foreach (var tile in _changableTiles.Values)
            {
                PoolUtils.AddToPool(tile, "Tile");
            }
            _changableTiles.Clear();
            _tileKeys.Clear();
        }

        private void Awake()
        {
            Instance = this;
            _changableTiles = new Dictionary<string, Transform>();
            _tileKeys = new List<string>();
        }

        private void Start()
        {
            _tilePool = PoolManager.Pools["Tile"];
        }

        public void CreateDefaultTiles(int startRow, int startCol, List<TileDirection> path)
        {
            var row = startRow;
            var col = startCol;
            CreateTileWithEvent(startRow, startCol);
            foreach (var tileDirection in path)
            {
                row++;
                // For example, a start at (0,2) with path Left, Right, Right gives tiles at (1,1),
                // (2,2) and (3,3).
                col += tileDirection == TileDirection.Left ? -1 : 1;
                CreateTileWithEvent(row, col);
            }
        }

        public void ChangeTileOrderInLayerToZero()
        {
            // Iterates the direct children of this object, so every tile parented here is covered,
            // recorded or not. Each tile's first child is set to order 0.
            foreach (Transform tile in transform)
            {
                Transform tileTransform = tile.GetChild(0);
                tileTransform.gameObject.AddComponent<OrderInLayerChanger>().SetOrderInLayer(0);
            }
        }

        public Transform CreateTile(int row, int col, string tileName = "TileLight")
        {
            string name = ThemeManager.Instance.GetNameByTheme(tileName);

            // The bonus level overrides any theme-specific tile name.
            if (GameManager.Instance.isInBonusLevel)
            {
                name = "BonusTile";
            }
            var tile = _tilePool.Spawn(name, transform);
            tile.transform.parent = transform;
            tile.transform.localPosition = BoardCreator.GetTilePositionByRowCol(row, col, false);
            // The check runs before the new tile is recorded. With 28 tiles held, creating another
            // sends the oldest to the pool first, so the window settles at 28 after each creation.
            CheckForAddToPool();
            // During the dynamic tutorial, new tiles also get order 0, matching
            // ChangeTileOrderInLayerToZero.
            if (TutorialManager.Instance.IsDynamicTutorialShown)
            {
                Transform tileTransform = tile.GetChild(0);
                tileTransform.gameObject.AddComponent<OrderInLayerChanger>().SetOrderInLayer(0);
            }
            return tile;
        }

        public Vector2 GetPositionByRowAndCol(int row, int col)
        {
            // Adds this object's world position to the local tile position, giving a world
            // position in 2D.
            return (Vector2)(BoardCreator.GetTilePositionByRowCol(row, col, false) + transform.position);
        }

        public Transform CreateTileWithEvent(int row, int col)
        {
            Transform tile = CreateTile(row, col);
            TileCreatedEvent(row, col);
            AddToChangebleTiles(tile, row, col);
            return tile;
        }

        private void AddToChangebleTiles(Transform tile, int row, int col)
        {
            var tileKey = CreateTileKey(row, col);
            _tileKeys.Add(tileKey);
            // Dictionary.Add throws if a tile is already recorded for the same row and column.
            _changableTiles.Add(tileKey, tile);
        }

        private string CreateTileKey(int row, int col)
        {
            // For example, row -13 and column 5 give the key "-13_5".
            return row + "_" + col;
        }

        private void CheckForAddToPool()
        {
            if (_tileKeys.Count > 27)
            {
                var tileKey = _tileKeys.First();
                var tile = _changableTiles[tileKey];
                _changableTiles.Remove(tileKey);
                _tileKeys.RemoveAt(0);
                // The oldest tile is returned under its own tag, whereas Clear returns tiles under
                // "Tile".
                PoolUtils.AddToPool(tile, tile.tag);
            }
        }

        public void PassTile(int row, int col)
        {
            var tileKey = CreateTileKey(row, col);
            if (_changableTiles.ContainsKey(tileKey))
            {
                Transform tile = _changableTiles[tileKey];
                var tileView = tile.gameObject.GetComponent<TileView>();
                tileView.Darken();
                // The sorting order is copied onto the dark image only when the tile's first child
                // already has a changer, so both images share that order.
                Transform darkTile = tile.GetChild(0);
                var changer = darkTile.GetComponent<OrderInLayerChanger>();
                if (changer != null)
                {
                    int orderLayer = changer.GetOrderInLayer();
                    tileView.darkImageObject.AddComponent<OrderInLayerChanger>().SetOrderInLayer(orderLayer);
                }
            }
        }
    }
}
