using System;

namespace solroFen.Studio.Core.Contract.ExtensionPoints
{
	/// <summary>
	/// A colour theme: a resource dictionary identified by an id.
	/// </summary>
	public abstract class Theme
	{
		public abstract string Id { get; }

		/// <summary>
		/// Gets the display name of the theme.
		/// </summary>
		public abstract string Name { get; }

		/// <summary>
		/// Gets the location of the resource dictionary with the colours of the theme.
		/// </summary>
		public abstract Uri Uri { get; }
	}
}
