/*
 * Abstract view model for bar-like views that adds editable buttons to the shared data-bound view
 * model. The constructor builds a ViewBarStrategy around this instance, and its buttons are
 * appended to the item list, the property list and the context menu. The callbacks given to the
 * button list property pass move, create and remove requests to the button manager.
 */
#nullable disable
using solroFen.Studio.Core.Contract.Context;
using solroFen.Studio.Core.Contract.Selection;
using solroFen.Studio.Core.Menus;
using solroFen.Studio.Core.WorkflowEditor;
using solroFen.Studio.Web.Contract.Managers;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.WorkflowEditor.Properties;
using solroFen.Studio.Web.WorkflowEditor.Strategies;
using solroFen.Studio.Web.WorkflowEditor.WorkflowItems.Button;
using System.Collections.Generic;
using System.Linq;

namespace solroFen.Studio.Web.WorkflowEditor.WorkflowItems.Base;

public abstract class BarViewViewModel<T> : DataboundViewViewModel<T>, IBarViewViewModel where T : BarView
{
    private readonly IButtonManager _manager;

    public BarViewViewModel(WebWorkflowEditorViewModel editor, T model, IButtonManager manager) : base(editor, model)
    {
        _manager = manager;
        ViewBarStrategy = new ViewBarStrategy(this);
    }
    public BarView BarView => Model;

    public ViewBarStrategy ViewBarStrategy { get; }

    /// <summary>
    /// The strategy is assigned only after the base constructor finishes, so until then it is null
    /// and only the base items are returned.
    /// </summary>
    public override IEnumerable<IWorkflowItemViewModel> Items => ViewBarStrategy != null ? base.Items.Concat(ViewBarStrategy.Buttons) : base.Items;

    protected override List<PropertyDefinition> BuildPropertiesOverride()
    {
        var baseList = base.BuildPropertiesOverride();
        var list = new List<PropertyDefinition>
        {
            new ListPropertyDefinition("ViewBarStrategy.Buttons",
                Translations.ViewBarButtons,
                Translations.ViewBarButtonsDescription, 
                MoveButton,
                CreateAndSelectButton,
                RemoveButton,
                "ButtonIcon",
                Translations.Header,
                canHide: false)
            {
                // These are the properties shown for each button entry in the list, here only its
                // heading.
                Items = new List<PropertyDefinition>(1)
                {
                    new PropertyDefinition("Heading",
                    Translations.ButtonName,
                    Translations.ButtonNameDescription),
                },
            },
        };
        // Base properties stay first, and the button list is appended after them.
        baseList.AddRange(list);
        return baseList;
    }

    protected override List<MenuDefinition> BuildContextMenuInternal()
    {
        var list = base.BuildContextMenuInternal();
        list.AddRange(new[]
        {
            new MenuDefinition("BarView.CreateButton", Translations.CreateButtonAccessText, null,
                "Pit.Studio.Web.CreateViewButton", "ButtonIcon", "0_General" ),
        });
        return list;
    }

    private void MoveButton(int oldIndex, int newIndex)
    {
        _manager.MoveButton(BarView, oldIndex, newIndex);
    }

    private void CreateAndSelectButton()
    {
        var button = CreateButton();
        if (button != null)
        {
            Editor.Select(button);
        }
    }

    public ButtonViewModel CreateButton()
    {
        var button = _manager.CreateButton(BarView);
        // The created button is matched by model reference against the strategy's buttons, so this
        // returns null if no view model wraps it yet.
        return ViewBarStrategy.Buttons.FirstOrDefault(b => b.Model == button);
    }

    private void RemoveButton(object button)
    {
        // Arguments that are not button view models are ignored.
        if (button is ButtonViewModel b)
        {
            _manager.DeleteButton(b.Model);
        }
    }
}
