/*
 * Exposes a menu item's action for property editing. Mode wraps ActionMode as a selectable enum,
 * while Address and ClassFormula pass straight through to the action. Two handlers keep Mode and
 * the action in step in both directions. When the mode changes, the owning view model is asked to
 * rebuild its properties, and BuildProperties chooses them by the current mode.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Enums;
using solroFen.Studio.Core.Contract.Selection;
using solroFen.Studio.Core.Contract.Extensions;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Entities.Properties;
using solroFen.Studio.Web.MenuEditor.Resources;
using Translations = solroFen.Studio.Web.MenuEditor.Resources.Translations;

namespace solroFen.Studio.Web.MenuEditor
{
    public class MenuItemCommanding : ObservableObject
    {
        public MenuItemViewModel MenuItemViewModel { get; }
        public MenuItem MenuItem { get => MenuItemViewModel.MenuItem; }
        
        public EnumViewModel<ActionMode> Mode { get; }
        public string? Address
        {
            get => MenuItem.Action.Address;
            set => MenuItem.Action.Address = value;
        }
        public string? ClassFormula
        {
            get => MenuItem.Action.ClassFormula;
            set => MenuItem.Action.ClassFormula = value;
        }
        
        public MenuItemCommanding(MenuItemViewModel menuItem)
        {
            MenuItemViewModel = menuItem;
            
            Mode = new EnumViewModel<ActionMode>(CreateActionMode, IsValidActionMode);
            // The initial selection matches the action's current mode, or stays null if that mode
            // is not among the items.
            Mode.SelectedItem = Mode.Items.FirstOrDefault(i => i.Value == MenuItem.Action.ActionMode);

            PropertyChangedEventManager.AddHandler(Mode, ActionMode_SelectedItemChanged, nameof(Mode.SelectedItem));
            // An empty property name listens to every property change on the action.
            PropertyChangedEventManager.AddHandler(MenuItem.Action, Action_PropertyChanged, string.Empty);
        }

        /// <summary>
        /// Offers ClassFormula, Workflow and WebControl. Any other mode is accepted only when it is
        /// the action's current mode, so an existing action still shows its value.
        /// </summary>
        private bool IsValidActionMode(ActionMode mode) => mode switch
        {
            ActionMode.ClassFormula => true,
            ActionMode.Workflow => true,
            ActionMode.WebControl => true,
            _ => mode == MenuItem.Action.ActionMode
        };
        private EnumItem<ActionMode> CreateActionMode(ActionMode item) => new()
        {
            Value = item,
            Description = EnumValueDisplayNames.ResourceManager.GetString(item.GetDeclaredName())
        };

        /// <summary>
        /// The Mode entry always comes first, with order 20. WebControl adds Address (21), either
        /// ClassFormula mode adds ClassFormula (22), and other modes show only Mode. With prefix
        /// "X", the paths become "X.Mode" and "X.Address".
        /// </summary>
        public PropertyDefinition[] BuildProperties(string prefix)
        {
            List<PropertyDefinition> properties =
            [
                new(prefix + ".Mode", Translations.Command, Translations.CommandDescription, "ActionIcon", Translations.TypeNameAction, 20),
            ];

            switch (MenuItem.Action.ActionMode)
            {
                case ActionMode.WebControl:
                    properties.Add(new(prefix + ".Address", Translations.Address, Translations.AddressDescription, "WebIcon", Translations.TypeNameAction, 21));
                    break;
                case ActionMode.ClassFormula:
                case ActionMode.ClassFormulaInNewWindow:
                    properties.Add(new(prefix + ".ClassFormula", Translations.ClassFormula, Translations.ClassFormulaDescription, "FunctionIcon", Translations.TypeNameAction, 22));
                    break;
            }               
            return properties.ToArray();
        }
        
        /// <summary>
        /// Clearing the selection writes Trigger into the action.
        /// </summary>
        private void ActionMode_SelectedItemChanged(object? sender, PropertyChangedEventArgs e) => MenuItem.Action.ActionMode = Mode.SelectedItem?.Value ?? ActionMode.Trigger;
        private void Action_PropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(MenuAction.ActionMode):
                    // This is the model-to-view direction, which keeps Mode in step when the
                    // action's mode is changed elsewhere.
                    Mode.SelectedItem = Mode.Items.FirstOrDefault(i => i.Value == MenuItem.Action.ActionMode);
                    RaisePropertyChanged(nameof(Mode));
                    
                    // The set of visible properties depends on the mode, so the owner's property
                    // list must be rebuilt.
                    MenuItemViewModel.BuildProperties();
                    break;
                case nameof(MenuAction.Address):
                    RaisePropertyChanged(nameof(Address));
                    break;
                case nameof(MenuAction.ClassFormula):
                    RaisePropertyChanged(nameof(ClassFormula));
                    break;
            }
        }
    }
}
