/*
 * A databound view that holds an ordered list of Tab children and passes an entity through one
 * Entity input and one Entity output, both named entity. Tabs follow the base items in Items and
 * are the container reported for any Tab.
 */
using System.Collections;
using System.Collections.ObjectModel;
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Mobile.Entities.Interfaces;
using solroFen.Studio.Mobile.Entities.Properties;

namespace solroFen.Studio.Mobile.Entities;

/// <summary>
/// Represents a UI element that displays a select number of <see cref="Tab"/>'s.
/// </summary>
public class TabBar : DataboundView, IHaveChildren
{
    public TabBar(Core.Entities.Workflow.Workflow workflow) : base(workflow)
    {
        Tabs = new ObservableCollection<Tab>();
        // Default size is 250 by 75.
        Size = new Size(250, 75);
        // Adds and removes of tabs go to the inherited change handler.
        Tabs.CollectionChanged += Items_CollectionChanged;
        
        // Input and output share a name and description but are separate port objects.
        Inputs.Add(new Input(this, "entity", Translations.TabBarEntityDescription, PortType.Entity));
        Outputs.Add(new Output(this, "entity", Translations.TabBarEntityDescription, PortType.Entity));
    }

    public override string Icon => "TabBarIcon";

    public ObservableCollection<Tab> Tabs { get; }

    public override IEnumerable<WorkflowItem> Items => base.Items.Concat(Tabs);

    /// <summary>
    /// Any item other than a Tab yields null.
    /// </summary>
    public IList GetChildContainer(WorkflowItem item) => item switch
    {
        Tab => Tabs,
        _ => null
    };
}
