using Newtonsoft.Json;
using solroFen.Studio.Web.Json;

namespace solroFen.Studio.Tests.Web;

public class WebJsonViewTests
{
    /// <summary>
    /// The web import reads config.json with plain JsonConvert and sorts views by "is List",
    /// "is Form", ...; each view must come back as the subclass its "type" names, under its key.
    /// </summary>
    [Fact]
    public void ConfigReadsEachViewBackAsTheSubclassItsTypeNames()
    {
        var config = new Config
        {
            Workflows =
            [
                new Workflow
                {
                    Name = "Orders",
                    Views = new Dictionary<string, View>
                    {
                        ["All"] = new List { Name = "All", Type = "list", Binding = "Order", SortField = "Date" },
                        ["Edit"] = new Form { Name = "Edit", Type = "detail", Sections = { new Section { Name = "Main" } } },
                        ["Tabs"] = new TabBar { Name = "Tabs", Type = "tabbed", Children = { new Tab { Name = "Lines", Path = "Orders:Lines" } } },
                        ["Steps"] = new Wizard { Name = "Steps", Type = "wizard", TargetSubmitView = "Edit" },
                        ["Board"] = new KanbanView { Name = "Board", Type = "kanban" },
                        ["Matrix"] = new MatrixView { Name = "Matrix", Type = "entity_matrix" },
                        ["Series"] = new RecurrenceView { Name = "Series", Type = "recurrenceeditor" },
                    }
                }
            ]
        };

        var read = JsonConvert.DeserializeObject<Config>(JsonConvert.SerializeObject(config))!;

        var views = read.Workflows.Single().Views;
        Assert.Equal("Date", Assert.IsType<List>(views["All"]).SortField);
        Assert.Equal("Main", Assert.IsType<Form>(views["Edit"]).Sections.Single().Name);
        Assert.Equal("Orders:Lines", Assert.IsType<TabBar>(views["Tabs"]).Children.Single().Path);
        Assert.Equal("Edit", Assert.IsType<Wizard>(views["Steps"]).TargetSubmitView);
        Assert.IsType<KanbanView>(views["Board"]);
        Assert.IsType<MatrixView>(views["Matrix"]);
        Assert.IsType<RecurrenceView>(views["Series"]);
        Assert.All(views, v => Assert.Equal(v.Key, v.Value.Name));
    }

    /// <summary>
    /// The importer skips a view whose type it does not know but still names it, so such a view
    /// is read as a plain View rather than failing or coming back null.
    /// </summary>
    [Fact]
    public void UnknownViewTypeIsReadAsPlainView()
    {
        var json = """{"workflows":[{"name":"W","views":{"Map":{"type":"geomap","zoom":3}}}]}""";

        var view = JsonConvert.DeserializeObject<Config>(json)!.Workflows.Single().Views["Map"];

        Assert.Equal(typeof(View), view.GetType());
        Assert.Equal("Map", view.Name);
        Assert.Equal(3L, view.CustomProperties["zoom"]);
    }
}
