/*
 * Lists the kinds of cell: free, obstacle, moving obstacles, tile, gem, slider and pipe.
 */
using UnityEngine;

public enum RushCellType
{
    Free,
    Obstacle,
    MovingObstacle,
    MovingObstacleTransparent,
    Tile,
    Gem,
    Slider,
    Pipe
}
