/*
 * A bar chart whose segments, each bound to a domain class, an endpoint and a filter file, sit
 * beside the inherited chart buttons in Items. Segment collection changes go through the same
 * Items_CollectionChanged handler as the buttons. Clone builds a new chart on the same cockpit,
 * clones each button and rebuilds each segment for the new chart.
 */
using System.Collections.ObjectModel;
using System.Linq;
using solroFen.Studio.Core.Contract.Extensions;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Web.Entities.Interfaces;

namespace solroFen.Studio.Web.Entities
{
    public class ClassChart : Chart
    {
        public ClassChart(Cockpit cockpit) : base(cockpit)
        {
            Segments.CollectionChanged += Items_CollectionChanged;
        }

        public override string Icon => "BarChartIcon";

        public ObservableCollection<ClassChartSegment> Segments { get; } = [];

        public override IEnumerable<CockpitItem> Items => base.Items.Concat(Segments);

        /// <summary>
        /// Starts as a new Color instance rather than null.
        /// </summary>
        private Color _color = new();

        public Color Color
        {
            get => _color;
            set => SetPersistentProperty(ref _color, value);
        }

        public override object Clone()
        {
            var clone = new ClassChart(Cockpit)
            {
                Name = Name,
                Width = Width,
                IsPrintable = IsPrintable,
                Color = Color,
            };
            
            Buttons.ToList().ForEach(b => clone.Buttons.Add((ChartButton)b.Clone()));
            // Segments are rebuilt by passing the clone to the ClassChartSegment constructor
            // rather than by calling their own Clone, copying the name, binding, endpoint and
            // filter file.
            Segments.ToList().ForEach(s => clone.Segments.Add(new ClassChartSegment(clone) { Name = s.Name, Binding = s.Binding, Endpoint = s.Endpoint, FilterFile = s.FilterFile }));
            
            return clone;
        }
    }

    public partial class ClassChartSegment : CockpitItem
    {
        private ClassChart _classChart;

        public ClassChart ClassChart => _classChart;

        public override string Icon => "BarChartSegmentIcon";

        private DomainClass _binding;
        private Endpoint _endpoint;
        private string _filterFile;

        public DomainClass Binding
        {
            get => _binding;
            set => SetPersistentProperty(ref _binding, value);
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

        /// <summary>
        /// Passes the source's owning chart, so the copy is created for the same chart.
        /// </summary>
        public override object Clone()
        {
            var clone = new ClassChartSegment(ClassChart)
            {
                Name = Name,
                Binding = Binding,
                Endpoint = Endpoint,
                FilterFile = FilterFile
            };
                
            return clone;
        }
    }
}
