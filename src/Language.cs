/// <summary>
/// Lists the selectable languages, with Auto and Default placed before the named languages.
/// </summary>
public enum Language
{
    Auto,
    Default,
    English,
    Spanish,
    Chinese,
    Korean,
    French,
    German,
    Turkish,
    Italian,
    Ukrainian,
    Bulgarian,
    Russian,
    Thai,
    Danish,
    Portuguese,
    PortugueseBr,
    Japanese,
    Armenian,
    Greek,

}
