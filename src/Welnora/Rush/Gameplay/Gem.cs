/*
 * Plays a collected gem's score popup and mirrors its View's enabled state into the Animator.
 * OnEnable subscribes to View.EnableEvent and Clear unsubscribes on disable, despawn or destroy,
 * so a pooled gem never holds two handlers. Collect fades the point in while it rises 3 units over
 * 1.5 s, fades it out in 0.15 s, then resets it and returns the gem to the "Gem" pool.
 */
using DG.Tweening;
using Welnora.Pool;
using Welnora.Utils;
using UnityEngine;

namespace Welnora.Rush.Gameplay
{
	public class Gem : MonoBehaviour
	{
		public SpriteRenderer point;

	    private Vector3 _defaultPos;
		private static float animDuration = 1.5f;
		private Animator _animator;
	    private View _view;

		private Sequence _sequence;
		
		// Use this for initialization
		void Start () {
		    // Caches the start position that HidePoint restores after each popup.
		    _defaultPos = point.transform.localPosition;
			point.enabled = false;
		}

		 void OnEnable()
	    {
			if (_view == null)
			{
				_view = GetComponent<View>();
			}
			if (_animator == null)
			{
				_animator = GetComponent<Animator>();
			}
			_view.EnableEvent += ViewOnEnable;
		    // Applies the current state at once, since the event only reports later changes.
		    ViewOnEnable(_view.IsEnabled);
	    }

	    private void ViewOnEnable(bool isEnabled)
	    {
		    _animator.SetBool("IsEnabled", isEnabled);
	    }

		public void Collect()
		{
			ShowPoint();
			AudioPlayer.Instance.PlaySound(GameSound.GemCollect);
		}

		void ShowPoint()
		{
			point.enabled = true;
			_animator.SetTrigger("Collect");
			_sequence = DOTween.Sequence();
			_sequence.Append(point.DOFade(1, animDuration));
			_sequence.Join(point.transform.DOLocalMoveY(_defaultPos.y+3, animDuration).SetEase(Ease.OutBack));
			_sequence.Append(point.DOFade(0, animDuration / 10));
			_sequence.OnComplete(HidePoint);
		}

		void HidePoint()
		{
			point.transform.localPosition = _defaultPos;
			// Alpha is set to zero so the next popup fades in from transparent.
			point.color = new Color(point.color.r, point.color.g, point.color.b, 0);
			PoolUtils.AddToPool(transform, "Gem");
		}

	    void OnDespawned()
	    {
			Clear();
			// Restores an opaque white tint on the main renderer before the gem is reused.
			_view.Renderer.color = new Color(1, 1, 1, 1 );
	    }

	    void OnDisable()
	    {
			Clear();
	    }

		void OnDestroy()
		{
			Clear();
		}

		void Clear()
		{
			_sequence.Kill();
			_view.EnableEvent -= ViewOnEnable;
		}
    }
}
