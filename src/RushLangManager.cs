/*
 * Chooses the active language, saves the choice in PlayerPrefs and pushes it to the localization
 * library. Init reads the saved value, defaulting to 0, and passes it to ChangeLanguage.
 * ChangeLanguage resolves Auto to the system language, switches the library to the matching code
 * and hands the manager instance to LanguageTexts. After a 0.1 second delay, run as a coroutine on
 * that manager, it raises LanguageChangedEvent. Codes come from GetLanguageCode, which falls back
 * to en for any value it does not map.
 */
using UnityEngine;

using System;
using System.Collections;
using System.Collections.Generic;

using SmartLocalization;


public static class RushLangManager
{
    const string SelectedLanguageCodeKey = "SelectedLanguageCode";
    const string DefaultLanguageCode = "en";

    /// <summary>
    /// Initialized with an empty handler so it can be invoked without a null check even when nobody
    /// has subscribed.
    /// </summary>
    public static event Action LanguageChangedEvent = () => {};

    static Language currentLanguage;
    public static Language CurrentLanguage { get { return currentLanguage; } }

    /// <summary>
    /// Armenian is listed here although GetSystemLanguage never returns it; it can only come from
    /// an explicit ChangeLanguage call.
    /// </summary>
    public static bool IsNotLatino
    {
        get
        {
            return currentLanguage == Language.Chinese ||
                   currentLanguage == Language.Thai ||
                   currentLanguage == Language.Korean ||
                   currentLanguage == Language.Armenian ||
                   currentLanguage == Language.Japanese;
        }
    }
    

    public static LanguageManager languageManager;

    public static void Init()
    {
        // The stored int is cast straight to Language, so the saved value must be the enum's
        // underlying number as ChangeLanguage writes it.
        currentLanguage = (Language)PlayerPrefs.GetInt(SelectedLanguageCodeKey, 0);
        ChangeLanguage(currentLanguage);
    }

    public static void ChangeLanguage(Language languageCode)
    {
        currentLanguage = languageCode;
        // Only the resolved value reaches the library. The requested value, Auto included, is what
        // gets saved, so a saved Auto is resolved again against the system language on every
        // start.
        if (currentLanguage == Language.Auto)
        {
            currentLanguage = GetSystemLanguage();
        }

        // LanguageManager.Instance is read again on every change and copied to LanguageTexts,
        // which reads text only through that field.
        languageManager = LanguageManager.Instance;
        var languageCodeStr = GetLanguageCode(currentLanguage);

        languageManager.ChangeLanguage(languageCodeStr);
        PlayerPrefs.SetInt(SelectedLanguageCodeKey, (int)languageCode);
        languageManager.defaultLanguage = languageCodeStr;
        LanguageTexts.languageManager = languageManager;

        // The event is raised from a coroutine on the manager, so listeners run about 0.1 seconds
        // after the switch on a later frame, not inside this call.
        languageManager.StartCoroutine(OnLanguageChanged());
    }

    static IEnumerator OnLanguageChanged()
    {
        yield return new WaitForSeconds(0.1f);
        LanguageChangedEvent();
    }

    static Language GetSystemLanguage()
    {
        // System languages not listed map to Default, which GetLanguageCode turns into en; for
        // example, a system set to Dutch ends up with English text.
        Language retLang = Language.Default;

        switch (Application.systemLanguage)
        {
            case SystemLanguage.English:
                retLang = Language.English;
                break;
            case SystemLanguage.Spanish:
                retLang = Language.Spanish;
                break;
            case SystemLanguage.Chinese:
                retLang = Language.Chinese;
                break;
            case SystemLanguage.Korean:
                retLang = Language.Korean;
                break;
            case SystemLanguage.French:
                retLang = Language.French;
                break;
            case SystemLanguage.German:
                retLang = Language.German;
                break;
            case SystemLanguage.Italian:
                retLang = Language.Italian;
                break;
            case SystemLanguage.Portuguese:
                retLang = Language.Portuguese;
                break;
            case SystemLanguage.Danish:
                retLang = Language.Danish;
                break;
            case SystemLanguage.Thai:
                retLang = Language.Thai;
                break;
            case SystemLanguage.Russian:
                retLang = Language.Russian;
                break;
            case SystemLanguage.Bulgarian:
                retLang = Language.Bulgarian;
                break;
            case SystemLanguage.Ukrainian:
                retLang = Language.Ukrainian;
                break;
            case SystemLanguage.Turkish:
                retLang = Language.Turkish;
                break;
            case SystemLanguage.Japanese:
                retLang = Language.Japanese;
                break;
            case SystemLanguage.Greek:
                retLang = Language.Greek;
                break;
            default:
                retLang = Language.Default;
                break;
        }

        return retLang;
    }

    public static string GetLanguageCode(Language language)
    {
        // Starts at en so unmapped values fall through the empty default case to English.
        string retValue = DefaultLanguageCode;
        switch (language)
        {
            case Language.Auto:
                // ChangeLanguage resolves Auto before calling this, so this branch only serves
                // direct callers.
                retValue = "auto";
                break;
            case Language.Default:
                retValue = DefaultLanguageCode;
                break;
            case Language.English:
                retValue = DefaultLanguageCode;
                break;
            case Language.Spanish:
                retValue = "es";
                break;
            case Language.Chinese:
                retValue = "zh-CN";
                break;
            case Language.Korean:
                retValue = "ko";
                break;
            case Language.French:
                retValue = "fr";
                break;
            case Language.German:
                retValue = "de";
                break;
            case Language.Turkish:
                retValue = "tr";
                break;
            case Language.Italian:
                retValue = "it";
                break;
            case Language.Ukrainian:
                retValue = "uk";
                break;
            case Language.Bulgarian:
                retValue = "bg";
                break;
            case Language.Russian:
                retValue = "ru";
                break;
            case Language.Thai:
                retValue = "th";
                break;
            case Language.Danish:
                retValue = "da";
                break;
            case Language.Portuguese:
                retValue = "pt";
                break;
            case Language.PortugueseBr:
                retValue = "pt-BR";
                break;
            case Language.Japanese:
                retValue = "ja";
                break;
            case Language.Armenian:
                retValue = "hy";
                break;
            case Language.Greek:
                retValue = "el";
                break;
            default:
                break;
        }

        return retValue;
    }

}
