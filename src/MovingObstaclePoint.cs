/*
 * Holds one waypoint of a moving obstacle: a position plus type, delay, speed multiplier and
 * several flags, all as plain auto-properties. Only the constructor has logic, and it sets Delay
 * to -1.
 */
using UnityEngine;

public class MovingObstaclePoint
{
    public MovingObstaclePoint(Vector3 position)
    {
        this.Position = position;
        this.Delay = -1F;
    }
    public string Type
    {
        get;
        set;
    }
    public float Delay
    {
        get;
        set;
    }
    public Vector3 Position
    {
        get;
        set;
    }
    public bool SettedDelayFromSaltr
    {
    	get;
    	set;
    }
    public bool IsFromSaltr
    {
        get;
        set;
    }
    public bool IsResetPoint
    {
        get;
        set;
    }
    public float SpeedMultiplier
    {
        get;
        set;
    }
}
