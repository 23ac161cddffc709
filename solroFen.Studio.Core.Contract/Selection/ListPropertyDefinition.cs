using System;
using System.Collections.Generic;

namespace solroFen.Studio.Core.Contract.Selection
{
	/// <summary>
	/// A property whose value is a list of inspectables, shown as rows with the properties in
	/// <see cref="Items"/>. The actions move (old index, new index), add and remove entries; a
	/// missing action turns that part off.
	/// </summary>
	public class ListPropertyDefinition : PropertyDefinition
	{
		/// <param name="canHide">Whether the rows can be opened as a page of their own
		/// (<see cref="CanEdit"/>).</param>
		public ListPropertyDefinition(string propertyPath, string name, string description,
			Action<int, int>? moveAction = null, Action? addAction = null, Action<object>? removeAction = null,
			string? icon = null, string? category = null, int priority = 0, int categoryPriority = 0, bool canHide = true)
			: base(propertyPath, name, description, icon, category, priority, categoryPriority)
		{
			MoveAction = moveAction;
			AddAction = addAction;
			RemoveAction = removeAction;
			CanEdit = canHide;
		}

		public Action<int, int>? MoveAction { get; }

		public Action? AddAction { get; }

		public Action<object>? RemoveAction { get; }

		/// <summary>
		/// Gets a value indicating whether the entries can be opened to edit all their properties.
		/// </summary>
		public bool CanEdit { get; }

		/// <summary>
		/// Gets the properties shown for each entry.
		/// </summary>
		public IList<PropertyDefinition> Items { get; init; } = new List<PropertyDefinition>();
	}
}
