/*
 * Eases localScale toward a target with Vector3.SmoothDamp after resize is called. The public
 * velocity is SmoothDamp's running velocity and the given time is its smoothing time. stop jumps
 * straight to the target.
 */
using UnityEngine;

public class Resize : MonoBehaviour
{

    public Vector3 velocity;

    void Start()
    {

    }

    public void resize(Vector3 targetScale, float time)
    {
        _targetScale = targetScale;
        _time = time;
        _isResizing = true;
    }

    public void stop()
    {
        transform.localScale = _targetScale;
        _isResizing = false;
    }

    private bool _isResizing = false;
    private Vector3 _targetScale;

    private float _time;

    void Update()
    {
        if (_isResizing)
        {
            transform.localScale = Vector3.SmoothDamp(transform.localScale, _targetScale, ref velocity, _time);
            // Vector3 == compares within a small tolerance, so resizing ends once the scale is
            // close enough to the target.
            if (transform.localScale == _targetScale)
            {
                _isResizing = false;
            }
        }
    }
}
