using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Web.Entities;

namespace solroFen.Studio.Tests.Web;

public class WebEntitiesTests
{
    private static Workflow CreateWorkflow()
    {
        var solution = new Solution("/tmp/S/S.wfs", "S", new Workspace());
        var project = new WebProject("P/P.psproj", "P", solution);
        return new Workflow(new FileAsset("Main.swf", "Main.swf", project));
    }

    /// <summary>
    /// Button classes, sort directions and title element types are stored by name: every synonym
    /// the code uses reads the value back, and the value is written under its one name.
    /// </summary>
    [Fact]
    public void EnumSynonymsAreStoredUnderOneName()
    {
        Assert.True(Enum.TryParse("OutlinePrimary", out ButtonClass buttonClass));
        Assert.Equal("PrimaryOutline", buttonClass.ToString());
        Assert.Equal("Static", TitleElementType.StaticText.ToString());
        Assert.Equal("Ascending", SortDirection.Asc.ToString());
    }

    /// <summary>
    /// A tab added to a tab bar gets the bar as parent, so its name only has to be unique among the
    /// tabs, while a view at the top needs a name unique in the workflow; the tab leads along its
    /// edge to the view it shows.
    /// </summary>
    [Fact]
    public void TabIsNamedAmongItsSiblingsAndLeadsAlongItsEdge()
    {
        var workflow = CreateWorkflow();
        var tabBar = new TabBar(workflow);
        workflow.Items.Add(tabBar);
        var tab = new Tab(tabBar);
        tabBar.Tabs.Add(tab);
        var form = new Form(workflow);
        workflow.Items.Add(form);
        workflow.Items.Add(new WebEdge(workflow) { StartItem = tab, EndItem = form });

        Assert.Same(tabBar, tab.Parent);
        Assert.Equal(NamingScope.Local, tab.NamingScope);
        Assert.Equal(NamingScope.Global, form.NamingScope);
        Assert.Same(form, tab.OutgoingItem);
    }

    /// <summary>
    /// A copied menu item gets a copy of its action that keeps how the target is shown and the
    /// values it presets.
    /// </summary>
    [Fact]
    public void ACopiedMenuItemKeepsTheDisplayModeAndDefaultValuesOfItsAction()
    {
        var item = new MenuItem(new Menu(new FileAsset("Main.smn", "Main.smn", CreateWorkflow().Project)));
        item.Action.DisplayMode = DisplayMode.QuickMenu;
        item.Action.DefaultValues.Add(new DefaultValue { Value = "X" });

        var copy = (MenuItem)item.Clone();

        Assert.Equal(DisplayMode.QuickMenu, copy.Action.DisplayMode);
        Assert.Equal("X", Assert.Single(copy.DefaultValues).Value);
    }

    /// <summary>
    /// A copied chart is printed like the chart it was copied from.
    /// </summary>
    [Fact]
    public void ACopiedChartStaysPrintable()
    {
        var chart = new ClassChart(new Cockpit(new FileAsset("Main.scp", "Main.scp", CreateWorkflow().Project))) { IsPrintable = true };

        Assert.True(((ClassChart)chart.Clone()).IsPrintable);
    }

    /// <summary>
    /// The segments of a copied donut chart belong to the copy that holds them.
    /// </summary>
    [Fact]
    public void TheSegmentsOfACopiedDonutChartBelongToTheCopy()
    {
        var chart = new DonutChart(new Cockpit(new FileAsset("Main.scp", "Main.scp", CreateWorkflow().Project)));
        chart.Segments.Add(new DonutSegment(chart) { Value = "Open" });

        var copy = (DonutChart)chart.Clone();

        Assert.Same(copy, Assert.Single(copy.Segments).DonutChart);
    }
}
