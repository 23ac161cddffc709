/*
 * A databound view that holds an ordered list of Page children and passes an entity through one
 * Entity input and one Entity output, both named entity. Pages follow the base items in Items and
 * are the container reported for any Page. HideProgress is a persistent flag.
 */
using System.Collections;
using System.Collections.ObjectModel;
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Mobile.Entities.Properties;

namespace solroFen.Studio.Mobile.Entities;

/// <summary>
/// A UI element that can contain pages and navigate between them.
/// </summary>
public class Wizard : DataboundView, IHaveChildren
{
    private bool _hideProgress;

    public Wizard(Core.Entities.Workflow.Workflow workflow) : base(workflow)
    {
        Pages = new ObservableCollection<Page>();
        // Default size is 250 by 75, the same as TabBar.
        Size = new Size(250, 75);

        // Adds and removes of pages go to the inherited change handler.
        Pages.CollectionChanged += Items_CollectionChanged;
        
        Inputs.Add(new Input(this, "entity", Translations.WizardEntityDescription, PortType.Entity));
        Outputs.Add(new Output(this, "entity", Translations.WizardEntityDescription, PortType.Entity));
    }

    public override string Icon => "WizardIcon";

    public ObservableCollection<Page> Pages { get; }

    public override IEnumerable<WorkflowItem> Items => base.Items.Concat(Pages);

    public bool HideProgress
    {
        get => _hideProgress;
        set => SetPersistentProperty(ref _hideProgress, value);
    }

    /// <summary>
    /// Any item that is not a Page yields null.
    /// </summary>
    public IList GetChildContainer(WorkflowItem item) => item switch
    {
        Page => Pages,
        _ => null
    };
}
