/*
 * Holds the settings of a chart over one domain class: the class, the attribute on each axis, a
 * filter file, the endpoint opened from the chart, and its color. Each setter goes through
 * SetPersistentProperty. The editor's view model reacts to changes of these property names by
 * updating its references. Clone copies everything into a new chart of the same cockpit.
 */
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Domain;

namespace solroFen.Studio.Web.Entities;

/// <summary>
/// Chart of the entities of a class, with one attribute on each axis.
/// </summary>
public class NumericValueChart : Chart
{
    private DomainClass _binding;
    private ComplexAttribute _xAxis;
    private ComplexAttribute _yAxis;
    private string _filterFile;
    private Endpoint _endpoint;
    /// <summary>
    /// A new chart starts with a default color rather than null.
    /// </summary>
    private Color _color = new();

    public NumericValueChart(Cockpit cockpit) : base(cockpit)
    {
    }

    public override string Icon => "NumberAttributeIcon";

    public DomainClass Binding
    {
        get => _binding;
        set => SetPersistentProperty(ref _binding, value);
    }

    public ComplexAttribute XAxis
    {
        get => _xAxis;
        set => SetPersistentProperty(ref _xAxis, value);
    }

    public ComplexAttribute YAxis
    {
        get => _yAxis;
        set => SetPersistentProperty(ref _yAxis, value);
    }

    public string FilterFile
    {
        get => _filterFile;
        set => SetPersistentProperty(ref _filterFile, value);
    }

    public Endpoint Endpoint
    {
        get => _endpoint;
        set => SetPersistentProperty(ref _endpoint, value);
    }

    public Color Color
    {
        get => _color;
        set => SetPersistentProperty(ref _color, value);
    }

    /// <summary>
    /// Binding, axes and endpoint are shared with the source; the buttons are cloned.
    /// </summary>
    public override object Clone()
    {
        var clone = new NumericValueChart(Cockpit)
        {
            Name = Name,
            Width = Width,
            IsPrintable = IsPrintable,
            Binding = Binding,
            XAxis = XAxis,
            YAxis = YAxis,
            FilterFile = FilterFile,
            Endpoint = Endpoint,
            Color = Color
        };

        // The clone gets its own Buttons list, filled with the Clone result of each source button
        // cast back to ChartButton.
        Buttons.ToList().ForEach(b => clone.Buttons.Add((ChartButton)b.Clone()));

        return clone;
    }
}
