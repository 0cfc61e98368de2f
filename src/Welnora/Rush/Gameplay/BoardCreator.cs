/*
 * Lays out board items on a row and column grid. Init finds the container children, shifts the
 * board left by half its width in tile steps so it is centered, and stores the resulting position
 * in a static field. Each Create method spawns an item from a PathologicalGames pool, moves it
 * into its container and places it at the grid position. Clear returns every child of the four
 * containers to its pool and then clears the TileCreator. Init must run before any Create or Clear
 * call, because they use the containers and the stored position.
 */
using UnityEngine;
using Object = UnityEngine.Object;

using PathologicalGames;
using Welnora.Core.Utils;
using Welnora.Pool;
using Welnora.Rush.Managers;
using System.Linq;

namespace Welnora.Rush.Gameplay {
	public class BoardCreator : MonoBehaviour {
        public TileCreator TileCreator { get; private set; }
        /// <summary>
        /// Grid spacing in local units: one column moves x by 0.77 and one row moves y by 0.58.
        /// </summary>
        public const float TileHorizontalStepSize = 0.77f;
        public const float TileVerticalStepSize = 0.58f;
        /// <summary>
        /// Each row gets a slightly larger z, so items in different rows never share a depth.
        /// </summary>
        public const float TileZStepSize = 0.00001f;

	    private GameObject _obstacles;
		private GameObject _gems;
        private GameObject _sliders;
        private GameObject _pipes;
        /// <summary>
        /// Static so the static GetTilePositionByRowCol can read it. Every instance shares it, and
        /// the last Init call sets it.
        /// </summary>
        private static Vector3 InitialPosition;

        public void Clear()
        {
            // The children are copied to a list first, so the loop is unaffected if returning an
            // item to its pool changes the container's children.
            var gems = _gems.transform.Cast<Transform>().ToList();
            foreach (var gem in gems)
            {
                PoolUtils.AddToPool(gem.transform, GONames.Gem);
            }

            var obstacles = _obstacles.transform.Cast<Transform>().ToList();
            foreach (var obstacle in obstacles)
            {
                PoolUtils.AddToPool(obstacle, GONames.Obstacle);
            }

            var sliders = _sliders.transform.Cast<Transform>().ToList();
            foreach (var slider in sliders)
            {
                PoolUtils.AddToPool(slider.transform, GONames.Slider);
            }

            var pipes = _pipes.transform.Cast<Transform>().ToList();
            foreach (var pipe in pipes)
            {
                PoolUtils.AddToPool(pipe.transform, GONames.Pipe);
            }

            TileCreator.Clear();
        }

		public void Init(int boardWidth) {
            _obstacles = transform.FindChild(GONames.Obstacles).gameObject;
            _pipes = transform.FindChild(GONames.Pipes).gameObject;
			_gems = transform.FindChild(GONames.Gems).gameObject;
            _sliders = transform.FindChild(GONames.Slider).gameObject;

            // The integer division rounds down: width 7 gives 7/2 = 3, so x = -2.31 and column 3
            // sits at the board's origin; width 6 also gives -2.31.
            var initialXPos = TileHorizontalStepSize * -(boardWidth / 2);
            transform.position = new Vector3(initialXPos, transform.position.y, transform.position.z);
            InitialPosition = transform.position;
            TileCreator = Util.GetChild<TileCreator>(gameObject, "TileCreator");
        }

        public Transform CreateObstacle(int row, int col)
        {
            // The prefab name depends on the current theme, and the pool is keyed by the unthemed
            // name.
            var obstacleName = ThemeManager.Instance.GetNameByTheme(GONames.Obstacle);

            var obstacle = PoolManager.Pools[GONames.Obstacle].Spawn(obstacleName, transform);
            var localPosition = GetTilePositionByRowCol(row, col);

            // The item is spawned under the board, then moved into its container before the local
            // position is set. The position is therefore relative to the container.
            obstacle.transform.parent = _obstacles.transform;
            obstacle.transform.localPosition = localPosition;

            return obstacle;
        }

        public Transform CreatePipe(int row, int col, bool isBonusLevel)
        {
            var pipeName = ThemeManager.Instance.GetNameByTheme(GONames.Pipe);
            if (isBonusLevel)
            {
                // Bonus levels always use the "PipeBonus" prefab, whatever the theme.
                pipeName = "PipeBonus";
            }

            var pipe = PoolManager.Pools[GONames.Pipe].Spawn(pipeName, transform);
            var localPosition = GetTilePositionByRowCol(row, col);

            pipe.transform.parent = _pipes.transform;
            pipe.transform.localPosition = localPosition;

            return pipe;
        }

        public Transform CreateSliderItem(bool isFirstItem, int row, int col)
        {
            var slider = PoolManager.Pools[GONames.Slider].Spawn("Slider", transform);
            var localPosition = GetTilePositionByRowCol(row, col);

            slider.transform.parent = _sliders.transform;
            slider.transform.localPosition = localPosition;

            return slider;
        }

        public Transform CreateGem(int row, int col, bool isBonusLevel)
        {
            var gemName = "Gem";
            if (isBonusLevel)
            {
                // Gems have no theme variant, only a separate bonus-level prefab.
                gemName = "GemBonus";
            }
            var gem = PoolManager.Pools[GONames.Gem].Spawn(gemName, transform);
            var localPosition = GetTilePositionByRowCol(row, col);

            gem.transform.parent = _gems.transform;
            gem.transform.localPosition = localPosition;

            return gem;
        }

        public static Vector3 GetTilePositionByRowCol(int row, int col, bool isGlobalPosition = false)
        {

            // Example: row 2, col 3 gives (2.31, 1.16, 0.00002).
            var localPosition = new Vector3(TileHorizontalStepSize * col, TileVerticalStepSize * row, row * TileZStepSize);

            if (isGlobalPosition)
            {
                // A global position adds the board position stored by the last Init; before any
                // Init it adds Vector3.zero.
                localPosition += InitialPosition;
            }

            return localPosition;
        }
    }
}
