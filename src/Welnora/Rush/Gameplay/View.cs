/*
 * Base class for sprite views. Awake caches the SpriteRenderer on the child named "View". Enable
 * toggles that renderer, records the state and notifies EnableEvent subscribers.
 */
using System;
using UnityEngine;

namespace Welnora.Rush.Gameplay
{
    public class View : MonoBehaviour
    {
        public event Action<bool> EnableEvent;
        protected SpriteRenderer _view;
        public SpriteRenderer Renderer { get { return _view; } }
        public bool IsEnabled { get; private set; }

        protected virtual void Awake()
        {
            // Requires a child named View with a SpriteRenderer. A subclass that overrides Awake
            // must call this one, or _view stays null.
            _view = transform.FindChild("View").GetComponent<SpriteRenderer>();
        }

        public virtual void Enable(bool isEnabled)
        {
            IsEnabled = isEnabled;
            _view.enabled = isEnabled;
            if (EnableEvent != null)
            {
                EnableEvent(isEnabled);
            }
        }
    }
}
