/*
 * Exports every mobile view in the given workflows into a map keyed "workflow:item". The in-slot
 * wiring later looks views up by this same key, so the formats must stay in step. Views are read
 * from each workflow's Items, whereas in-slot wiring reads AllItems. Each view is sent by its
 * runtime type to one of twelve sub-exporters, and a view of any other type gets no entry. The
 * sub-exporters are built once per ViewExporter from the injected collaborators, so every view
 * shares the same menu, port, custom property and related exporters.
 */
using solroFen.Studio.Mobile.Export.Workflow.Views;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Core.Entities.Workflow;
namespace solroFen.Studio.Mobile.Export.Workflow;

internal class ViewExporter(
    EdgeExporter edgeExporter,
    VisualExporter visualExporter,
    ExportLocator locator,
    IconExporter iconExporter,
    AttributeExporter attributeExporter,
    MenuExporter menuExporter,
    PortExporter portExporter,
    ColorAccentExporter colorAccentExporter,
    CustomPropertyExporter customPropertyExporter)
{
    /// <summary>
    /// Field initializers read the primary constructor parameters; each sub-exporter receives only
    /// the collaborators it uses.
    /// </summary>
    private readonly TileGroupExporter _tileGroupExporter = new(edgeExporter, visualExporter, menuExporter, portExporter, customPropertyExporter);
    private readonly TabBarExporter _tabBarExporter = new(locator, iconExporter, menuExporter, portExporter, customPropertyExporter);
    private readonly WizardExporter _wizardExporter = new(locator, menuExporter, portExporter, customPropertyExporter);
    private readonly GridExporter _gridExporter = new(locator, menuExporter, portExporter, customPropertyExporter);
    private readonly ListExporter _listViewExporter = new(attributeExporter, edgeExporter, iconExporter, menuExporter, portExporter, colorAccentExporter, customPropertyExporter);
    private readonly FormExporter _formExporter = new(attributeExporter, edgeExporter, menuExporter, portExporter, customPropertyExporter);
    private readonly BarChartExporter _barChartExporter = new(menuExporter, customPropertyExporter);
    private readonly DonutChartExporter _donutChartExporter = new(menuExporter, customPropertyExporter);
    private readonly ImageExporter _imageExporter = new(menuExporter, customPropertyExporter);
    private readonly TreeViewExporter _treeViewExporter = new(menuExporter, customPropertyExporter);
    private readonly TextViewExporter _textViewExporter = new(menuExporter, customPropertyExporter);
    private readonly SchedulerViewExporter _schedulerViewExporter = new(menuExporter, customPropertyExporter);

    
    /// <summary>
    /// Builds a fresh map on each call, so results from earlier calls are not carried over.
    /// </summary>
    public Dictionary<string, Json.View> ExportViews(Core.Entities.Workflow.Workflow[] workflows)
    {
        var idViewMap = new Dictionary<string, Json.View>();
        
        var items = workflows.SelectMany(w => w.Items.OfType<MobileView>());
        
        foreach (var item in items)
        {
            // The id comes from the ToString of the workflow and the view; two views that render
            // to the same string share one key, and the later one replaces the earlier.
            var id = $"{item.Workflow}:{item}";
            
            // The first matching case wins, so a type that derives from another listed type is
            // exported by whichever case appears first.
            switch (item)
            {
                case TileGroup tileGroup:
                    idViewMap[id] = _tileGroupExporter.Export(tileGroup);
                    break;
                case TabBar tabBar:
                    idViewMap[id] = _tabBarExporter.Export(tabBar);
                    break;
                case Wizard wizard:
                    idViewMap[id] = _wizardExporter.Export(wizard);
                    break;
                case Grid grid:
                    idViewMap[id] = _gridExporter.Export(grid);
                    break;
                case List list:
                    idViewMap[id] = _listViewExporter.Export(list);
                    break;
                case Form form:
                    idViewMap[id] = _formExporter.Export(form);
                    break;
                case BarChart barChart:
                    idViewMap[id] = _barChartExporter.Export(barChart);
                    break;
                case DonutChart donutChart:
                    idViewMap[id] = _donutChartExporter.Export(donutChart);
                    break;
                case Image image:
                    idViewMap[id] = _imageExporter.Export(image);
                    break;
                case TreeView treeView:
                    idViewMap[id] = _treeViewExporter.Export(treeView);
                    break;
                 case TextView textView:
                     idViewMap[id] = _textViewExporter.Export(textView);
                     break;
                 case SchedulerView schedulerView:
                     idViewMap[id] = _schedulerViewExporter.Export(schedulerView);
                     break;
            }
        }
        
        return idViewMap;
    }
}
