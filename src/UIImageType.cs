/// <summary>
/// Names two UI image kinds: Button and EndPopupPlatform.
/// </summary>
public enum UIImageType
{
    Button,
    EndPopupPlatform
}
