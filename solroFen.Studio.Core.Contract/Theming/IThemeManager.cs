using solroFen.Studio.Core.Contract.ExtensionPoints;
using System.Collections.Generic;

namespace solroFen.Studio.Core.Contract.Theming
{
	/// <summary>
	/// Applies the themes contributed to the <see cref="IThemeRegistry"/>.
	/// </summary>
	public interface IThemeManager
	{
		/// <summary>
		/// Gets the theme in use; null before one was loaded.
		/// </summary>
		Theme? GetCurrentTheme();

		/// <summary>
		/// Applies the theme registered under the id.
		/// </summary>
		void LoadTheme(string id);

		/// <summary>
		/// Gets the registered themes in the order they were registered.
		/// </summary>
		IEnumerable<Theme> GetThemes();
	}
}
