/*
 * Sets the object's uniform local scale to one of two serialized factors, depending on whether
 * ScreenObserver reports portrait or landscape. It applies the factor on enable and again on each
 * orientation change.
 */
using UnityEngine;
using Welnora.Core.Utils;

public class OrientationDependentScale : MonoBehaviour
{
	[SerializeField]
	private float _portraitScale = 1;
	[SerializeField]
	private float _landscapeScale = 1;

	void OnEnable()
	{
		ScreenObserver.OrientationChanged += OnOrientationChanged;
		OnOrientationChanged(ScreenObserver.Orientation);
	}

	void OnDisable()
	{
		ScreenObserver.OrientationChanged -= OnOrientationChanged;
	}

	private void OnOrientationChanged(Orientation orientation)
	{
		transform.localScale = Vector3.one * (orientation == Orientation.Portrait ? _portraitScale : _landscapeScale);
	}
}
