/*
 * Models a list view made of columns, with a title, a list mode, a sort field and direction, and a
 * filter file name. It starts at 300×200. Column changes go to Items_CollectionChanged, and
 * columns appear after the base children in Items. GetChildContainer sends Column items to Columns
 * and leaves every other type to the base view.
 */
using System.Collections;
using System.Collections.ObjectModel;
using System.Linq;
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Core.Entities.Workflow;

namespace solroFen.Studio.Web.Entities
{
  public class List : BarView
  {
    private string _title;
    private ListMode _mode;
    private DomainAttribute _sortField;
    private SortDirection _sortDirection;
    private string _filterFile;

    public List(Core.Entities.Workflow.Workflow workflow) : base(workflow)
    {
      Columns = new ObservableCollection<Column>();
      Size = new Size(300, 200);
      Columns.CollectionChanged += Items_CollectionChanged;
    }


    public override string Icon => "TableViewIcon";
    public ObservableCollection<Column> Columns { get; }
    public override IEnumerable<WorkflowItem> Items => base.Items.Concat(Columns);

    public string Title
    {
      get => _title;
      // Property names are passed as string literals here, so renaming a property without its
      // string would raise notifications under the old name.
      set => SetPersistentProperty(ref _title, value, "Title");
    }

    public ListMode Mode
    {
      get => _mode;
      set => SetPersistentProperty(ref _mode, value, "Mode");
    }

    public DomainAttribute SortField
    {
      get => _sortField;
      set => SetPersistentProperty(ref _sortField, value, "SortField");
    }

    public SortDirection SortDirection
    {
      get => _sortDirection;
      set => SetPersistentProperty(ref _sortDirection, value, "SortDirection");
    }

    /// <summary>
    /// Only Column is handled here; every other item type falls through to BarView's container
    /// lookup.
    /// </summary>
    public override IList GetChildContainer( WorkflowItem item)
    {
      if (item is Column)
        return Columns;

      return base.GetChildContainer(item);
    }

    public string FilterFile
    {
      get => _filterFile;
      set => SetPersistentProperty(ref _filterFile, value);
    }
  }
}
