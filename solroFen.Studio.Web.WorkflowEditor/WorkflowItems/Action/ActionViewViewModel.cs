/*
 * The action's mode, address and class formula are exposed as bindable properties. Their getters
 * read the model and their setters only call the manager. A change to the model comes back as a
 * model property change, which this class turns into its own notifications. For the mode, that
 * change also reselects the matching enum entry and rebuilds the property list. The mode selector
 * is wired so that picking an entry calls the manager with that mode.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using solroFen.Studio.Core.Contract.Enums;
using solroFen.Studio.Core.Contract.Selection;
using solroFen.Studio.Core.Contract.Extensions;
using solroFen.Studio.Web.Contract.Managers;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Entities.Properties;
using solroFen.Studio.Web.WorkflowEditor.Properties;

namespace solroFen.Studio.Web.WorkflowEditor.WorkflowItems.Action;

/// <summary>
/// View model of an action. Every edit goes through the action manager; model changes come back
/// through <see cref="Model_PropertyChanged"/>.
/// </summary>
public class ActionViewViewModel : WebWorkflowItemViewModel<ActionView>
{
    private readonly IActionViewManager _manager;

    public ActionViewViewModel(WebWorkflowEditorViewModel editor, ActionView model, IActionViewManager manager)
        : base(editor, model)
    {
        // Each setter below depends on this manager to change the model and raise the
        // notification.
        _manager = manager;

        // The selection is set before the handler is attached, so loading writes nothing back.
        ActionMode = new EnumViewModel<ActionMode>(m => new EnumItem<ActionMode>
        {
            Value = m,
            Description = EnumValueDisplayNames.ResourceManager.GetString(m.GetDeclaredName()) ?? m.ToString()
        });
        // Picks the entry whose value equals the model's mode; if no entry matches, the selection
        // stays null.
        ActionMode.SelectedItem = ActionMode.Items.FirstOrDefault(i => i.Value == model.ActionMode);
        // Subscribes through the weak event manager, filtered to SelectedItem changes only, so the
        // selector holds no strong reference to this view model.
        PropertyChangedEventManager.AddHandler(ActionMode, ActionMode_SelectedItemChanged, nameof(EnumViewModel<ActionMode>.SelectedItem));
    }

    public override string TypeName => Translations.Action;

    public EnumViewModel<ActionMode> ActionMode { get; }

    public string Address
    {
        get => Model.Address;
        // Raises no change itself; the view refreshes when the model's Address change comes back
        // through Model_PropertyChanged.
        set => _manager.SetAddress(Model, value);
    }

    public string ClassFormula
    {
        get => Model.ClassFormula;
        set => _manager.SetClassFormula(Model, value);
    }

    /// <summary>
    /// The address is offered only for actions that open an address, the class formula only for
    /// those that call a function; a change of the mode rebuilds the properties.
    /// </summary>
    protected override List<PropertyDefinition> BuildPropertiesOverride()
    {
        var properties = base.BuildPropertiesOverride();
        // The mode row is always present, and the switch adds at most one more row for it to
        // control.
        properties.Add(new PropertyDefinition(nameof(ActionMode), Translations.Command, Translations.ActionTypeDescription, "TypeIcon", Translations.General, 0));

        // Modes without a case, such as None, show only the mode row.
        switch (Model.ActionMode)
        {
            case Entities.ActionMode.Url:
                properties.Add(new PropertyDefinition(nameof(Address), Translations.Address, Translations.AddressDescription, "LinkIcon", Translations.General, 1));
                break;
            case Entities.ActionMode.CallFunction:
            case Entities.ActionMode.CallFunctionWithHandler:
                properties.Add(new PropertyDefinition(nameof(ClassFormula), Translations.ClassFormula, Translations.ClassFormulaDescription, "FunctionIcon", Translations.General, 1));
                break;
        }

        return properties;
    }

    private void ActionMode_SelectedItemChanged(object? sender, PropertyChangedEventArgs e)
    {
        // A cleared selection is stored as None rather than leaving the old mode.
        _manager.SetActionMode(Model, ActionMode.SelectedItem?.Value ?? Entities.ActionMode.None);
    }

    protected override void Model_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        base.Model_PropertyChanged(sender, e);

        switch (e.PropertyName)
        {
            case nameof(ActionView.ActionMode):
                // Keeps the selector in step with a mode changed elsewhere. Rebuilding the
                // properties then swaps the Address or ClassFormula row in or out.
                ActionMode.SelectedItem = ActionMode.Items.FirstOrDefault(i => i.Value == Model.ActionMode);
                BuildProperties();
                break;
            case nameof(ActionView.Address):
                RaisePropertyChanged(nameof(Address));
                break;
            case nameof(ActionView.ClassFormula):
                RaisePropertyChanged(nameof(ClassFormula));
                break;
        }
    }
}
