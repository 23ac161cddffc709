/*
 * A UI element owned by a Form that holds an ordered, observable list of Field items.
 */
using System.Collections;
using System.Collections.ObjectModel;
using solroFen.Studio.Core.Entities.Workflow;

namespace solroFen.Studio.Mobile.Entities;

/// <summary>
/// A UI element that arranges several fields as a section.
/// </summary>
public class Section : MobileWorkflowItem, IHaveChildren
{
    public Section(Form form) : base(form.Workflow)
    {
        Form = form;
        // Routes every add or remove on Fields to the inherited change handler.
        Fields.CollectionChanged += Items_CollectionChanged;
    }

    public Form Form { get; }

    public ObservableCollection<Field> Fields { get; } = new();

    /// <summary>
    /// Fields follow the base items whenever Items is walked.
    /// </summary>
    public override IEnumerable<WorkflowItem> Items => base.Items.Concat(Fields);

    public override string Icon => "SectionIcon";

    /// <summary>
    /// Only a Field gets a container; any other item yields null.
    /// </summary>
    public IList GetChildContainer(WorkflowItem item) => item switch
    {
        Field => Fields,
        _ => null
    };
}
