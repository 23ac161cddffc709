using System.Collections;
using System.Collections.ObjectModel;
using solroFen.Studio.Core.Entities.Workflow;

namespace solroFen.Studio.Web.Entities;

/// <summary>
/// A group of fields of a <see cref="Entities.Form"/>.
/// </summary>
public class Section : WebWorkflowItem, IHaveChildren
{
    public Section(Form form) : base(form.Workflow)
    {
        Form = form;
        Fields.CollectionChanged += Items_CollectionChanged;
    }

    public Form Form { get; }

    public ObservableCollection<Field> Fields { get; } = [];

    public override IEnumerable<WorkflowItem> Items => base.Items.Concat(Fields);

    public override string Icon => "SectionIcon";

    /// <summary>
    /// Only fields have a container here. Anything else gives null.
    /// </summary>
    public IList GetChildContainer(WorkflowItem item) => item is Field ? Fields : null;
}
