/*
 * Animates a heap of gem images flying into the UI gem counter, and counts the displayed balance
 * up as each one lands. Awake records each gem's starting anchored position. Init or
 * PreparePrizeAnimation set the amount to add and show the gems. StartAnimation, started by
 * PlayAnimation, PlayPrizeAnimation or the S key, reads the displayed balance and launches one
 * staggered ThrowGem coroutine per gem. Each landing calls GemReached, which hides the gem,
 * restores its position and bumps the counter; the last gem settles the total and fades the
 * blocker. StopAnimation, also bound to the FreeSpace button, sets _isStopped so that pending
 * throws and landings do nothing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Welnora.Rush.Gameplay;
using Welnora.Rush.Managers;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Welnora.Core.Utils;
using Random = UnityEngine.Random;

public class GemHeapScript : MonoBehaviour
{
	public List<RectTransform> _gems;
	public RectTransform _gemsDisplay;
	public Text gemCountText;

	private Animator _gemUiAnim;
	private Image _blockerImage;
	private Button _btnFreeSpace;
	private Text _messageTxt;
	private bool _isBuyGems;
	private bool _isStopped;
	/// <summary>
	/// Holds each gem's starting anchored position, captured in Awake. Every throw and landing
	/// resets gems to these, so a gem added to _gems after Awake has no entry.
	/// </summary>
	Dictionary<RectTransform, Vector3> positionsDict;
	/// <summary>
	/// Holds the counter value parsed when an animation starts; the added amount is shown on top of
	/// it.
	/// </summary>
	int lastBalance;
	float _currentGemCount;
	int _gemsCountToAdd;

	/// <summary>
	/// Sets the amount credited per landed gem. StartAnimation sets it to the total divided by the
	/// gem count, never below 1.
	/// </summary>
	float oneGemAddingCount=1f;

	private void Awake()
	{
		_messageTxt = gameObject.GetChild<Text>("Message");
		positionsDict = new Dictionary<RectTransform, Vector3>();
		foreach (RectTransform gem in _gems)
		{
			positionsDict.Add(gem, gem.anchoredPosition);
		}

		_gemUiAnim = _gemsDisplay.GetComponent<Animator>();
		_btnFreeSpace = transform.FindChild("FreeSpace").GetComponent<Button>();
		_btnFreeSpace.onClick.AddListener(() => OnBtnFreeSpaceClick());
	}

	private void Start()
	{
	}

	public void Init(int gemsCountToAdd)
	{
		GameObject uiGameObject = GameObject.Find("UI");
		gemCountText = uiGameObject.GetChild<Text>("GemUI/TxtGemCount");
		_gemsDisplay = uiGameObject.GetChild<RectTransform>("GemUI/Image");
		_messageTxt = gameObject.GetChild<Text>("Message");
		_blockerImage = transform.FindChild("FreeSpace").GetComponent<Image>();
		_blockerImage.gameObject.SetActive(true);
		_blockerImage.color = new Color(_blockerImage.color.r, _blockerImage.color.g, _blockerImage.color.b, 0.7f);
		_messageTxt.color = new Color(_messageTxt.color.r, _messageTxt.color.g, _messageTxt.color.b, 1);
		_gemsCountToAdd = gemsCountToAdd;
		ResetGems();
	}

	private void ResetGems()
	{
		foreach (RectTransform item in _gems)
		{
			item.gameObject.SetActive(true);
		}
	}

	public void SetMessageText(string messageText)
	{
		_messageTxt.text = messageText;
	}

	private void GemReached(RectTransform gem)
	{
		if (!_isStopped)
		{
			gem.gameObject.SetActive(false);
			gem.anchoredPosition = positionsDict[gem];
			_gemUiAnim.SetTrigger("start");
			// The cap stops further increments once the total is reached. For example, 3 gems to
			// add over 5 images credit 1 each for the first three landings and nothing after.
			if (_currentGemCount < _gemsCountToAdd)
			{
				_currentGemCount += oneGemAddingCount;
			}

			gemCountText.text = ((int) _currentGemCount + lastBalance).ToString();

			// The last gem in the list is thrown with the largest delay, so its landing is treated
			// as the final one.
			if (_gems.IndexOf(gem) == _gems.Count - 1)
			{
				// If the per-gem steps multiplied out fall short of the total, the text is set to
				// the exact sum so the final value is not left below it.
				if (oneGemAddingCount * _gems.Count < _gemsCountToAdd)
				{
					gemCountText.text = (lastBalance + _gemsCountToAdd).ToString();
				}

				if (_blockerImage)
				{
					if (_blockerImage.color.a != 0f)
					{
						StartCoroutine(FadeOutBlocker());
					}
				}
			}
		}
	}

	private IEnumerator FadeOutBlocker()
	{
		// Waits a second so the final count stays readable before the message and blocker fade.
		// The blocker is deactivated when its fade ends.
		yield return new WaitForSeconds(1f);
		_messageTxt.DOFade(0f, 0.5f);
		_blockerImage.DOFade(0f, 0.5f).OnComplete(() => _blockerImage.gameObject.SetActive(false));
	}

	public IEnumerator StartAnimation()
	{
		yield return null;
		_isStopped = false;
		foreach (RectTransform gem in _gems)
		{
			gem.anchoredPosition = positionsDict[gem];
		}

		// For example, 20 gems to add over 5 images gives 4 per gem. 3 gems over 5 images would
		// give 0.6, so it is raised to 1.
		oneGemAddingCount = (float) _gemsCountToAdd/(float) _gems.Count;
		if (oneGemAddingCount <1)
		{
			oneGemAddingCount = 1;
		}

		// Requires gemCountText to hold a plain integer, because int.Parse throws otherwise.
		lastBalance = int.Parse(gemCountText.text);
		_currentGemCount = 0;
		yield return new WaitForSeconds(55f/100f);

		// With n gems, the total is 0.5n s, so each flight lasts 0.425 s and starts 0.075 s after
		// the previous one. For example, with 10 gems the last starts at 0.675 s and lands at 1.1
		// s.
		float totalTime = 5f/10f*_gems.Count;

		float speed = totalTime/_gems.Count*85f/100f;
		float delay = totalTime /_gems.Count*15f/100f;

		foreach (RectTransform gem in _gems)
		{
			if (!_isStopped)
			{
				StartCoroutine(ThrowGem(gem, delay * _gems.IndexOf(gem), speed));
			}
			else
			{
				break;
			}
		}
	}

	private IEnumerator ThrowGem(RectTransform gem, float delay, float duration)
	{
		yield return new WaitForSeconds(delay);
		if (!_isStopped)
		{
			Vector3[] path = new Vector3[2];
			// The path bends through a point 30% of the way from the heap to the counter and ends
			// on the counter.
			path[0] = Vector3.Lerp(transform.position, _gemsDisplay.transform.position, 3f/10f);
			path[1] = _gemsDisplay.transform.position;
			gem.transform.DOPath(path, duration, PathType.CatmullRom, PathMode.Full3D, 10)
				.OnComplete(() => GemReached(gem));
		}
	}

	public void PreparePrizeAnimation(int gemsCountToAdd)
	{
		_gemsCountToAdd = gemsCountToAdd;
		gameObject.SetActive(true);
		ResetGems();
		transform.parent.GetComponent<Animator>().SetTrigger("Hide");
	}
			
	public void PlayPrizeAnimation()
	{
		StartCoroutine(StartAnimation());
	}
			
	public void PlayAnimation(int gemsCountToAdd)
	{
		_gemsCountToAdd = gemsCountToAdd;
		gameObject.SetActive(true);
		StartCoroutine(StartAnimation());
	}

	public void StopAnimation()
	{
		// This flag is checked by the throw loop, ThrowGem and GemReached, so coroutines already
		// waiting stop without moving gems or changing the count.
		_isStopped = true;
		foreach (RectTransform gemRect in _gems)
		{
			gemRect.gameObject.SetActive(false);
		}

		// Replaces any partial count with the stored balance at once.
		gemCountText.text = ScoreManager.GemsBalance.ToString();

		if (_blockerImage)
		{
			if (_blockerImage.color.a != 0f)
			{
				StartCoroutine(FadeOutBlocker());
			}
		}

		_messageTxt.DOFade(0f, 0.5f);
		_blockerImage.DOFade(0f, 0.5f).OnComplete(() => _blockerImage.gameObject.SetActive(false));
	}

	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.S))
		{
			StartCoroutine(StartAnimation());
		}
	}

	private void OnBtnFreeSpaceClick()
	{
		StopAnimation();
	}
}
