/*
 * Makes this object follow a target with DOTween tweens. Start records the target's position. Each
 * frame, the distance the target moved since the last frame is scaled by a per-axis ratio, the
 * offset is added, and the result is tweened onto this object's position over MoveSpeed seconds.
 * The recorded position is then refreshed for the next frame.
 */
using System;
using DG.Tweening;
using UnityEngine;

namespace Welnora.Rush
{
    public class SnapToObject : MonoBehaviour
    {
        public GameObject target;
        [Range(0.1f, 1)]
        public float MoveSpeed = 1;
        [Range(0, 1)]
        public float RatioX = 1;
        [Range(0, 1)]
        public float RatioY = 1;
        public float OffsetX;
        public float OffsetY;
        public bool UseXAxis = true;
        public bool UseYAxis = true;

        Vector3 _targetOldPosition;

        /// <summary>
        /// target must be assigned before Start runs, because its position is read here.
        /// </summary>
        void Start()
        {
            _targetOldPosition = target.transform.position;
        }

        void Update()
        {
            if (UseXAxis)
            {
                if (_targetOldPosition.x != target.transform.position.x)
                {
                    float xStep = target.transform.position.x - _targetOldPosition.x;
                    // For example, if the target moved 2 on x with RatioX 0.5 and OffsetX 0, this
                    // object is tweened 1 unit. OffsetX is added on every frame the target moves,
                    // so the offsets add up.
                    var moveStep = xStep * RatioX + OffsetX;
                    transform.DOMoveX(transform.position.x + moveStep, MoveSpeed);
                }
            }
            if (UseYAxis)
            {
                if (_targetOldPosition.y != target.transform.position.y)
                {
                    float yStep = target.transform.position.y - _targetOldPosition.y;
                    var moveStep = yStep * RatioY + OffsetY;
                    transform.DOMoveY(transform.position.y + moveStep, MoveSpeed);
                }
            }
            // Refreshed even on frames with no move. With both axes off, the recorded position
            // stays frozen, so re-enabling an axis later sees the whole gap built up since then.
            if (UseXAxis || UseYAxis)
            {
                _targetOldPosition = target.transform.position;
            }
        }
    }
}
