/*
 * Runs a speech bubble that cycles through the localized phrases of one hero skin. Init loads the
 * phrase list and rewinds it. Each Show call displays the phrase at _index and then advances it:
 * the first call plays the "Show" trigger, and later calls go through ShowNextPhrase, which plays
 * "Change". When _index wraps past the last phrase, the next Show raises CycleAreEndedEvent and
 * returns false. The call after that starts the list again from the first phrase.
 * CurrentBundleVersion only exposes a fixed version string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Welnora.Core.Utils;

public static class CurrentBundleVersion
{
    public static readonly string version = "1.0.0";
}

public class BubbleScript : MonoBehaviour
{
    /// <summary>
    /// The empty default handler lets ShowNextPhrase invoke the event without a null check.
    /// </summary>
    public event Action<BubbleScript> CycleAreEndedEvent = a => { };

    private List<string> _phrases = new List<string>();
    private Text _txt;
    private CanvasGroup _canvasGroup;
    public bool isShown;
    /// <summary>
    /// Index of the phrase the next Show call will display; it is reset to 0 by Init and when the
    /// end of the list is reached.
    /// </summary>
    public int _index;

    private Animator _anim;
    /// <summary>
    /// Set when _index wraps to 0, and cleared when the following ShowNextPhrase call consumes it.
    /// </summary>
    private bool isCicleEnded;
    public string _skinID;

    void Awake()
    {
        _anim = GetComponent<Animator>();
        _canvasGroup = GetComponent<CanvasGroup>();
        _txt = Util.GetChild<Text>(gameObject, "Text");
    }

    public void Init(string skinId)
    {
        _skinID = skinId;
        isCicleEnded = false;
        _index = 0;
        transform.localScale = new Vector3(0, 0, 1);



        // The key is built from the skin id, so skin "3" reads "Hero_3_Phrase"; its value holds
        // phrases separated by '|'.
        var phrases = LanguageTexts.languageManager.GetTextValue("Hero_" + skinId + "_Phrase");
        _phrases = new List<string>();

        // A null or empty value leaves _phrases empty, so every later Show returns false.
        if (phrases != null && phrases != string.Empty)
        {
            _phrases = phrases.Split('|').ToList();
        }

    }

    public bool ShowNextPhrase()
    {
        // The wrap was already recorded by the previous Show, so this call ends the cycle instead
        // of showing a phrase. The next call starts again at index 0.
        if (isCicleEnded)
        {
            CycleAreEndedEvent(this);
            isCicleEnded = false;
            return false;
        }

        _anim.SetTrigger("Change");
        _txt.text = _phrases[_index];
        return true;
    }

    /// <summary>
    /// Trace with phrases [a, b]: the first call shows a, sets _index to 1 and returns true. The
    /// second call shows b, wraps to 0 and sets the flag. The third call raises the event and
    /// returns false.
    /// </summary>
    public bool Show()
    {
        if (!_phrases.Any()) return false;

        _txt.text = _phrases[_index];

        if (!isShown)
        {
            isShown = true;
            _anim.SetTrigger("Show");


            _index++;
            if (_index >= _phrases.Count)
            {
                _index = 0;
                isCicleEnded = true;
            }
            return true;
        }

        // The bubble is already visible, so advancing only happens if ShowNextPhrase did not just
        // end the cycle.
        if (ShowNextPhrase())
        {
            _index++;
            if (_index >= _phrases.Count)
            {
                _index = 0;
                isCicleEnded = true;
            }
            return true;
        }

        return false;
    }

    public void Hide()
    {
        // The guard stops the "Hide" trigger from firing again on a bubble that is already hidden.
        if (isShown)
        {
            isShown = false;
            _anim.SetTrigger("Hide");
        }
    }
}
