/*
 * Sets the orthographic camera's size once in Awake. iPad devices get a fixed size, and every
 * other device gets a size that keeps the visible width constant.
 */
namespace Welnora.Utils
{
    using UnityEngine;

    public class FitCamera : MonoBehaviour
    {
        private const float CameraStaticWidth = 5.4f;
        private Camera _camera;
        [SerializeField] private float _orthographicSize;

        private void Awake()
        {
            this._camera = this.GetComponent<Camera>();
            this.Fit();
        }

        private void Start()
        {
        }

        private void Fit()
        {
            if (SystemInfo.deviceModel.Contains("iPad"))
            {
                this._camera.orthographicSize = 8.2f;
            }
            else
            {
                // Orthographic size is half the visible height, so this makes the visible width 2
                // × 5.4 = 10.8 units. For example, at 1080×1920 the size is 1920 × 5.4 / 1080 =
                // 9.6.
                this._orthographicSize = Screen.height * CameraStaticWidth / Screen.width;
                this._camera.orthographicSize = this._orthographicSize;
            }
        }
    }
}
