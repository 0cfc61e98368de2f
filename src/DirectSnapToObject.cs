/*
 * Each frame, on each enabled axis, sets this object's position to the target's position plus a
 * fixed offset, with no smoothing. The x step runs before the y step, and z is never changed.
 */
using UnityEngine;

public class DirectSnapToObject : MonoBehaviour
{
    /// <summary>
    /// Must be assigned, because Update reads target.transform on every frame.
    /// </summary>
    public GameObject target;
    public float OffsetX;
    public float OffsetY;
    public bool UseXAxis = true;
    public bool UseYAxis = true;

    void Update()
    {
        if (UseXAxis)
        {
            if (transform.position.x != target.transform.position.x)
            {
                transform.position = new Vector3(target.transform.position.x + OffsetX, transform.position.y, transform.position.z);
            }
        }
        if (UseYAxis)
        {
            if (transform.position.y != target.transform.position.y)
            {
                transform.position = new Vector3(transform.position.x, target.transform.position.y + OffsetY, transform.position.z);
            }
        }
    }
}
