using System;
using System.Windows;

namespace solroFen.Studio.Core.Contract
{
	/// <summary>
	/// Looks up the templates contributed to the <see cref="ExtensionPoints.IPropertyTemplateRegistry"/>.
	/// </summary>
	public interface IPropertyTemplateManager
	{
		/// <summary>
		/// Gets the template registered for the type, one of its base types or interfaces; null if none.
		/// </summary>
		DataTemplate? GetTemplate(Type type);

		/// <summary>
		/// Gets the template registered under the id; null if none.
		/// </summary>
		DataTemplate? GetTemplate(string templateId);
	}
}
