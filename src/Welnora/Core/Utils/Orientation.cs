namespace Welnora.Core.Utils
{
	/// <summary>
	/// Device or ui element orientation.
	/// </summary>
	public enum Orientation
	{
		/// <summary>
		/// The portrait.
		/// </summary>
		Portrait,
		/// <summary>
		/// The landscape.
		/// </summary>
		Landscape
	};
} // namespace Welnora.Core.Utils
