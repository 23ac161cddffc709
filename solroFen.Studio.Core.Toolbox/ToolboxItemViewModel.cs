/*
 * Wraps a toolbox item definition for display and filtering. An item whose definition has no
 * category is shown under the translated general category.
 */
using System;
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Toolbox.Properties;

namespace solroFen.Studio.Core.Toolbox
{
	public class ToolboxItemViewModel : HierarchyObject<ToolboxItemViewModel>
	{
		private readonly ToolboxItemDefinition _definition;

		public string Description => _definition.Description;

		public string Icon => _definition.Icon;

		public string Category => _definition.Category ?? Translations.General;

		public IEntityData Prototype => _definition.Prototype;

		public ToolboxItemViewModel(ToolboxItemDefinition definition)
		{
			_definition = definition;
			Name = _definition.Name;
		}

        /// <summary>
        /// Case-insensitive substring match on the name, or on the description when it is not
        /// empty. For example, the filter "but" matches the name "Button" or any description that
        /// contains "button".
        /// </summary>
        public override bool MatchesFilter(string filter)
		{
			if (string.IsNullOrEmpty(Description))
			{
				return Name.Contains(filter, StringComparison.OrdinalIgnoreCase);
			}

			return Name.Contains(filter, StringComparison.OrdinalIgnoreCase)
			       || Description.Contains(filter, StringComparison.OrdinalIgnoreCase);
		}
	}
}
