using UnityEngine;
using UnityEngine.UI;

namespace Welnora.UI
{
/*
	Loads image from splash screens based on device model and shows it on its child Image.
*/
	public class UISplashImage : MonoBehaviour
	{
		private const string ResourceSplashPath = "SplashScreens";
		
		private const string IPadSplashName = "Default@2x~ipad";
		private const string IPodSplashName = "Default-568@2x";
		private const string DefaultSplashName = "Default_iphone6plus";

		private Image _renderer;

		/// <summary>
		/// Load sprite matching device resolution.
		/// </summary>
		public void Init()
		{
			_renderer = transform.GetChild(0).GetComponent<Image>();
			SetCorrectImage();
		}

		private void SetCorrectImage()
		{
			string path = ResourceSplashPath + "/";

			if (SystemInfo.deviceModel.Contains("iPad"))
			{
				// The current model is an iPad
				path += IPadSplashName;
			}
			else if (SystemInfo.deviceModel.Contains("iPod"))
			{
				// The current model is an iPod
				path += IPodSplashName;
			}
			else
			{
				// Assume that device model is an iPhone
				path += DefaultSplashName;
			}

			_renderer.sprite = Resources.Load<Sprite>(path);
		}

		/// <summary>
		/// Unloads sprite and destroys game object.
		/// </summary>
		public void UnloadSpriteAndDestroy()
		{
			Sprite sprite = _renderer.sprite;
			_renderer.sprite = null;
			Resources.UnloadAsset(sprite);
			Destroy(gameObject);
		}
	}
}
