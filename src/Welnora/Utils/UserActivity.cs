/*
 * Captures the level-end polaroid area of the screen and shares it. ShareScreenshot stores the
 * message and URL and starts a coroutine. After the frame has rendered, the coroutine reads two
 * regions from the screen: a padded one kept for sharing, and the exact frame, which is shown as a
 * sprite in place of the popup's PolaroidFrame. ShareScreen then writes the padded capture to a
 * JPG file and passes it, with the message and URL, to AndroidUserActivity.ShareImage. ShareScreen
 * needs that capture to have finished first.
 */
namespace Welnora.Utils
{
    using System.Collections;
    using DG.Tweening;
    using UnityEngine;
    using UnityEngine.UI;
    using Welnora.UI;

    public class UserActivity : MonoBehaviour
    {
        private string _fullPath = string.Empty;
        private Texture2D _imageTextureToShare;
        private Texture2D _polaroidTexture;
        private string _message;
        private string _url;
        public static UserActivity Instance { get; private set; }
        public Image image;
        public int animPercentUp = 9;
        public int animPercentDown = 36;
        public int animPercentSide = 3;
        public int percentUp = 5;
        public int percentDown = 34;

        public void ShareScreenshot(string message, string url)
        {
            this._url = url;
            this._message = message;
            this.StartCoroutine(
                this.ShareScreenshotCo(message, url));
        }

        private void Awake()
        {
            Instance = this;
        }

        private IEnumerator ShareScreenshotCo(string message, string url)
        {
            // ReadPixels reads the back buffer, so the capture has to wait until the frame has
            // finished rendering.
            yield return new WaitForEndOfFrame();
            this.StartCoroutine(this.CaptureScreen());
        }

        public void ShareScreen()
        {
        	const string screenshotName = "/Screenshot.jpg";
            this._fullPath = string.Empty;
            // Quality 100 is the highest JPG quality. This needs CaptureScreen to have filled
            // _imageTextureToShare.
            var bytes = this._imageTextureToShare.EncodeToJPG(100);
            this._fullPath = Application.persistentDataPath + screenshotName;
            // Each share overwrites the same file under persistentDataPath.
            System.IO.File.WriteAllBytes(this._fullPath, bytes);
            AndroidUserActivity.ShareImage(this._message, this._fullPath, this._url);
            // The share texture is released after writing. Calling ShareScreen again therefore
            // needs a new capture.
            Destroy(this._imageTextureToShare);
            this._imageTextureToShare = null;
        }

        private byte[] ConvertShareImageTextureToPNGBytes()
        {
            return this._imageTextureToShare.EncodeToPNG();
        }

        private IEnumerator CaptureScreen()
        {
            // Both rectangles are worked out before waiting, from the layout as it is at the time
            // of the call.
            var frame = this.CalculateBaseFrame();
            var frameToShare = this.CalculateShareFrame(frame);
            yield return new WaitForEndOfFrame();
            this._imageTextureToShare = this.CreateTexture(frameToShare, false);
            yield return new WaitForEndOfFrame();
            var imageTexture = this.CreateTexture(frame, false);
            this.CreatePolaroidImageToAnimate(imageTexture);
        }

        private Texture2D CreateTexture(Rect frame, bool mipmap)
        {
            // RGB24 drops alpha, and the rectangle's width and height are truncated to whole
            // pixels.
            var tex = new Texture2D((int) frame.width, (int) frame.height, TextureFormat.RGB24, mipmap);
            tex.ReadPixels(frame, 0, 0, false);
            tex.Apply();
            return tex;
        }

        private void CreatePolaroidImageToAnimate(
            Texture2D imageTexture)
        {
            var polaroidFrame = UIManager.Instance.LevelEndPopup.PolaroidFrame;
            // Releases the previous polaroid texture so that only one stays alive between shares.
            Destroy(this._polaroidTexture);
            this._polaroidTexture = imageTexture;
            this.image.sprite = Sprite.Create(
                imageTexture,
                new Rect(0, 0, imageTexture.width, imageTexture.height),
                Vector2.zero);
            // The sprite takes over the frame's size and the frame itself is hidden, so the
            // capture appears where the frame was.
            this.image.GetComponent<RectTransform>().sizeDelta = polaroidFrame.rectTransform.sizeDelta;
            polaroidFrame.gameObject.SetActive(false);
            this.image.gameObject.SetActive(true);
            this.image.enabled = true;
        }

        private Rect CalculateShareFrame(Rect frame)
        {
            // Adds 5.7% of the width on every side. For example, a frame at (100,200) with size
            // 600×700 gets a padding of (int)34.2 = 34, which gives origin (66,166) and size
            // 668×768.
            var padding = (int) (frame.width*0.057f);
            var origin = new Vector2(frame.x - padding, frame.y - padding);
            padding = padding*2;
            var size = new Vector2((int) frame.width + padding, (int) frame.height + padding);
            return new Rect(origin, size);
        }

        private Rect CalculateBaseFrame()
        {
            var scaler = UIManager.Instance.gameObject.GetComponent<CanvasScaler>();
            // The ratio of screen pixels to canvas units, based on the CanvasScaler's reference
            // height.
            var popupCoefficient = Screen.height/scaler.referenceResolution.y;
            var position = UIManager.Instance.LevelEndPopup.PolaroidFrame.rectTransform.anchoredPosition;
            var size = UIManager.Instance.LevelEndPopup.PolaroidFrame.rectTransform.sizeDelta;
            // Treats anchoredPosition as an offset from the canvas centre and turns it into a
            // bottom-left corner in canvas units. For example, with a 540×960 screen and a
            // reference height of 1920, the coefficient is 0.5. A frame at (0,100) with size
            // 600×700 gives (0 + 540 − 300, 100 + 960 − 350) = (240, 710), which scales to pixel
            // origin (120, 355) with size 300×350.
            position = new Vector2(
                position.x + Screen.width/popupCoefficient/2 - size.x/2,
                position.y + scaler.referenceResolution.y/2 - size.y/2);
            position = position * popupCoefficient;
            size = size * popupCoefficient;
            return new Rect(position, size);
        }

        public void OnDrawGizmos()
        {
            Gizmos.color = Color.red;
            // Draws a red line across the full screen width at percentUp percent of the screen
            // height, converted to world space through the main camera.
            Gizmos.DrawLine(Camera.main.ScreenToWorldPoint(new Vector3(0, Screen.height * this.percentUp / 100)),
                Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height * this.percentUp / 100)));
        }
    }
}
