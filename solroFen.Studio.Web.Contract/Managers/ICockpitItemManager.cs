/*
 * Builds and edits cockpit content: teasers, tile groups with tiles, donut and class charts with
 * their segments, numeric value charts, chart buttons and action filters. Any cockpit item can be
 * renamed or removed. Containers are created first and then passed in, so a tile needs its tile
 * group, a segment its chart, and a filter its action.
 */
using solroFen.Studio.Web.Entities;

namespace solroFen.Studio.Web.Contract.Managers;

public interface ICockpitItemManager
{
    Teaser CreateTeaser(Cockpit cockpit);

    TileGroup CreateTileGroup(Cockpit cockpit);

    Tile CreateTile(TileGroup tileGroup);

    DonutChart CreateDonutChart(Cockpit cockpit);

    DonutSegment CreateDonutSegment(DonutChart donutChart);

    ClassChart CreateClassChart(Cockpit cockpit);

    ClassChartSegment CreateClassSegment(ClassChart classChart);

    NumericValueChart CreateNumericValueChart(Cockpit cockpit);

    ChartButton CreateButton(Chart chart);

    CockpitFilter CreateFilter(CockpitAction action);

    void Rename(CockpitItem item, string newName);

    void Remove(Cockpit cockpit,CockpitItem item);
}
