/*
 * An empty CockpitControl subclass with no members of its own.
 */
namespace solroFen.Studio.Web.CockpitEditor.CockpitItems.Charts;

public class BarChartSegmentControl : CockpitControl
{
}
