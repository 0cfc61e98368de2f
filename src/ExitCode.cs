/// <summary>
/// Lists thirteen exit actions, such as Close, Play, Retry and ShowAd.
/// </summary>
public enum ExitCode
{
    Close,
    Play,
    Next,
    Home,
    Resume,
    Settings,
    Buy,
    Restart,
    Retry,
    Update,
    Continue,
    Save,
    ShowAd
}
