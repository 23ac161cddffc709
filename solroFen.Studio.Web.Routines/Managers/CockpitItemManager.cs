/*
 * Builds, renames and removes the parts of a cockpit: its teaser, its widgets (tile groups and
 * charts), and the tiles, chart buttons, segments and filters nested under them. Each public
 * create method attaches the new item to its parent's collection and writes one log line. The
 * private helpers that seed children do not log, so creating a parent logs once. Widget names are
 * kept unique within the cockpit through the name generator, while nested items get fixed default
 * names. Removal dispatches on the item's runtime type and detaches the item from its owning
 * collection.
 */
using System.Collections.Generic;
using System.Linq;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Web.Contract.Managers;
using solroFen.Studio.Web.Entities;

namespace solroFen.Studio.Web.Routines.Managers
{
    internal class CockpitItemManager : ICockpitItemManager
    {
        /// <summary>
        /// Used only for widget names, with the cockpit's current widget names as the set to avoid.
        /// </summary>
        private INameGenerator _nameGenerator;
        private ILogger _logger;

        public CockpitItemManager(INameGenerator nameGenerator, ILogger logger)
        {
            _nameGenerator = nameGenerator;
            _logger = logger;
        }

        public Teaser CreateTeaser(Cockpit cockpit)
        {
            // Assigning replaces any teaser already on the cockpit; nothing checks for or keeps an
            // earlier one.
            Teaser teaser = new(cockpit);
            cockpit.Teaser = teaser;
            _logger.Log($"Added teaser to cockpit '{cockpit}'.");
            return teaser;
        }

        public TileGroup CreateTileGroup(Cockpit cockpit)
        {
            // A new group is seeded with one tile so it never starts empty. The seeding helper
            // does not log, which leaves a single log line for the group.
            TileGroup tileGroup = new(cockpit) { Name = GetUniqueWidgetName("TileGroup", cockpit) };
            cockpit.Widgets.Add(tileGroup);
            CreateTileInternal(tileGroup);
            _logger.Log($"Added new tile group '{tileGroup}' to cockpit '{cockpit}'.");
            return tileGroup;
        }

        public Tile CreateTile(TileGroup tileGroup)
        {
            Tile tile = CreateTileInternal(tileGroup);
            _logger.Log($"Added new tile '{tile}' to tile group '{tileGroup}'.");
            return tile;
        }

        private Tile CreateTileInternal(TileGroup tileGroup)
        {
            // Tiles take the fixed name "Tile" with no uniqueness check, and their action starts
            // in Page mode. Chart buttons below get the same kind of default.
            Tile tile = new(tileGroup) { Name = "Tile" };
            tile.Action.ActionMode = ActionMode.Page;
            tileGroup.Tiles.Add(tile);
            return tile;
        }

        public DonutChart CreateDonutChart(Cockpit cockpit)
        {
            DonutChart donutChart = new(cockpit) { Name = GetUniqueWidgetName("DonutChart", cockpit) };
            cockpit.Widgets.Add(donutChart);
            _logger.Log($"Added new donut chart '{donutChart}' to cockpit '{cockpit}'.");
            return donutChart;
        }

        public DonutSegment CreateDonutSegment(DonutChart donutChart)
        {
            DonutSegment donutSegment = new(donutChart) { Name = "Segment" };
            donutChart.Segments.Add(donutSegment);
            _logger.Log($"Added new segment '{donutSegment}' to donut chart '{donutChart}'.");
            return donutSegment;
        }

        public ClassChart CreateClassChart(Cockpit cockpit)
        {
            ClassChart classChart = new(cockpit) { Name = GetUniqueWidgetName("ClassChart", cockpit) };
            cockpit.Widgets.Add(classChart);
            CreateClassSegmentInternal(classChart);
            _logger.Log($"Added new class chart widget to cockpit '{cockpit}'.");
            return classChart;
        }

        public ClassChartSegment CreateClassSegment(ClassChart classChart)
        {
            ClassChartSegment classChartSegment = CreateClassSegmentInternal(classChart);
            _logger.Log($"Added new segment '{classChartSegment}' to class chart '{classChart}'.");
            return classChartSegment;
        }

        private ClassChartSegment CreateClassSegmentInternal(ClassChart classChart)
        {
            ClassChartSegment classChartSegment = new(classChart) { Name = "Segment" };
            classChart.Segments.Add(classChartSegment);
            return classChartSegment;
        }

        public NumericValueChart CreateNumericValueChart(Cockpit cockpit)
        {
            NumericValueChart numericValueChart = new(cockpit) { Name = GetUniqueWidgetName("NumericValueChart", cockpit) };
            cockpit.Widgets.Add(numericValueChart);
            _logger.Log($"Added new numeric value chart '{numericValueChart}' to cockpit '{cockpit}'.");
            return numericValueChart;
        }

        public ChartButton CreateButton(Chart chart)
        {
            ChartButton button = new(chart) { Name = "Button" };
            button.Action.ActionMode = ActionMode.Page;
            chart.Buttons.Add(button);
            _logger.Log($"Added new button '{button}' to chart '{chart}'.");
            return button;
        }

        public CockpitFilter CreateFilter(CockpitAction action)
        {
            CockpitFilter filter = new(action) { Name = "Filter" };
            action.Filters.Add(filter);
            // The filter is always added, but a log line is written only when the action belongs
            // to a tile or a chart button; under any other parent it is added silently.
            if (action.Parent is Tile tile)
                _logger.Log($"Added new filter to tile '{tile}'.");
            else if (action.Parent is ChartButton button)
                _logger.Log($"Added new filter to button '{button}'.");
            return filter;
        }

        /// <summary>
        /// The names of this cockpit's existing widgets form the collision set. The "{0}{1}"
        /// pattern and the null argument are passed to the generator unchanged.
        /// </summary>
        private string GetUniqueWidgetName(string desiredName, Cockpit cockpit)
        {
            IEnumerable<string> widgetNames = cockpit.Widgets.Select(x => x.Name);
            string uniqueName = _nameGenerator.GenerateUniqueName(desiredName, widgetNames, null, "{0}{1}");
            return uniqueName;
        }

        /// <summary>
        /// The unique candidate is checked against the other widgets' names, with this item's own
        /// name excluded so that keeping a name is not a clash. If either the requested or the
        /// adjusted name equals the current name, nothing changes and nothing is logged; renaming
        /// "Sales" to "Sales" returns at once. Only widgets take the adjusted name. Tiles,
        /// segments, buttons and filters accept the requested name as given, so duplicates among
        /// them are allowed.
        /// </summary>
        public void Rename(CockpitItem item, string newName)
        {
            string uniqueName = GetUniqueName(item, newName);
            if (item.Name == newName || item.Name == uniqueName)
                return;
            if (item is Widget)
                newName = uniqueName;

            string oldName = item.Name;
            item.Name = newName;
            // GetType().Name logs the CLR class name, such as "DonutChart", rather than a
            // translated label.
            string typeName = item.GetType().Name;
            _logger.Log($"Renamed {typeName} '{oldName}' to '{newName}'.");
        }

        private string GetUniqueName(CockpitItem item, string desiredName)
        {
            IEnumerable<string> widgetNames = item.Cockpit.Widgets.Select(x => x.Name);
            // Except is set-based, so it drops every widget that shares the item's current name
            // and also collapses duplicate names.
            IEnumerable<string> existingWidgetNames = widgetNames.Except([item.Name]);
            string uniqueName = _nameGenerator.GenerateUniqueName(desiredName, existingWidgetNames, null, "{0}{1}");
            return uniqueName;
        }

        /// <summary>
        /// The first matching branch wins and the later ones are skipped. Teasers, tile groups and
        /// charts are checked against this cockpit, and a tile group or chart not found among its
        /// widgets falls through to the remaining checks. Nested items are removed from their own
        /// parent rather than through the cockpit argument. Nothing is removed or logged for an
        /// item that matches no branch, or for a filter whose action belongs to neither a tile nor
        /// a chart button.
        /// </summary>
        public void Remove(Cockpit cockpit, CockpitItem item)
        {
            if (item is Teaser teaser && cockpit.Teaser == teaser)
            {
                cockpit.Teaser = null;
                _logger.Log($"Removed teaser '{teaser.Name}' from cockpit '{cockpit.Name}'.");
            }
            else if (item is TileGroup tileGroup && cockpit.Widgets.Remove(tileGroup))
                _logger.Log($"Removed tile group '{tileGroup.Name}' from cockpit '{cockpit.Name}'.");
            else if (item is Tile tile && tile.Parent is TileGroup tg)
            {
                tg.Tiles.Remove(tile);
                _logger.Log($"Removed Tile '{tile.Name}' from tile group '{tg.Name}'.");
            }
            else if (item is Chart chart && cockpit.Widgets.Remove(chart))
                _logger.Log($"Removed chart '{chart.Name}' from cockpit '{cockpit.Name}'.");
            else if (item is ChartButton button && button.Parent is Chart c)
            {
                c.Buttons.Remove(button);
                _logger.Log($"Removed button '{button.Name}' from chart '{c.Name}'.");
            }
            else if (item is ClassChartSegment classChartSegment && classChartSegment.Parent is ClassChart cc)
            {
                cc.Segments.Remove(classChartSegment);
                _logger.Log($"Removed segment '{classChartSegment.Name}' from chart '{cc.Name}'.");
            }
            else if (item is DonutSegment donutSegment && donutSegment.Parent is DonutChart dc)
            {
                dc.Segments.Remove(donutSegment);
                _logger.Log($"Removed segment '{donutSegment.Name}' from chart '{dc.Name}'.");
            }
            else if (item is CockpitFilter cockpitFilter && cockpitFilter.Parent is CockpitAction action)
            {
                if (action.Parent is Tile t)
                {
                    action.Filters.Remove(cockpitFilter);
                    _logger.Log($"Removed filter '{cockpitFilter.Name}' from tile '{t.Name}'.");
                }
                else if (action.Parent is ChartButton b)
                {
                    action.Filters.Remove(cockpitFilter);
                    _logger.Log($"Removed filter '{cockpitFilter.Name}' from button '{b.Name}'.");
                }
            }
        }
    }
}
