/*
 * Renames its object to ScreenEvent and polls the main camera in FixedUpdate. Whenever the pixel
 * size or orthographic size differs from the last seen values, it raises ScreenSizeChange with a
 * single shared argument object. The previous and current sizes start equal in Awake.
 */
using UnityEngine;
using System;

public class ScreenManager : MonoBehaviour
{
	/// <summary>
	/// The empty default handler allows raising the event without a null check.
	/// </summary>
	public event System.Action<ScreenSizeChangedArgument> ScreenSizeChange = (a) => { return; };

	void Awake()
	{
		gameObject.name = "ScreenEvent";

		ScreenSizes = new ScreenSizeChangedArgument();
		ScreenSizes.CurrentSize = ScreenSizes.PreviousSize = new Vector2(Camera.main.pixelWidth, Camera.main.pixelHeight);
		ScreenSizes.OrthographicSize = Camera.main.orthographicSize;
	}

	private ScreenSizeChangedArgument ScreenSizes { get; set; }

	private void FixedUpdate()
	{
		if (Camera.main != null)
		{
			if (Camera.main.orthographicSize != ScreenSizes.OrthographicSize ||
                ((Camera.main.pixelWidth != ScreenSizes.CurrentSize.x) ||
                 (Camera.main.pixelHeight != ScreenSizes.CurrentSize.y)))
			{
				ScreenSizes.OrthographicSize = Camera.main.orthographicSize;
				ScreenSizes.PreviousSize = ScreenSizes.CurrentSize;
				ScreenSizes.CurrentSize = new Vector2(Camera.main.pixelWidth, Camera.main.pixelHeight);
				// The same ScreenSizes instance is passed each time, so a listener that keeps it
				// sees later updates.
				ScreenSizeChange(ScreenSizes);
			}
		}
	}

	public class ScreenSizeChangedArgument
	{
		public Vector2 PreviousSize { get; set; }

		public Vector2 CurrentSize { get; set; }

		public float OrthographicSize { get; set; }
	}
}
