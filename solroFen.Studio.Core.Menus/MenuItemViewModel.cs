/*
 * Presents a menu definition to WPF bindings as a node that can hold child menu items. It exposes
 * the definition's fields along with the ICommand and key gesture of the bound command.
 */
using System.Windows.Input;
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Commands;

namespace solroFen.Studio.Core.Menus
{
    public class MenuItemViewModel : HierarchyObject<IMenuItem>, IMenuItem
    {
        private readonly MenuDefinition _definition;
        private readonly PitCommand? _pitCommand;

        public MenuItemViewModel(MenuDefinition definition, PitCommand? command)
        {
            _definition = definition;
            _pitCommand = command;
            // The caption is copied once from Title at construction, while the other properties
            // read through to the definition each time.
            Name = definition.Title;
        }

        public string Id => _definition.Id;
        public string? ParentId => _definition.ParentId;
        public string Group => _definition.Group;
        public int Priority => _definition.Priority;
        public string? Icon => _definition.Icon;
        public System.Windows.Input.ICommand? Command => _pitCommand?.Command;
        public object? CommandParameter => _definition.CommandParameter;
        /// <summary>
        /// Empty when there is no command or the command has no key gesture, so the gesture column
        /// shows nothing.
        /// </summary>
        public string InputGestureText => _pitCommand?.KeyGesture?.DisplayString ?? string.Empty;
        public System.Windows.Input.KeyGesture? KeyGesture => _pitCommand?.KeyGesture;
    }
}
