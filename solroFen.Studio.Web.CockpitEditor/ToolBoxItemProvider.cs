/*
 * Supplies the fixed set of entries for the cockpit editor's toolbox. These are one teaser in the
 * general category and four widgets: tile group, class chart, numeric value chart and donut chart.
 * Each entry carries a translated name, description and category, plus an icon key. It also
 * carries a data object as its prototype, with Title set to a fixed English type name. The
 * prototypes are data classes from file storage, not entities or view models.
 */
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Web.CockpitEditor.Resources;
using solroFen.Studio.Web.FileStorage.DataClasses;

namespace solroFen.Studio.Web.CockpitEditor
{
    internal class ToolBoxItemProvider
    {

        /// <summary>
        /// Builds a new array with new prototype objects on every call, so definitions returned
        /// from separate calls share no instances.
        /// </summary>
        internal ToolboxItemDefinition[] CreateToolboxItems()
        {
            // Array order is the order in which the definitions are returned. The class chart and
            // the numeric value chart share the bar chart icon, so only their names and
            // descriptions tell them apart.
            return new[]
                {
                new ToolboxItemDefinition()
                {
                        // Name and Description come from translations, but the prototype titles
                        // below are literal strings and are not translated.
                        Name = Translations.Teaser,
                        Description = Translations.TeaserDescription,
                        Icon = "ImageIcon",
                        Category = Translations.General,
                        Prototype = new TeaserData()
                        {
                            Title = "Teaser"
                        }
                },
                new ToolboxItemDefinition()
                {
                        Name = Translations.TileGroup,
                        Description = Translations.TileGroupDescription,
                        Icon = "TileGroupIcon",
                        Category = Translations.Widgets,
                        Prototype = new TileGroupData()
                        {
                            Title = "TileGroup"
                        }

                },
                new ToolboxItemDefinition()
                {
                        Name = Translations.ClassChart,
                        Description = Translations.ClassChartDescription,
                        Icon = "BarChartIcon",
                        Category = Translations.Widgets,
                        Prototype = new ClassChartData()
                        {
                            Title = "ClassChart"
                        }

                },
                new ToolboxItemDefinition()
                {
                        Name = Translations.NumericValueChart,
                        Description = Translations.NumericValueChartDescription,
                        Icon = "BarChartIcon",
                        Category = Translations.Widgets,
                        Prototype = new NumericValueChartData()
                        {
                            Title = "NumericValueChart"
                        }

                },
                new ToolboxItemDefinition()
                {
                        Name = Translations.DonutChart,
                        Description = Translations.DonutChartDescription,
                        Icon = "DonutChartIcon",
                        Category = Translations.Widgets,
                        Prototype = new DonutChartData()
                        {
                            Title = "DonutChart"
                        }
                }
            };
        }
    }
}
