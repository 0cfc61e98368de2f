/*
 * Moves the object's Primitive2D through a queue of 2D waypoints in local space. addWaypoint
 * appends a point and, if the object was idle, restarts the clock and raises MOVEMENT_STARTED.
 * Update eases toward the head of the queue and drops that point once x and y are both within
 * tolerance. Emptying the queue in Update, or calling clear, raises TARGET_REACHED; startTime and
 * _targetReached are shared by all three.
 */
using System.Collections.Generic;
using System.Linq;
using Welnora.Core.Utils;
using UnityEngine;

[RequireComponent(typeof(Primitive2D))]
public class Movement : MonoBehaviour
{
    private Primitive2D prim2D;
    public float time;

    public event System.Action<GameObject> MOVEMENT_STARTED;
    public event System.Action<GameObject> TARGET_REACHED;

    private List<Vector2> _waypoints = new List<Vector2>();
    private bool _targetReached = true;
    private float startTime = 0;
    public float tolerance = 0.01f;

    public Vector3 velocity;

    void Awake()
    {
        prim2D = GetComponent<Primitive2D>();
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (_waypoints.Count == 0) return;
        var distance = prim2D.position - currentWaypoint;
        if (Mathf.Abs(distance.x) > tolerance || Mathf.Abs(distance.y) > tolerance)
        {
            // With time 2 and one second elapsed, ratio is 0.5. Because it lerps from the current
            // position, each frame covers that share of the remaining gap.
            var ratio = (Time.time - startTime) / time;
            if (ratio > 1) ratio = 1;
            prim2D.position = Vector2.Lerp(prim2D.position, currentWaypoint, ratio);
        }
        else
        {

            var oldWaypoint = _waypoints[0];
            _waypoints.RemoveAt(0);
            // Restarting the clock here lets easing toward the next waypoint begin again at ratio
            // 0.
            startTime = Time.time;
            if (_waypoints.Count == 0 && _targetReached == false)
            {
                // Snaps exactly onto the final waypoint, since the approach stops anywhere within
                // tolerance of it.
                prim2D.position = oldWaypoint;
                _targetReached = true;
                if (TARGET_REACHED != null) TARGET_REACHED(gameObject);
            }
        }
    }

    public Vector2 currentWaypoint
    {
        get
        {
            return _waypoints[0];
        }
    }

    public void clear()
    {
        if (_waypoints.Any())
        {
            _targetReached = true;
            if (TARGET_REACHED != null) TARGET_REACHED(gameObject);
            _waypoints.Clear();
        }
    }

    public void addWaypoint(Primitive2D primitive)
    {
        if (!primitive) return;
        addWaypoint(primitive.position);
    }

    public void addWaypoint(Vector2 position)
    {
        _waypoints.Add(position);
        if (_targetReached)
        {
            startTime = Time.time;
            _targetReached = false;
            if (MOVEMENT_STARTED != null) MOVEMENT_STARTED(gameObject);
        }
    }
}
