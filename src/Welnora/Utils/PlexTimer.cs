/*
 * A per-object timer component. Create makes a new GameObject that carries the timer, and
 * StartTimer records the start time. Each frame, Update raises TimerElapsedEvent once more than
 * Duration seconds have passed since the start.
 */
namespace Welnora.Utils
{
    using System;
    using UnityEngine;

    public class PlexTimer : MonoBehaviour
    {
        private bool _isStarted;
        private float _startTime;
        public bool isRepeatable;

        public static PlexTimer Create(string timerName, float timerDuration)
        {
            var timeObject = new GameObject(timerName);
            var timer = timeObject.AddComponent<PlexTimer>();
            timer.Duration = timerDuration;
            return timer;
        }

        public float Duration { get; set; }

        public void StartTimer()
        {
            this._startTime = Time.time;
            this._isStarted = true;
        }

        public void StopTimer()
        {
            this._startTime = 0f;
            this._isStarted = false;
        }

        /// <summary>
        /// Starting with an empty handler means the event can be raised without a null check.
        /// </summary>
        public event Action TimerElapsedEvent = () => { };

        private void Update()
        {
            // With Duration 2 and a start at 5 s, the event first fires on the first frame after 7
            // s. A repeatable timer then restarts from that frame. A non-repeatable timer stays
            // started, so the condition keeps holding on later frames until StopTimer is called.
            if (this._isStarted && Time.time - this._startTime > this.Duration)
            {
                this.TimerElapsedEvent();

                if (this.isRepeatable)
                {
                    this._startTime = Time.time;
                }
            }
        }
    }
}
