/*
 * Places the object in world space relative to the main camera's visible area. The anchor scales
 * the view's half-extents and an offset is added, using the landscape offset when enabled and the
 * view is wider than it is tall. The mask picks which axes are written. It recomputes in Awake,
 * OnEnable, every Update and on ScreenManager size events.
 */
using UnityEngine;

[RequireComponent(typeof(Primitive2D))]
public class Positioning2D : MonoBehaviour
{
	private Primitive2D element;

	[SerializeField]
	private Vector2 _anchor;

	[SerializeField]
	private Vector2 _position;

	[SerializeField]
	private Vector2 _mask = Vector2.one;

	[SerializeField]
	private bool _orientationDependent = false;

	[SerializeField]
	private Vector2 _positionLandscape = Vector2.zero;

	void Awake()
	{
		element = GetComponent<Primitive2D>();
		OnScreenSizeChange(null);

		_screenManager = GameObject.Find("ScreenEvent").GetComponent<ScreenManager>();
		_screenManager.ScreenSizeChange += OnScreenSizeChange;
	}

	void OnEnable()
	{
		OnScreenSizeChange(null);
	}

	void OnDestroy()
	{
		_screenManager.ScreenSizeChange -= OnScreenSizeChange;
	}

	void OnScreenSizeChange(ScreenManager.ScreenSizeChangedArgument obj)
	{
		var aspect = (float)Camera.main.pixelWidth / (float)Camera.main.pixelHeight;
		// Half-extents of the view. With orthographicSize 5 and a 16:10 view, size is (8, 5), and
		// anchor (1, -1) yields (8, -5), the bottom-right corner relative to the camera.
		var size = new Vector2(Camera.main.orthographicSize * aspect, Camera.main.orthographicSize);
		size.Scale(_anchor);
		var position = size + (Vector2)Camera.main.transform.position;

		if ( _orientationDependent && aspect > 1 ) 
		{
			position += _positionLandscape;
		} 
		else 
		{
			position += _position;
		}

		position.Scale(_mask);

		var keepV = element.GlobalPosition;
		// With mask (1, 0), only x is written and y keeps its current world value.
		keepV.Scale(Vector2.one - _mask);

		element.GlobalPosition = keepV + position;
	}

	public void SetToBottom()
	{
		_anchor = -Vector2.up;
		_mask = Vector2.up;
		_position = Vector2.zero;
	}

	[SerializeField]
	private bool debug;
	private ScreenManager _screenManager;

	void Update()
	{
		OnScreenSizeChange(null);
	}
}
