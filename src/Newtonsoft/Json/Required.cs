namespace Newtonsoft.Json
{
    /// <summary>
    /// Default is 0, so a property with no explicit setting is optional.
    /// </summary>
    public enum Required
    {
        /// <summary>
        /// Indicates the property is not required.
        /// </summary>
        Default = 0,
        /// <summary>
        /// Indicates the property must be defined in JSON but can be a null value.
        /// </summary>
        AllowNull = 1,
        /// <summary>
        /// Indicates the property must be defined in JSON and cannot be a null value.
        /// </summary>
        Always = 2
    }
}
