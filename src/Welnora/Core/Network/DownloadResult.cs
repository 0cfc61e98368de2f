namespace Welnora.Core.Network
{
	/// <summary>
	/// What a download brought: the text, or the error when it failed (null when it did not).
	/// </summary>
	public class DownloadResult
	{
		public DownloadResult(string text, string error)
		{
			Text = text;
			Error = error;
		}

		public string Text { get; private set; }

		public string Error { get; private set; }
	}
} // namespace Welnora.Core.Network
