/*
 * Switches a SpriteRenderer between its original color and a darkened copy. Init must run before
 * ChangeColor or ResetColorToDefault, because it caches the renderer and the default color.
 */
using UnityEngine;
using PathologicalGames;
using Welnora.Core.Utils;
using Welnora.Rush.Gameplay;

namespace Welnora.Rush.Gameplay {
    public class ColorChangeListener : MonoBehaviour {

        public Color Color;

	    Color _defaultColor;
	    SpriteRenderer _mainRenderer;

	    public void Init() {
		    _mainRenderer = GetComponent<SpriteRenderer>();

		    _defaultColor = _mainRenderer.color;
		    // RGB is scaled to 30% and alpha is forced back to 1: (1, 0.5, 0, 1) becomes (0.3,
		    // 0.15, 0, 1).
		    Color = _defaultColor * 0.3f;
		    Color.a = 1;
	    }

	    void Awake() {

	    }

	    public void ChangeColor() {
		    _mainRenderer.color = Color;
	    }

	    public void ResetColorToDefault() {
		    _mainRenderer.color = _defaultColor;
	    }

        /// <summary>
        /// When the pool despawns the object, the color is restored first and then this component
        /// removes itself, so it must be added and initialized again on reuse.
        /// </summary>
        void OnDespawned()
        {
            ResetColorToDefault();
            Destroy(this);
        }
    }
}
