namespace solroFen.Studio.Core.Contract.ExtensionPoints
{
	/// <summary>
	/// Implemented by components that contribute themes.
	/// </summary>
	public interface IThemeContributor
	{
		void RegisterThemes(IThemeRegistry registry);

		void UnregisterThemes(IThemeRegistry registry);
	}
}
