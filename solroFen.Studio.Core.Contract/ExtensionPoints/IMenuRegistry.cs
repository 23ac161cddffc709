using System;
using solroFen.Studio.Core.Contract.Context;

namespace solroFen.Studio.Core.Contract.ExtensionPoints
{
	/// <summary>
	/// Registry of the main menu. An entry is shown while its condition holds for the
	/// <see cref="StudioContext"/>; a null condition means always.
	/// </summary>
	public interface IMenuRegistry
	{
		/// <summary>
		/// Registers a top level menu.
		/// </summary>
		void RegisterParentMenu(string id, string title, int priority = 0, Predicate<StudioContext>? when = null);

		/// <summary>
		/// Registers a menu that holds other entries below the given parent.
		/// </summary>
		void RegisterParentMenu(string id, string title, string parentId, string? group = null, int priority = 0, Predicate<StudioContext>? when = null);

		/// <summary>
		/// Registers an entry that runs the command registered under the command id.
		/// </summary>
		void RegisterMenu(string id, string title, string commandId, string? parentId = null, string? icon = null, string? group = null, int priority = 0, Predicate<StudioContext>? when = null);

		void UnregisterMenu(string id);
	}
}
