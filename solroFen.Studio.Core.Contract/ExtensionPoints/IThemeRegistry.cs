namespace solroFen.Studio.Core.Contract.ExtensionPoints
{
	/// <summary>
	/// Registry of the available themes.
	/// </summary>
	public interface IThemeRegistry
	{
		void RegisterTheme(string id, Theme theme);

		void UnregisterTheme(string id);
	}
}
