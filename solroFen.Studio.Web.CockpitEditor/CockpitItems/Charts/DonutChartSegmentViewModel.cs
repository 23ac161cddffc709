/*
 * Wraps a donut segment entity for the cockpit editor, exposing its Value for editing and listing
 * Title and Value in the property panel. Writes to Value go straight to the entity. The entity's
 * own change notification then comes back through the handler, which re-raises it under Value so
 * bindings refresh.
 */
using System.ComponentModel;
using solroFen.Studio.Core.Contract.Selection;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.CockpitEditor.Resources;

namespace solroFen.Studio.Web.CockpitEditor.CockpitItems.Charts;

public class DonutChartSegmentViewModel : CockpitItemViewModel
{
    public DonutChartSegmentViewModel(CockpitEditorViewModel editor, DonutSegment segment) : base(editor, segment)
    {
        DonutSegment = segment;
        // An empty property name subscribes to every property change of the entity, held through a
        // weak reference.
        PropertyChangedEventManager.AddHandler(DonutSegment, DonutSegment_PropertyChanged, string.Empty);

    }

    private void DonutSegment_PropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        if (e.PropertyName == nameof(DonutSegment.Value))
        {
            RaisePropertyChanged(nameof(Value));
        }
    }

    public DonutSegment DonutSegment { get; }

    public override string TypeName => Translations.DonutSegment;

    public override string Icon => nameof(Studio.Web.CockpitEditor.AppIcons.DonutSegmentIcon);

    public string? Value
    {
        get => DonutSegment.Value;
        set => DonutSegment.Value = value;
    }

    protected override List<PropertyDefinition> BuildPropertiesInternal()
    {
        var properties = base.BuildPropertiesInternal();

        properties.Add(new(nameof(Title), Translations.Title, Translations.SegmentTitleDescription));
        properties.Add(new(nameof(Value), Translations.Value, Translations.SegmentValueDescription));

        return properties;
    }
}
