using System.Collections.Generic;

namespace solroFen.Studio.Core.Contract
{
	/// <summary>
	/// Values shared by several parts of the studio.
	/// </summary>
	public static class Constants
	{
		/// <summary>
		/// Extensions of the files that count as images, compared case-insensitively by the callers.
		/// </summary>
		public static IReadOnlyList<string> ImageFileExtensions { get; } = [".png", ".jpg", ".jpeg", ".gif", ".bmp", ".svg"];
	}
}
