/*
 * Moves the enemy along a queue of (row, col) points, one hop at a time. JumpToNextPoint takes the
 * next point, raises JumpedEvent with its world position and hands it to JumpToPosition.
 * JumpToPosition starts a DOTween jump, and when the jump finishes OnTweenCompleted chains the
 * next hop unless jumping was stopped or the tutorial is waiting. Init must run before the first
 * jump because it creates the queue and finds the SkinChanger. Jump speed and the pause between
 * hops shrink as the queue grows past _maxTileCountFromHero.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Welnora.Rush.Managers;
using Welnora.Rush.Skin;
using Welnora.Rush.Utils;
using Welnora.Utils;
using UnityEngine;

namespace Welnora.Rush.Gameplay
{
    [RequireComponent(typeof(PlexTimer))]
    public class Enemy : MonoBehaviour
    {
	    /// <summary>
	    /// The current hop; PlayKickAnimation kills it so its OnComplete never chains another hop.
	    /// </summary>
	    private Sequence _jumpSequence;
	    private SkinChanger _skin;
		public SpriteRenderer view;
	    public event Action<Vector2> JumpedEvent = (position) => {};

	    private Queue<Vector2> _jumpingPath;
		/// <summary>
		/// Pause before the current hop starts, recomputed on every hop from _maxJumpStepDelay.
		/// </summary>
		private float _jumpStepDelay;
		private float _maxJumpStepDelay;
		private float _jumpAnimationDuration;
		/// <summary>
		/// A force stop blocks StartJumpingByPath and delayed skin turns until ForceStartJumping
		/// clears it, while _isStoppedJumping only halts chaining after the running hop.
		/// </summary>
		private bool _isForceStoppedJumping;
	    private bool _isStoppedJumping;
		private float _maxTileCountLimit;
	    private float _maxTileCountFromHero = 8.0f;
	    private int _jumpCountToChangeMaxDistance;

	    private int _jumpCount;
		private int? _col = null;
		private int? _row = null;
	    private Tween _jumpingInSameTileTween;

	    public int PreviousRow { get; private set; }
	    public int PreviousCol { get; private set; }

	    /// <summary>
	    /// Reading Row or Col before MoveTo or a finished hop has set them throws, because the
	    /// nullable has no value yet.
	    /// </summary>
	    public int Row
	    {
		    get { return _row.Value; }
		    // Each assignment after the first keeps the old value in PreviousRow; Hero.Die reads
		    // PreviousCol to choose its knock-back direction.
		    private set
		    {
			    if (_row.HasValue)
			    {
				    PreviousRow = _row.Value;
			    }

			    _row = value;
		    }
	    }

	    public int Col
	    {
		    get { return _col.Value; }
		    private set
		    {
			    if (_col.HasValue)
			    {
				    PreviousCol = _col.Value;
			    }

			    _col = value;
		    }
	    }

	    public float MaxTileCountFromHero
	    {
		    set { _maxTileCountFromHero = value; }
	    }

		public float JumpStepDelay
		{
			set { _maxJumpStepDelay = value; }
		}

		public float JumpAnimationDuration
		{
			set { _jumpAnimationDuration = value; }
		}

		public static Enemy Instance { get; private set; }

		private void Awake()
		{
			Instance = this;
			// The settings value is doubled here; the setter below stores the value it is given
			// without doubling it.
			_maxTileCountFromHero = GameSettings.EnemyMaxDistanceFromHero * 2;
			_maxTileCountLimit = GameSettings.EnemyMaxDistanceLimit * 2;
			_jumpCountToChangeMaxDistance = GameSettings.EnemyJumpCountToChangeMax;
			view = Core.Utils.Util.GetChild<SpriteRenderer>(gameObject, "View");
		}
		
		public void StartJumpingByPath()
		{
			_isStoppedJumping = false;
			if (!_isForceStoppedJumping)
			{
				JumpToNextPoint();
			}
		}

		public void Hide()
		{
			gameObject.SetActive(false);
		}

		public void Show()
		{
			gameObject.SetActive(true);
		}
		
		public void ForceStopJumping()
		{
			_isForceStoppedJumping = true;
			StopJumping();
		}

		public void ForceStartJumping()
		{
			_isForceStoppedJumping = false;
			StartJumpingByPath();
		}
		
		public void StopJumping()
		{
			_isStoppedJumping = true;
		}
		
		public void Init()
		{
			_jumpingPath = new Queue<Vector2>();
			_skin = GetComponent<SkinChanger>();
			_jumpStepDelay = _maxJumpStepDelay;
		}

		internal void ChangeSkin(SkinItem skinItem)
		{
			_skin.ChangeSkin(skinItem, false);
		}
		
		void OnTweenCompleted()
	    {
		    // Once the queue is back within range while the tutorial waits, the chain ends here
		    // and the enemy bounces in place instead of hopping on.
		    if (TutorialManager.Instance.waitingForEnemy && _jumpingPath.Count <= _maxTileCountFromHero)
		    {
			    StartJumpingInSameTile();
				StartCoroutine(TutorialManager.Instance.ShowEnemyTutorial(view.transform.position));
		    }
			else if (!_isForceStoppedJumping && !_isStoppedJumping)
		    {
			    JumpToNextPoint();
		    }
	    }

	    private void UpdateRowAndCol(Vector2 rowAndCol)
	    {
		    Row = (int)rowAndCol.x;
		    Col = (int)rowAndCol.y;
	    }

	    private void JumpToPosition(Vector2 position, Vector2 nextRowAndCol)
	    {
			// Stops the endless in-place bounce so it does not fight the new jump tween on the
			// same transform.
			if(_jumpingInSameTileTween != null)
			{
				_jumpingInSameTileTween.Kill();
				_jumpingInSameTileTween = null;
			}

			float duration;
			// The fast path also applies when the tutorial is waiting, even if overflow is zero or
			// negative.
			if (_jumpingPath.Count > _maxTileCountFromHero ||  TutorialManager.Instance.waitingForEnemy)
			{
				float overflow = _jumpingPath.Count - _maxTileCountFromHero;

				if (overflow > 3 || TutorialManager.Instance.waitingForEnemy)
				{
					_jumpStepDelay = 0;
					duration = 0.067f;
				}
				else
				{
					// Example: max distance 8, 10 queued points gives overflow 2, so with
					// _maxJumpStepDelay 0.4 and animation 0.367 the pause is 0.4/4 = 0.1 and
					// duration 0.067 + 0.3/3 = 0.167.
					float remainingDuration = Mathf.Max(_jumpAnimationDuration - 0.067f, 0);
					_jumpStepDelay = _maxJumpStepDelay / (overflow + 2);
					duration = 0.067f + remainingDuration / (overflow + 1);
				}
			}
			else
			{
				_jumpStepDelay = _maxJumpStepDelay;
				duration = _jumpAnimationDuration;
			}

			float delay = 0;
			if (_jumpStepDelay > 0)
			{
				// The enemy turns 0.1 s before the jump starts; a pause under 0.1 s turns it only
				// when the jump starts.
				delay = _jumpStepDelay - 0.1f;

				if (_jumpStepDelay < 0.1f)
				{
					delay = _jumpStepDelay;
				}

				StartCoroutine(TurnEnemySkinWithDelay(position, delay));
			}
			else 
			{
				TurnEnemySkin(position);
			}

			// This fires no later than the jump start, so it reads Row and Col before OnComplete
			// updates them and passes the tile being left.
			StartCoroutine(SetTileAsPassedWithDelay(delay));
			
			_jumpSequence = transform.DOJump(position, 0.5f, 1, duration)
				.OnComplete(() =>
					{
						UpdateRowAndCol(nextRowAndCol);
						OnTweenCompleted();
					}
				)
				.SetDelay(_jumpStepDelay);
	    }

	    internal void MoveTo(int row, int col)
	    {
		    Row = row;
		    Col = col;
		    transform.position = BoardCreator.GetTilePositionByRowCol(row, col, true);
	    }

		public void TurnEnemySkin(Vector2 position)
		{
			SkinType changeTo = transform.position.x > position.x ? SkinType.Right : SkinType.Left;
			if (changeTo != _skin.SkinType)
			{
				_skin.TurnSkin(changeTo);
			}
		}

		IEnumerator TurnEnemySkinWithDelay(Vector2 position, float delay)
		{
			yield return new WaitForSeconds(delay);
			if (!_isForceStoppedJumping)
			{
				TurnEnemySkin(position);
			}
		}

		IEnumerator SetTileAsPassedWithDelay(float delay)
		{
			yield return new WaitForSeconds(delay);
			TileCreator.Instance.PassTile(Row, Col);
		}

	    public void StartJumpingInSameTile()
	    {
		    // At 0.6 s per loop, 9999 loops run for about 100 minutes; the loop ends only when
		    // JumpToPosition kills it.
		    _jumpingInSameTileTween = transform.DOJump(transform.position, 0.1f, 1, 0.6f)
			    .SetLoops(9999);
	    }

		public void AddJumpingPath(Vector2 pathPoint)
	    {
		    _jumpingPath.Enqueue(pathPoint);
	    }
		
		public void PlayKickAnimation()
	    {
			_isForceStoppedJumping = true;
			_jumpSequence.Kill();
		    Animator animator = GetComponent<Animator>();
			// The kick trigger is the mirror of the facing: Right plays "leftKick", Left plays
			// "rightKick".
			switch (_skin.SkinType)
			{
				case SkinType.Right:
					animator.SetTrigger("leftKick");
					break;
				case SkinType.Left:
					animator.SetTrigger("rightKick");
					break;
			}
	    }

		public void JumpToNextPoint()
	    {
		    Vector2 rowAndCol = new Vector2(Row, Col);

		    // With an empty queue the enemy hops in place onto its current tile, which keeps the
		    // chain going.
		    if (_jumpingPath.Count != 0)
		    {
			    rowAndCol = _jumpingPath.Dequeue();
		    }

		    int row = (int)rowAndCol.x;
		    int col = (int)rowAndCol.y;

		    Vector2 nextPosRowCol = new Vector2(row, col);

		    Vector3 position = BoardCreator.GetTilePositionByRowCol(row, col, true);
		    JumpedEvent((Vector2)position);
		    JumpToPosition(position, nextPosRowCol);
	    }
    }
}
