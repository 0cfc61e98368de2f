namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// ReadCacheOrNetwork is 0, so it is also this enum's default value.
    /// </summary>
    public enum DataSource
    {
        // Fetch from cache first, then network.
        ReadCacheOrNetwork,

        // Only read from network.
        ReadNetworkOnly
    }
}
