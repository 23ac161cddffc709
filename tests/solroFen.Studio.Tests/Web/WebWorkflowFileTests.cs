/*
 * Checks that the web workflow repository reads older workflow JSON into the current item classes,
 * and that it places pasted sections under the right container. Each test creates a temporary
 * home, a kernel and a new project, then gets the repository from the kernel. The first test
 * writes the legacy JSON straight to the workflow file's absolute path and then loads it. The
 * second saves a section with SaveWorkflowItems and reads it back with LoadWorkflowItems. The
 * TemporaryHome collection stops these tests from running in parallel with other tests in that
 * collection.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.FileSystem;
using solroFen.Studio.Tests.Core;
using solroFen.Studio.Web.Contract;
using solroFen.Studio.Web.Contract.Managers;
using solroFen.Studio.Web.Entities;

namespace solroFen.Studio.Tests.Web;

/// <summary>
/// The item dispatcher of the web workflow repository: the formats before 2.5 (views, routes and
/// transitions, with the type names of the older assemblies) and items pasted into a container.
/// </summary>
[Collection(nameof(TemporaryHome))]
public class WebWorkflowFileTests
{
    [Fact]
    public async Task AWorkflowInThePre25FormatLoadsAsTheCurrentItems()
    {
        using var home = new TemporaryHome();
        var kernel = new WebServicesKernel();
        var project = await WebProjectTests.CreateProjectAsync(kernel, home.Path);
        var file = WebProjectTests.File(project, "Main.swf");
        // Writing the raw text replaces the file the new project created, so loading has to go
        // through the legacy type names. The four items cover a list view, a detail view, a route
        // and an unrecognized type, and the transition refers to items by their ids.
        System.IO.File.WriteAllText(kernel.Resolve<IFileSystem>().GetAbsolutePath(file), """
            {
              "Id": "wf",
              "Items": [
                { "$type": "Pit.Studio.Web.FileStorage.DataClasses.ListViewData, Pit.Studio.Web.FileStorage", "Id": "l", "Name": "Orders", "Heading": "All orders" },
                { "$type": "Pit.Studio.Web.FileStorage.DataClasses.DetailViewData, Pit.Studio.Web.FileStorage", "Id": "d", "Name": "Order",
                  "Sections": [ { "Id": "s", "Name": "Main", "Fields": [ { "Id": "f", "Name": "Number" } ] } ] },
                { "$type": "Pit.Studio.Web.FileStorage.DataClasses.RouteViewData, Pit.Studio.Web.FileStorage", "Id": "r", "Name": "Back",
                  "Route": { "WorkflowName": "Main", "ViewName": "Orders" } },
                { "$type": "Pit.Studio.Web.FileStorage.DataClasses.UnknownViewData, Pit.Studio.Web.FileStorage", "Id": "u", "Name": "Gone" }
              ],
              "Transitions": [ { "Id": "e", "Name": "Edge", "StartItem": "l", "EndItem": "d", "DisplayMode": 1 } ]
            }
            """);

        var workflow = (await kernel.Resolve<IWebWorkflowRepository>().LoadWorkflowAsync(file))!;

        // The unknown item is dropped and the transition comes after the views, so exactly these
        // four types come back in this order.
        Assert.Equal([typeof(List), typeof(Form), typeof(Route), typeof(WebEdge)], workflow.Items.Select(i => i.GetType()));
        var form = workflow.Items.OfType<Form>().Single();
        Assert.Equal("Number", form.Sections.Single().Fields.Single().Name);
        Assert.Equal(new Endpoint { WorkflowName = "Main", ViewName = "Orders" }, workflow.Items.OfType<Route>().Single().Endpoint);
        var edge = workflow.Items.OfType<WebEdge>().Single();
        // The ids "l" and "d" resolve to the loaded list and form instances, and DisplayMode 1 is
        // carried over as a plain enum value.
        Assert.Equal((workflow.Items[0], form, (DisplayMode)1), (edge.StartItem, edge.EndItem, edge.DisplayMode));
    }

    /// <summary>
    /// Copied sections go into the form pasted on, or the form of the section pasted on; pasted on
    /// the workflow itself they have no container and are left out.
    /// </summary>
    [Fact]
    public async Task PastedSectionsGoIntoTheFormTheyArePastedOn()
    {
        using var home = new TemporaryHome();
        var kernel = new WebServicesKernel();
        var project = await WebProjectTests.CreateProjectAsync(kernel, home.Path);
        var repository = kernel.Resolve<IWebWorkflowRepository>();
        var workflow = (await repository.LoadWorkflowAsync(WebProjectTests.File(project, "Main.swf")))!;
        var form = kernel.Resolve<IFormManager>().CreateForm(workflow, new Point(0, 0));
        // The new form has exactly one section, and the data saved here is what each later paste
        // reads back.
        var copied = repository.SaveWorkflowItems([form.Sections.Single()]);

        var onForm = Assert.Single(repository.LoadWorkflowItems(copied, form));
        // Pasting on the section resolves that section's form as the parent, the same form that
        // pasting on the form gives.
        var onSection = Assert.Single(repository.LoadWorkflowItems(copied, form.Sections.Single()));

        Assert.IsType<Section>(onForm.Item);
        Assert.Same(form, onForm.Parent);
        Assert.Same(form, onSection.Parent);
        // The pasted copy keeps the field named "Field" that the new form's section was created
        // with.
        Assert.Equal("Field", Assert.IsType<Section>(onForm.Item).Fields.Single().Name);
        // The workflow is neither a form nor a section, so the section has no container and the
        // result is empty rather than an error.
        Assert.Empty(repository.LoadWorkflowItems(copied, workflow));
    }
}
