/*
 * Drives the hero's on-board motion with DOTween: hops between tiles, path slides, hitting an
 * obstacle, the death fall, and entering and leaving pipes. Row and Col track its tile;
 * JumpToPosition and SetRowCol change them, while slides and pipe moves do not. _tweenSequence
 * holds the latest hop or pipe-exit sequence, and EnterPipe attaches its work to that sequence, so
 * one of those must have run first. Die reads Enemy.Instance.PreviousCol, so the enemy must have
 * changed column at least once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Welnora.Rush.Managers;
using Welnora.Rush.Skin;
using UnityEngine;

namespace Welnora.Rush.Gameplay
{
	public class Hero : MonoBehaviour
	{
		private const float DieAnimationDuration = 1.0f;
		private const float PipeEnterDistance = 2;
		private const float PipeExitDistance = 2.2f;
		private const float PipeEnterDuration = 1.5f;
		private const float PipeExitDuration = 0.4f;
		private const float PipeExitDelay = 0.6f;


		private Sequence _tweenSequence;
		private SkinChanger _skin;
	    public int Row { get; private set; }
	    public int Col { get; private set; }

		public static Hero Instance { get; private set; }

		void Awake()
		{
			Instance = this;
			_skin = GetComponent<SkinChanger>();
		}

		public void JumpToPosition(int row, int col)
		{
			Row = row;
			Col = col;

			Vector2 worldPos = BoardCreator.GetTilePositionByRowCol(row, col, true);

			// The turn must happen before the tween, because TurnHeroSkin compares the current x
			// with the target.
			TurnHeroSkin(worldPos);
			
			// Only one hop runs at a time; a new hop cancels the old one mid-air.
			if (_tweenSequence != null)
			    _tweenSequence.Kill();

			_tweenSequence = transform.DOJump(worldPos, 0.5f, 1, 0.3f);
		}

	    public void SetRowCol(int row, int col)
	    {
		    Row = row;
		    Col = col;
	    }
		
		public void MoveTo(int row, int col)
		{
			Row = row;
			Col = col;
			Vector2 pos = BoardCreator.GetTilePositionByRowCol(row, col, true);
			transform.position = pos;
		}

		IEnumerator PlayFallingSound()
		{
			yield return new WaitForSeconds(0.2f);
			AudioPlayer.Instance.PlaySound(GameSound.HeroFall);
		}

		public void TurnHeroSkin(Vector2 position)
		{
			SkinType changeTo = transform.position.x > position.x ? SkinType.Right : SkinType.Left;
			if (changeTo != _skin.SkinType)
			{
				_skin.TurnSkin(changeTo);
			}
		}

		public void MoveHeroUnderBlocker()
		{
			_skin.ChangeSortingLayer(-1);
		}

		public void MoveHeroOverBlocker()
		{
			_skin.ChangeSortingLayer(0);
		}

		public void PlayHitObstacleAnimation(Transform obstacleTransform, bool dontMoveUpObstacle, Vector2 alternativePosition)
		{
			Sequence sequence = DOTween.Sequence();

			// Without the move-up, the hero lands on alternativePosition instead of on the
			// obstacle, and the obstacle stays where it is.
			if (!dontMoveUpObstacle)
			{
				sequence
					.Append(transform.DOJump(obstacleTransform.position, 0.5f, 1, 0.3f))
					.OnComplete(() =>
					{
						if (!dontMoveUpObstacle)
						{
							GameplayManager.Instance.MoveUpObstacle(obstacleTransform);
						}
						Die(false, HeroController.Instance.SendHeroDiedEvent);
					});
			}
			else
			{
				sequence
					.Append(transform.DOJump(alternativePosition, 0.5f, 1, 0.3f))
					.OnComplete(() =>
					{
						Die(false, HeroController.Instance.SendHeroDiedEvent);
					});
			}
		}


	    public void Die(bool isCollidedWithEnemy, Action deadCallback)
		{
			// The hero is knocked toward negative x when the enemy came from a higher column,
			// otherwise toward positive x.
			int direction = Enemy.Instance.PreviousCol > Col ? -1 : 1;

			StartCoroutine(PlayFallingSound());

			Sequence sequence = DOTween.Sequence();

			sequence.SetDelay(0.07f);
			if (isCollidedWithEnemy)
			{
				sequence
					.Append(transform.DOMoveY(transform.position.y + 0.65f, 0.2f))
					.Join(transform.DOMoveX(transform.position.x + direction * 0.65f, 0.2f))
					.Append(transform.DOMoveZ(transform.position.z + 2, 0.01f));
			}
			else
			{
				sequence.Append(transform.DOMoveY(transform.position.y + 4, 0.3f)).SetEase(Ease.Linear);
			}
			// The target is computed when Die is called, so the hero falls to 12 below its
			// starting height, not 12 below the raised point.
			sequence.Append(transform.DOMoveY(transform.position.y-12f, 0.35f)).SetEase(Ease.Linear);
			sequence.OnComplete(() =>
			{
				GameplayManager.Instance.SendGameOverEvent();
				deadCallback();
			});
		}

	    public void SlideToPosition(List<Vector3> path, Action finishCallback)
	    {
		    // Each waypoint takes 0.07 s, so a 5-point path slides in 0.35 s.
		    float duration = path.Count * 0.07f;

		    Tween tween = transform.DOPath(path.ToArray(), duration);
		    tween.OnComplete(()=>
		    {
				finishCallback();
		    });

		    tween.OnWaypointChange(i => OnWaypointChange(i, path));
	    }

		void OnWaypointChange(int index, List<Vector3> path)
		{
			// The hero faces the waypoint it is heading to; reaching the last one causes no turn.
			if (index + 1 < path.Count)
			{
				TurnHeroSkin(path[index + 1]);
			}
		}

		internal void ChangeSkin(Skin.SkinItem skinItem)
		{
			_skin.ChangeSkin(skinItem, true);
		}

		public override string ToString()
		{
			return GetHashCode().ToString();
		}

		public void Hide()
		{
			_skin.viewRenderer.enabled = false;
		}

		public void Show()
		{
			_skin.viewRenderer.enabled = true;
			_skin.viewRenderer.DOFade(1, 0.01f);
		}

		public void EnterPipe(float pipeZPos, Action finishCallback)
		{
			// The fade waits PipeExitDuration (0.4 s), not an enter constant.
			StartCoroutine(DoDelayedFade(Hero.PipeExitDuration));

			// This replaces any OnComplete already on the current sequence, so the pipe entry runs
			// only after the hop in progress lands.
			_tweenSequence.OnComplete(() =>
			{
				AudioPlayer.Instance.PlaySound(GameSound.EnterPipe);

				transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, pipeZPos);
				// Sorting order -3 draws the hero behind the pipe; ResetZOrder undoes this.
				_skin.viewRenderer.sortingOrder = -3;
				_skin.viewRenderer.transform.localPosition = Vector3.zero;

				transform.DOLocalMoveY(transform.localPosition.y-Hero.PipeEnterDistance, Hero.PipeExitDuration)
				.OnComplete(()=>
				{
				    if (finishCallback != null)
				    {
				        finishCallback();
				    }
				});
			});
		}

		IEnumerator DoDelayedFade(float delay)
		{
			yield return new WaitForSeconds(delay);
			_skin.viewRenderer.DOFade(0, 0.1f);
		}

		public void ExitPipe(float pipeZPos, Action finishCallback)
		{
			_skin.viewRenderer.enabled = true;
			// Starts PipeEnterDistance below the pipe mouth, with the view made visible again
			// after EnterPipe faded it.
			transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y - Hero.PipeEnterDistance, pipeZPos);
			_skin.viewRenderer.sortingOrder = -3;
			_skin.viewRenderer.transform.localPosition = Vector3.zero;

			StartCoroutine(PlayExitSound());

			_tweenSequence = DOTween.Sequence();
			// Both targets are computed now from the lowered start y0-2: first up to y0+0.2, then
			// back to y0, a small overshoot and settle.
			_tweenSequence.Append(transform.DOLocalMoveY(transform.localPosition.y+Hero.PipeExitDistance, 0.32f).SetDelay(Hero.PipeExitDelay));
			_tweenSequence.Append(transform.DOLocalMoveY(transform.localPosition.y + 2, 0.08f).SetEase(Ease.InSine));
			_tweenSequence.OnComplete(() =>
			{
				if (finishCallback != null)
				{
					finishCallback();
				}
			});
		}

		IEnumerator PlayExitSound()
		{
			// 0.7 s lines up with the rise, which starts after the 0.6 s PipeExitDelay.
			yield return new WaitForSeconds(0.7f);
			AudioPlayer.Instance.PlaySound(GameSound.ExitPipe);
		}

		public void ResetZOrder()
		{
			_skin.viewRenderer.sortingOrder = 0;
			// Restores the view's local z of -2, which the pipe moves zero out.
			_skin.viewRenderer.transform.localPosition = new Vector3(0, 0, -2);
		}
	}
}
