/*
 * Models a donut chart in a cockpit. It holds a bound domain class, a value attribute, a colour
 * attribute, a fixed colour, an endpoint, a filter file name and an observable list of segments.
 * Segment additions and removals go to Items_CollectionChanged, and Items lists the segments after
 * the base children. Clone builds a detached copy whose cloned buttons and rebuilt segments belong
 * to the new chart.
 */
using System.Collections.ObjectModel;
using System.Linq;
using solroFen.Studio.Core.Contract.Attributes;
using solroFen.Studio.Core.Contract.Extensions;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Web.Entities.Interfaces;
using solroFen.Studio.Web.Entities.Properties;

namespace solroFen.Studio.Web.Entities
{
  public class DonutChart : Chart
  {
    private DomainClass _binding;
    private ComplexAttribute _attribute;
    private ComplexAttribute _colorAttribute;
    /// <summary>
    /// Read-only list, so the instance subscribed in the constructor is the only one the chart ever
    /// watches.
    /// </summary>
    public ObservableCollection<DonutSegment> Segments { get; } = new ObservableCollection<DonutSegment>();
    private Endpoint _endpoint;
    private Color _color = new Color();
    private string _filterFile;


    public DonutChart(Cockpit cockpit)
      : base(cockpit)
    {
      // Subscribing here means every segment added later, including by Clone, passes through
      // Items_CollectionChanged.
      Segments.CollectionChanged += Items_CollectionChanged;
    }


    public override string Icon => "DonutChartIcon";
    /// <summary>
    /// Yields the base children first, then the segments in list order.
    /// </summary>
    public override IEnumerable<CockpitItem> Items => base.Items.Concat(Segments);

    public DomainClass Binding
    {
      get => _binding;
      set => SetPersistentProperty(ref _binding, value, nameof(Binding));
    }

    public ComplexAttribute Attribute
    {
      get => _attribute;
      set => SetPersistentProperty(ref _attribute, value, nameof(Attribute));
    }

    public Color Color
    {
      get => _color;
      set => SetPersistentProperty(ref _color, value, nameof(Color));
    }

    public ComplexAttribute ColorAttribute
    {
      get => _colorAttribute;
      set => SetPersistentProperty(ref _colorAttribute, value, nameof(ColorAttribute));
    }

    public Endpoint Endpoint
    {
      get => _endpoint;
      set => SetPersistentProperty(ref _endpoint, value);
    }

    public string FilterFile
    {
      get => _filterFile;
      set => SetPersistentProperty(ref _filterFile, value);
    }

    public override object Clone()
    {
      DonutChart chart = new(Cockpit)
      {
        Name = Name,
        Width = Width,
        IsPrintable = IsPrintable,
        Binding = Binding,
        Attribute = Attribute,
        ColorAttribute = ColorAttribute,
        Color = Color,
        Endpoint = Endpoint,
        FilterFile = FilterFile,
      };
      // Buttons and segments are copied one by one, so the copy owns its own children rather than
      // sharing them with the source; each segment is made for the copy.
      Buttons.ToList().ForEach(b => chart.Buttons.Add((ChartButton)b.Clone()));
      // DonutSegment.Clone would keep the segment's DonutChart pointing at this chart, so each
      // segment is rebuilt with the copy as its owner; only Name and Value carry over.
      Segments.ToList().ForEach(s => chart.Segments.Add(new DonutSegment(chart) { Name = s.Name, Value = s.Value }));

      return chart;
    }
  }
}
