namespace GooglePlayGames.BasicApi.Events
{
    /// <summary>
    /// Numbered from 1. Zero, this enum's default, matches neither Hidden nor Revealed, so set the
    /// value explicitly.
    /// </summary>
    public enum EventVisibility
    {
        /// <summary>
        /// A hidden event will not be shown in the Google Play Games applications
        /// on a player's devices, but can still be retrieved through the API.
        /// </summary>
        Hidden = 1,

        /// <summary>
        /// A revealed event can always be viewed in the Google Play Games applications,
        /// and can still be accessed through the API.
        /// </summary>
        Revealed = 2
    }
}
