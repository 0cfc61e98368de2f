/*
 * Static orientation tracker. Its static constructor creates a GameObject that persists across
 * scene loads. That object's component compares screen height and width every frame and raises
 * OrientationChanged when portrait and landscape flip.
 */
using System;

using UnityEngine;
using Welnora.Core.Utils;

public static class ScreenObserver {
	public static event System.Action<Orientation> OrientationChanged = (a) => { return ; };

	public static Orientation Orientation { get; private set; }

	static ScreenObserver() 
	{
		var go = new GameObject("[ScreenObserver]");
		UnityEngine.Object.DontDestroyOnLoad(go);
		go.AddComponent<ScreenObserverImpl>();
	}

	class ScreenObserverImpl : MonoBehaviour {
		void Update() 
		{
			// Equal width and height count as landscape.
			var newOrientation = Screen.height > Screen.width ? Orientation.Portrait : Orientation.Landscape;
			if (ScreenObserver.Orientation != newOrientation) {
				ScreenObserver.Orientation = newOrientation;
				ScreenObserver.OrientationChanged(ScreenObserver.Orientation);
			}
		}
	}
}
