/*
 * Drives a prize button that plays a gem heap animation and particles and shows the gem count. On
 * demand, it hides the heap and opens the level end popup through UIManager.
 */
using UnityEngine;
using Welnora.UI;
using UnityEngine.UI;

namespace Welnora.UI
{
    public class UIPrizeButton : MonoBehaviour
    {
        private GemHeapScript _prizeHeap;
        private Text _txtGemsCount;
        private ParticleSystem _particles;


        /// <summary>
        /// The fields are filled in Start, so calling any method here before Start runs hits a null
        /// reference.
        /// </summary>
        public void StartAnimation()
        {
            _prizeHeap.PlayPrizeAnimation();
        }


        public void UpdateGemsCount(int count)
        {
            // A count of 5 gives "+5"; a negative count such as -3 gives "+-3".
            _txtGemsCount.text = string.Format("+{0}", count.ToString());
        }


		public void MakeParticleEmission()
        {
            _particles.Play();
        }

        void Start()
        {
			_prizeHeap = transform.FindChild("GemsHeapPrize").GetComponent<GemHeapScript>();
			_txtGemsCount = transform.FindChild("TxtGemsCount").FindChild(UINames.View).GetComponent<Text>();
			_particles = transform.FindChild(UINames.Particles).GetComponent<ParticleSystem>();
        }

        public void ShowLevelEndPopup()
        {
            _prizeHeap.gameObject.SetActive(false);
            UIManager.Instance.LevelEndPopup.ShowAnim(null);
        }

		/// <summary>
		/// Turning off both flags stops clicks from registering and stops the image from catching
		/// raycasts.
		/// </summary>
		public void DisableInteraction()
		{
			GetComponent<Button>().interactable = false;
			GetComponent<Image>().raycastTarget = false;
		}
    }

}
