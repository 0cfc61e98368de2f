/*
 * Holds the names used to find scene objects and prefab children with Transform.Find. BoardCreator
 * also uses some of them as pool keys and as theme base names. Lookups depend on the string
 * values, not on the constant names.
 */
namespace Welnora.Rush {
    public class GONames {

        /* GameSceneObjects */
        public const string Light = "Light";
        /// <summary>
        /// Names of objects placed in the game scene.
        /// </summary>
        public const string Background = "Background";
        public const string TileLight = "TileLight";
        public const string Obstacle = "Obstacle";
        public const string Pipe = "Pipe";
        public const string Gem = "Gem";
        public const string PipeGem = "PipeGem";
        public const string Slider = "Slider";
        public const string TileCreator = "TileCreator";
        public const string Hero = "Hero";
        public const string ObstacleFinder = "ObstacleFinder";
        public const string GameplayManager = "GameplayManager";
        public const string GameManager = "GameManager";

        /* Board */
        public const string Gems = "Gems";
        /// <summary>
        /// Containers under the board that hold spawned items. The slider container is looked up
        /// with Slider, not a plural name.
        /// </summary>
        public const string Obstacles = "Obstacles";
        public const string Pipes = "Pipes";

        /* TileCreator */
        public const string PathTiles = "PathTiles";
        /// <summary>
        /// Child containers under TileCreator.
        /// </summary>
        public const string ObstacleTiles = "ObstacleTiles";

        /* ResultSegment */
        public const string GemsHeapPrize = "GemsHeapPrize";
        /// <summary>
        /// The lookup uses "TxtGemsCount", which differs from the constant's name.
        /// </summary>
        public const string GemsCountPrize = "TxtGemsCount";
        public const string Particles = "Particles";
        /// <summary>
        /// View children, including the top and bottom views of an obstacle.
        /// </summary>
        public const string ObstacleViewTop = "ViewTop";
        public const string ObstacleViewBottom = "ViewBottom";
        public const string View = "View";

        /* -- prefabs -- */

        /* obstacle */
        // child object names
        public const string TileLeft = "TileLeft";
        public const string TileTop = "TileTop";
        public const string TileRight = "TileRight";
        public const string TileRightUp = "TileRightUp";
        public const string TileRightDown = "TileRightDown";
    }
}
