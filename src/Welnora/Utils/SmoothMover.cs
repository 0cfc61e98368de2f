/*
 * Moves this object toward a point given to UpdatePosition. With jump set, only y is set at once;
 * otherwise later frames ease the object there with Vector3.SmoothDamp. Update eases each enabled
 * axis until it is within 0.001 of the target and then stops. z is never changed.
 */
using System;
using UnityEngine;

namespace Welnora.Utils
{
    public class SmoothMover : MonoBehaviour
    {
        [Range(0.1f, 1)]
        public float smoothTime = 0.3f;
        public bool UseXAxis = true;
        public bool UseYAxis = true;

        const float Accuracy = 0.001f;
        Vector3 _velocity = Vector3.zero;
        /// <summary>
        /// A 2D target; when passed to SmoothDamp it becomes a Vector3 with z set to 0, so the
        /// damped z is ignored.
        /// </summary>
        Vector2 _targetPosition;
        [SerializeField]
        bool _isMoving;

        public void UpdatePosition(Vector2 target, bool jump = false)
        {
            _targetPosition = target;
            if (jump)
            {
                // A jump sets only y, even if x differs, and leaves _isMoving as it was.
                transform.position = new Vector3(transform.position.x, target.y, transform.position.z);
            }
            else
            {
                _isMoving = true;
            }
        }

        void Update()
        {
            if (_isMoving)
            {
                // _velocity carries over across frames and targets, so a new target starts with
                // the speed left from the previous one.
                var smoothDampPosition = Vector3.SmoothDamp(transform.position, _targetPosition, ref _velocity, smoothTime);
                var newPosition = new Vector3();
                // For example, x at 5.0005 with target 5 differs by 0.0005, which is within
                // Accuracy, so x is left where it is and not snapped to 5.
                var xNotEqual = UseXAxis && Mathf.Abs(transform.position.x - _targetPosition.x) > Accuracy;
                var yNotEqual = UseYAxis && Mathf.Abs(transform.position.y - _targetPosition.y) > Accuracy;
                newPosition.x = xNotEqual
                    ? smoothDampPosition.x
                    : transform.position.x;
                newPosition.y = yNotEqual
                    ? smoothDampPosition.y
                    : transform.position.y;
                newPosition.z = transform.position.z;
                transform.position = newPosition;
                // Movement stops once each axis is within Accuracy or disabled; with both axes
                // disabled, it stops after a single frame.
                _isMoving = xNotEqual || yNotEqual;
            }
        }
    }
}
