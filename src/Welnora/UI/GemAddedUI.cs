/*
 * Collects added gems into a running counter and shows it as a "+N" label with an animator
 * trigger. While the counter is zero, ShowGemsAdded only fades in the gem UI. Start caches the
 * label and animator, so it must run before these calls.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Welnora.UI
{
	public class GemAddedUI : MonoBehaviour
	{
		public static GemAddedUI Instance { get; set; }

		private Text _text;

		private Animator _animator;

		private int _counter;

		private void Awake()
		{
			Instance = this;
		}

		private void Start()
		{
			_animator = GetComponent<Animator>();
			_text = transform.FindChild("TextGemCount").GetComponent<Text>();

			_counter = 0;
		}

		public void ShowGem()
		{
			UIManager.Instance.GemUI.FadeIn();
		}

		public void HideGem()
		{
			UIManager.Instance.GemUI.Hide();
		}

		public void ShowGemsAdded()
		{
			if (_counter == 0)
			{
				ShowGem();
				return;
			}
			UpdateCounter();
			_animator.SetTrigger("ShowGemsAdded");
		}

		public void Idle()
		{
			_animator.SetTrigger("Idle");
		}

		public void ResetCounter()
		{
			_counter = 0;
			_text.text = "+0";
		}

		public void AddCount(int count)
		{
			_counter += count;
		}

		private void UpdateCounter()
		{
			_text.text = string.Format("+{0}", _counter);
		}
	}
}
