/*
 * Resizes a UI Text for the current language. On first enable it captures the current size, font
 * size and scale as defaults. It then subscribes to RushLangManager.LanguageChangedEvent and
 * applies the current language at once. Each change looks up the matching TextProperties entry and
 * falls back to the defaults when no entry matches or a field is zero. The subscription is removed
 * in OnDestroy.
 */
using System.Collections.Generic;
using System.Linq;
using Welnora.Rush.Managers;
using UnityEngine;
using UnityEngine.UI;

public class LangageBasedProperties : MonoBehaviour
{
    public TextProperties defaultProperties;
    public List<TextProperties> textPropertiesList;

    private Text _text;
    private RectTransform _rectTransform;
    private bool _isInitialized = false;

    void OnEnable()
    {
        Init();
    }

    void Init()
    {
        // The guard makes later enables skip the setup, so the defaults keep the values from the
        // first enable rather than from an applied language.
        if (!_isInitialized)
        {
            _isInitialized = true;
            _text = GetComponent<Text>();
            _rectTransform = _text.rectTransform;
            defaultProperties = new TextProperties {width = _rectTransform.sizeDelta.x, height = _rectTransform.sizeDelta.y, fontSize = _text.fontSize, scale = new Vector2(transform.localScale.x, transform.localScale.y)};
            // Removing before adding keeps this component from being subscribed twice.
            RushLangManager.LanguageChangedEvent -= OnLanguageChanged;
            RushLangManager.LanguageChangedEvent += OnLanguageChanged;
            OnLanguageChanged();    
        }
    }

    private void OnLanguageChanged()
	{
        if (_rectTransform == null || gameObject == null)
        {
            return;
        }
	    TextProperties currentLanguageProperties =
	        textPropertiesList.Where(item => item.language == RushLangManager.CurrentLanguage).FirstOrDefault<TextProperties>();
	    if (currentLanguageProperties == null)
	    {
	        currentLanguageProperties = defaultProperties;
	    }

	    // Zero means unset. For example, an entry with width 0 and height 40 keeps the default
	    // width and uses a height of 40.
	    float width = currentLanguageProperties.width == 0 ? defaultProperties.width : currentLanguageProperties.width;
        float height = currentLanguageProperties.height == 0 ? defaultProperties.height : currentLanguageProperties.height;

        _rectTransform.sizeDelta = new Vector2(width, height);
        if (currentLanguageProperties.fontSize == 0)
        {
            _text.fontSize = defaultProperties.fontSize;
            // The best-fit maximum follows the font size, so resized text does not grow past the
            // chosen size.
            _text.resizeTextMaxSize = defaultProperties.fontSize;
        }
        else
        {
            _text.fontSize = currentLanguageProperties.fontSize;
            _text.resizeTextMaxSize = currentLanguageProperties.fontSize;
        }

        Vector2 scale = currentLanguageProperties.scale;
        // Each scale axis falls back on its own, so an entry can override only x or only y.
        if (scale.x == 0)
        {
            scale.x = defaultProperties.scale.x;
        }
        if (scale.y == 0)
        {
            scale.y = defaultProperties.scale.y;
        }

	    transform.localScale = scale;
	}

    void OnDestroy()
    {
        RushLangManager.LanguageChangedEvent -= OnLanguageChanged;
    }
}

/// <summary>
/// Per-language overrides; any zero field means the captured default is used instead.
/// </summary>
[System.Serializable]
public class TextProperties
{
    public Language language;
    public float width;
    public float height;
    public int fontSize;
    public Vector2 scale;
}
