using System;

namespace solroFen.Studio.Core.Contract.Selection
{
	/// <summary>
	/// Describes one property of an <see cref="IInspectable"/> as the property explorer shows it:
	/// the path of the property on the element, its label, description, icon and category, and how
	/// it is edited.
	/// </summary>
	public class PropertyDefinition
	{
		public PropertyDefinition(string propertyPath, string name, string description, string? icon = null, string? category = null, int priority = 0, int categoryPriority = 0)
		{
			PropertyPath = propertyPath;
			Name = name;
			Description = description;
			Icon = icon;
			Category = category;
			Priority = priority;
			CategoryPriority = categoryPriority;
		}

		/// <summary>
		/// Gets the dotted path of the property, starting at the element.
		/// </summary>
		public string PropertyPath { get; }

		public string Name { get; }

		public string Description { get; }

		public string? Icon { get; set; }

		/// <summary>
		/// Gets the category; null means the general one.
		/// </summary>
		public string? Category { get; }

		/// <summary>
		/// Gets the order of the property within its category.
		/// </summary>
		public int Priority { get; }

		/// <summary>
		/// Gets the order of the category.
		/// </summary>
		public int CategoryPriority { get; }

		/// <summary>
		/// Gets or sets the type of the value; null means the type is read from the element.
		/// </summary>
		public Type? Type { get; set; }

		/// <summary>
		/// Gets or sets the id of the template that edits the value; null chooses it by type.
		/// </summary>
		public string? PropertyTemplate { get; set; }

		public bool IsReadOnly { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether the property is shown only when a single
		/// element is selected.
		/// </summary>
		public bool IsExclusive { get; set; }

		public bool IsInteractive { get; set; } = true;

		public bool IsVisible { get; set; } = true;

		/// <summary>
		/// Gets or sets a value indicating whether the editor is placed below the label instead
		/// of beside it.
		/// </summary>
		public bool IsVertical { get; set; }

		public bool ShowLabel { get; set; } = true;

		public object? MinValue { get; set; }

		public object? MaxValue { get; set; }

		public object? DefaultValue { get; set; }
	}
}
