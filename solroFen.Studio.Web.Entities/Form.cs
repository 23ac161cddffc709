/*
 * Models a form view made of sections and title elements, with a starting size of 300×200. Both
 * collections report to Items_CollectionChanged, and Items lists the base children, then the
 * sections, then the title elements. Fields flattens every section's fields in section order.
 * GetChildContainer tells callers which list holds a given child type.
 */
using System.Collections;
using System.Collections.ObjectModel;
using System.Linq;
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Entities.Workflow;

namespace solroFen.Studio.Web.Entities
{
  public class Form : BarView
  {
    public Form(Core.Entities.Workflow.Workflow workflow)
      : base(workflow)
    {
      Sections = new ObservableCollection<Section>();
      Title = new ObservableCollection<TitleElement>();
      Size = new Size(300, 200);

      Title.CollectionChanged += Items_CollectionChanged;
      Sections.CollectionChanged += Items_CollectionChanged;
    }

    public override string Icon => "FormIcon";

    public ObservableCollection<Section> Sections { get; }

    public IEnumerable<Field> Fields => Sections.SelectMany(s => s.Fields);

    public ObservableCollection<TitleElement> Title { get; }

    public override IEnumerable<WorkflowItem> Items => base.Items.Concat(Sections).Concat(Title);

    /// <summary>
    /// Sections go to Sections and title elements to Title; any other item type is resolved by the
    /// base view.
    /// </summary>
    public override IList GetChildContainer( WorkflowItem item)
    {
      if (item is Section)
        return Sections;
      if (item is TitleElement)
        return Title;

      return base.GetChildContainer(item);
    }
  }
}
