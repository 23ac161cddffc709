/*
 * These tests check the mobile workflow editor against a full MobileServicesKernel. In each test a
 * TemporaryHome is created and CreateProjectAsync makes a new "Shop" solution and mobile project
 * in it. Most tests then load Main.mwf through the default editor manager. They work on the
 * workflow through the item, edge, form and field managers, the clipboard, the route wizard page
 * or the project settings view model. Each test ends by checking the model, the undo history, the
 * validation issues, or the data saved and loaded again. The collection attribute puts them in the
 * xUnit collection named after TemporaryHome, and tests in one collection do not run in parallel.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Documents;
using solroFen.Studio.Core.Contract.ExtensionPoints;
using solroFen.Studio.Core.Contract.Internal.Services;
using solroFen.Studio.Core.Contract.Presentation;
using solroFen.Studio.Core.Contract.Repositories;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Core.Entities.External;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Mobile.Contract;
using solroFen.Studio.Mobile.Contract.Managers;
using solroFen.Studio.Mobile.Controls.Routes;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.ProjectManagement;
using solroFen.Studio.Mobile.WorkflowEditor;
using solroFen.Studio.Tests.Core;
using Equals = solroFen.Studio.Mobile.Entities.Equals;
using WorkflowClipboard = solroFen.Studio.Core.WorkflowEditor.WorkflowClipboard;
using IProjectRepository = solroFen.Studio.Mobile.Contract.IProjectRepository;

namespace solroFen.Studio.Tests.Mobile;

/// <summary>
/// The jobs of the mobile workflow editor, the route wizard and the project settings, through the
/// parts of them that run without WPF: the editor manager and its registration for ".mwf", the
/// Create commands joined to the item manager, the managers the port and field view models call,
/// and the view models of the route wizard page and the settings window.
/// </summary>
[Collection(nameof(TemporaryHome))]
public class MobileWorkflowEditorTests
{
    /// <summary>
    /// Test stand-in for the docking layer's document registry, which hands editors on to the
    /// editor registry.
    /// </summary>
    private class ForwardingDocumentRegistry(IEditorRegistry editors) : IDocumentRegistry
    {
        /// <summary>
        /// Passes the editor straight to the editor registry, so the editor manager repository can
        /// later find the manager for its file extensions.
        /// </summary>
        public void RegisterEditor<TEditor, TEditorManager>(string id, params string[] supportedFileExtensions)
            where TEditor : Editor
            where TEditorManager : IEditorManager => editors.RegisterEditor<TEditor, TEditorManager>(id, supportedFileExtensions);
        public void UnregisterEditor(string id) => editors.UnregisterEditor(id);
        /// <summary>
        /// Document registrations are dropped, because these tests open no docking documents.
        /// </summary>
        public void RegisterDocument<T>(string id) where T : class { }
        public void UnregisterDocument(string id) { }
    }

    /// <summary>
    /// A new mobile project "Shop" in a new solution, with the mobile workflow editor registered.
    /// </summary>
    private static async Task<(MobileServicesKernel Kernel, MobileProject Project)> CreateProjectAsync(string location)
    {
        // The component goes into the kernel only for its services. Its editor registration runs
        // separately, after the kernel exists, so that IEditorRegistry can be resolved.
        var component = new WorkflowEditorComponent();
        var kernel = new MobileServicesKernel(component);
        component.RegisterDocuments(new ForwardingDocumentRegistry(kernel.Resolve<IEditorRegistry>()));

        var solutions = kernel.Resolve<ISolutionRepository>();
        var solution = solutions.CreateSolution("Shop", location);
        // The new solution becomes the workspace's active solution before the project manager is
        // asked to create the project.
        kernel.Resolve<Workspace>().ActiveSolution = solution;
        // The project manager is picked by the project file name. The ! asserts that a manager was
        // found.
        var manager = kernel.Resolve<IProjectRegistryInternal>().GetProjectManagerForProject("Shop.pmproj")!;
        var project = await manager.CreateProjectAsync(new ProjectCreationResult { Name = "Shop" }, solution);
        // The solution is written after the project has been added to it.
        solutions.SaveSolution(solution);
        // Fails the test if the manager produced a project that is not a MobileProject.
        return (kernel, Assert.IsType<MobileProject>(project));
    }

    /// <summary>
    /// Single throws if the project has no Main.mwf or more than one.
    /// </summary>
    private static FileAsset MainFile(Project project) => project.AllItems.OfType<FileAsset>().Single(f => f.Name == "Main.mwf");

    private static async Task<WorkflowEditor> OpenAsync(MobileServicesKernel kernel, FileAsset file)
    {
        var editor = new WorkflowEditor(file);
        // The default manager for the file loads it, and LoadAsync fills editor.Workflow.
        await kernel.Resolve<IEditorManagerRepository>().GetDefaultEditorManagerForFile(file).LoadAsync(editor);
        return editor;
    }

    [Fact]
    public async Task OpensMainOfANewProjectInTheMobileWorkflowEditor()
    {
        using var home = new TemporaryHome();
        var (kernel, project) = await CreateProjectAsync(home.Path);
        var editors = kernel.Resolve<IEditorManagerRepository>();

        // The manager chosen for a mobile project's .mwf file must be the mobile one, with the
        // mobile editor id and the AddNewWorkflow command for new documents.
        var manager = Assert.IsType<MobileWorkflowEditorManager>(editors.GetDefaultEditorManagerForFile(MainFile(project)));
        Assert.Equal(MobileConstants.Editors.Workflow, manager.Id);
        Assert.Equal(MobileConstants.Commands.AddNewWorkflow, manager.DocumentCreationMenuEntry!.CommandId);
        // A workflow file of a project of another type is not the mobile editor's.
        var other = new Project("Other.tproj", "Other", project.Solution);
        // The file name and extension are the same as Main.mwf, so a null result here shows the
        // lookup also depends on the project the file belongs to.
        Assert.Null(editors.GetDefaultEditorManagerForFile(new FileAsset("Main.mwf", "Main.mwf", other)));

        var editor = new WorkflowEditor(MainFile(project));
        await manager.LoadAsync(editor);

        // A new project's Main holds exactly one top-level item, a TileGroup named Start with a
        // single Tile.
        var tileGroup = Assert.IsType<TileGroup>(Assert.Single(editor.Workflow!.Items));
        Assert.Equal(("Start", "Tile"), (tileGroup.Name, tileGroup.Tiles.Single().Name));
        // Loading alone leaves the editor unmodified.
        Assert.False(editor.IsModified);
    }

    [Fact]
    public async Task CreatesEachKindOfStepFromItsCreateCommand()
    {
        using var home = new TemporaryHome();
        var (kernel, project) = await CreateProjectAsync(home.Path);
        var workflow = (await OpenAsync(kernel, MainFile(project))).Workflow!;
        var manager = kernel.Resolve<IMobileWorkflowItemManager>();

        // Each command gets its own spot at x 400 and y 200 times its index, so the third command
        // (index 2) places its item at (400, 400).
        var created = MobileItemCreator.CommandIds
            .Select((id, i) => MobileItemCreator.Create(manager, id, workflow, new Point(400, 200 * i)))
            .ToList();

#pragma warning disable CS0618 // SwitchOnAttributeAction is still created by its command.
        // The expected types and the created types are both sorted by name before comparing, so
        // the order of CommandIds does not matter. The counts must still match exactly.
        Type[] expected =
        [
            typeof(ControlEdge), typeof(DataEdge), typeof(Route), typeof(If), typeof(Switch), typeof(SwitchOnAttributeAction),
            typeof(CreateEntity), typeof(EditEntity), typeof(FindEntity), typeof(AccessEntity), typeof(AccessAttribute),
            typeof(Equals), typeof(Negate), typeof(ContainsItem), typeof(Less), typeof(Greater), typeof(Or), typeof(And),
            typeof(FieldDynamic), typeof(FormatText), typeof(AddFile), typeof(SyncDatabase), typeof(ScanCode), typeof(ShowMessage),
            typeof(Script), typeof(TileGroup), typeof(List), typeof(Form), typeof(TabBar), typeof(Wizard), typeof(Grid),
            typeof(Menu), typeof(BarChart), typeof(DonutChart), typeof(Image), typeof(TreeView), typeof(TextView),
            typeof(SchedulerView), typeof(Note)
        ];
#pragma warning restore CS0618
        // i! is used because Create may return null. Any command returning null would show up here
        // as a failure.
        Assert.Equal(expected.OrderBy(t => t.Name), created.Select(i => i!.GetType()).OrderBy(t => t.Name));
        // Every created item must be at the top level of the workflow.
        Assert.All(created, item => Assert.Contains(item!, workflow.Items));

        // A command that adds a child to the selected item creates no top-level item.
        Assert.Null(MobileItemCreator.Create(manager, MobileConstants.Commands.CreateCase, workflow, new Point(0, 0)));

        // A single undo takes back only the last creation. The test then checks that the last
        // created item is gone.
        workflow.UndoManager.Undo();
        Assert.DoesNotContain(created[^1]!, workflow.Items);
    }

    [Fact]
    public async Task ConnectsControlAndDataPortsAndValidationRefusesMismatchedPortTypes()
    {
        using var home = new TemporaryHome();
        var (kernel, project) = await CreateProjectAsync(home.Path);
        var workflow = (await OpenAsync(kernel, MainFile(project))).Workflow!;
        var items = kernel.Resolve<IMobileWorkflowItemManager>();
        var tile = workflow.Items.OfType<TileGroup>().Single().Tiles.Single();
        // The positions only place the items on the canvas.
        var find = items.CreateFindEntity(workflow, new Point(300, 0));
        var form = items.CreateForm(workflow, new Point(600, 0));
        var @if = items.CreateIf(workflow, new Point(600, 300));

        // What the edge view models do when an end is dropped on a port: a free edge gets its ends
        // attached one after the other.
        var controlEdges = kernel.Resolve<IControlEdgeManager>();
        // The edge is created free and gets its ends one at a time. The same geometry arguments
        // are passed for both ends.
        var controlEdge = items.CreateControlEdge(workflow, new Point(250, 50));
        controlEdges.SetStartItem(controlEdge, tile, new Point(250, 50), new Size(50, 0), new Point(0, 0), new Point(50, 0));
        controlEdges.SetEndItem(controlEdge, find, new Point(250, 50), new Size(50, 0), new Point(0, 0), new Point(50, 0));
        // Once both ends are set, the tile's outgoing control item is the FindEntity.
        Assert.Same(find, tile.OutgoingControlItem);
        // The tile's control output is taken now: the editor starts no second edge from it.
        Assert.True(items.HasOutgoingControlEdge(tile));

        var dataEdges = kernel.Resolve<IDataEdgeManager>();
        var matching = items.CreateDataEdge(workflow, new Point(450, 50));
        // The FindEntity's only output goes to the form's only input. The second edge joins the
        // same output to the If's only input.
        dataEdges.SetStartPort(matching, find.Outputs.Single());
        dataEdges.SetEndPort(matching, form.Inputs.Single());
        var mismatched = items.CreateDataEdge(workflow, new Point(450, 300));
        dataEdges.SetStartPort(mismatched, find.Outputs.Single());
        dataEdges.SetEndPort(mismatched, @if.Inputs.Single());
        // The managers attach both edges even though the second joins an Entity port to a Boolean
        // one. Refusing it is left to validation.
        Assert.Equal((find, form), (matching.StartItem, matching.EndItem));
        Assert.Equal((PortType.Entity, PortType.Boolean), (mismatched.StartPort.Type, mismatched.EndPort.Type));

        kernel.Resolve<IMobileWorkflowRepository>().SaveWorkflow(workflow, MainFile(project));
        var issues = await kernel.Resolve<ISolutionValidator>().ValidateProjectAsync(project);

        // Exactly one MWF0020 issue is expected, and its target must be the mismatched edge, not
        // the matching one.
        var issue = Assert.Single(issues, i => i.Analyzer.Id == "MWF0020");
        Assert.Equal(mismatched.Id, Assert.IsType<DataEdge>(issue.Target).Id);
    }

    [Fact]
    public async Task BindsAFormFieldToAnAttributeOfTheBoundClass()
    {
        using var home = new TemporaryHome();
        var (kernel, project) = await CreateProjectAsync(home.Path);
        // A Customer class with string attributes Name and Email is added to the solution, so a
        // form can be bound to it.
        var external = new ExternalClass { Name = "Customer" };
        var customer = new DomainClass(project.Solution) { ExternalClass = external };
        var name = new DomainAttribute(customer) { ExternalAttribute = new ExternalAttribute(external) { Name = "Name", AttributeType = ExternalAttributeType.String } };
        var email = new DomainAttribute(customer) { ExternalAttribute = new ExternalAttribute(external) { Name = "Email", AttributeType = ExternalAttributeType.String } };
        customer.Attributes.Add(name);
        customer.Attributes.Add(email);
        project.Solution.Classes.Add(customer);
        var workflow = (await OpenAsync(kernel, MainFile(project))).Workflow!;
        var form = kernel.Resolve<IMobileWorkflowItemManager>().CreateForm(workflow, new Point(300, 0));
        kernel.Resolve<IFormManager>().SetClass(form, customer);
        var fields = kernel.Resolve<IFieldManager>();
        // CreateFields returns one field per ComplexAttribute. A single attribute is passed, so
        // Single gets the field for Name.
        var field = fields.CreateFields(form.Sections.Single(), [new ComplexAttribute { Attributes = [name] }]).Single()!;

        // The field's attribute picker offers the attributes of the form's class that no class
        // extension of the project leaves out.
        var extension = new MobileClass(project) { DomainClass = customer };
        // Name is marked ExcludeFromProject in the project's class extension, which leaves only
        // Email valid for selection.
        extension.Attributes.Add(new MobileAttribute(extension) { DomainAttribute = name, ExcludeFromProject = true });
        project.ClassExtensions.Add(extension);
        var strategy = new ExcludedMobileAttributesValidationStrategy(project);
        Assert.Equal([email], customer.Attributes.Where(strategy.IsValidForSelection));

        // A field that handles changes gets an output with the value of its attribute.
        fields.SetHandleChange(field, true);
        fields.SetAttribute(field, new ComplexAttribute { Attributes = [email] });

        // Switching to Email also renames the field and gives its output the String port type.
        Assert.Equal([email], field.Attribute.Attributes);
        Assert.Equal("Email", field.Name);
        Assert.Equal(PortType.String, form.Outputs.Single(o => o.WorkflowItem == field).Type);

        // One undo brings back Name, so the attribute change is a single undo step.
        workflow.UndoManager.Undo();
        Assert.Equal([name], field.Attribute.Attributes);
    }

    /// <summary>
    /// Delete and Cut of the editor remove through the item manager the mobile editor hands to its
    /// base (WPF), as the clipboard does here: a removed field takes its output on the form along
    /// and lets go of the data edge drawn from it; one undo brings both back.
    /// </summary>
    [Fact]
    public async Task CuttingAFieldRemovesItsOutputFromTheFormAndDetachesItsDataEdge()
    {
        using var home = new TemporaryHome();
        var (kernel, project) = await CreateProjectAsync(home.Path);
        var external = new ExternalClass { Name = "Customer" };
        var customer = new DomainClass(project.Solution) { ExternalClass = external };
        var name = new DomainAttribute(customer) { ExternalAttribute = new ExternalAttribute(external) { Name = "Name", AttributeType = ExternalAttributeType.String } };
        customer.Attributes.Add(name);
        var workflow = (await OpenAsync(kernel, MainFile(project))).Workflow!;
        var items = kernel.Resolve<IMobileWorkflowItemManager>();
        var form = items.CreateForm(workflow, new Point(300, 0));
        kernel.Resolve<IFormManager>().SetClass(form, customer);
        var fields = kernel.Resolve<IFieldManager>();
        // The field is created for Name and then made to handle changes, which gives the form an
        // output that the data edge starts from.
        var field = fields.CreateFields(form.Sections.Single(), [new ComplexAttribute { Attributes = [name] }]).Single()!;
        fields.SetHandleChange(field, true);
        var output = form.Outputs.Single(o => o.WorkflowItem == field);
        var edge = items.CreateDataEdge(workflow, new Point(600, 0));
        kernel.Resolve<IDataEdgeManager>().SetStartPort(edge, output);

        // The clipboard is built on the same item manager and repository as the editor, and
        // cutting the field removes it through them.
        new WorkflowClipboard(items, kernel.Resolve<IMobileWorkflowRepository>(), "Paste Items").Cut([field]);

        Assert.DoesNotContain(field, form.Sections.Single().Fields);
        Assert.DoesNotContain(output, form.Outputs);
        // The edge stays in the workflow but loses its start port.
        Assert.Null(edge.StartPort);
        // One undo brings back both the output and the edge's start port.
        workflow.UndoManager.Undo();
        Assert.Contains(output, form.Outputs);
        Assert.Same(output, edge.StartPort);
    }

    /// <summary>
    /// Fields cut together come back on undo with their outputs in field order, whatever order
    /// they were selected in.
    /// </summary>
    [Fact]
    public async Task UndoingTheCutOfTwoFieldsSelectedLastFirstPutsTheirOutputsBackInOrder()
    {
        using var home = new TemporaryHome();
        var (kernel, project) = await CreateProjectAsync(home.Path);
        var external = new ExternalClass { Name = "Customer" };
        var customer = new DomainClass(project.Solution) { ExternalClass = external };
        var name = new DomainAttribute(customer) { ExternalAttribute = new ExternalAttribute(external) { Name = "Name", AttributeType = ExternalAttributeType.String } };
        var email = new DomainAttribute(customer) { ExternalAttribute = new ExternalAttribute(external) { Name = "Email", AttributeType = ExternalAttributeType.String } };
        customer.Attributes.Add(name);
        customer.Attributes.Add(email);
        var workflow = (await OpenAsync(kernel, MainFile(project))).Workflow!;
        var items = kernel.Resolve<IMobileWorkflowItemManager>();
        var form = items.CreateForm(workflow, new Point(300, 0));
        kernel.Resolve<IFormManager>().SetClass(form, customer);
        var fields = kernel.Resolve<IFieldManager>();
        // Two fields are created in one section, Name then Email, and their outputs come out in
        // that order.
        var created = fields.CreateFields(form.Sections.Single(), [new ComplexAttribute { Attributes = [name] }, new ComplexAttribute { Attributes = [email] }]).ToList();
        created.ForEach(f => fields.SetHandleChange(f, true));
        var outputs = form.Outputs.ToList();

        // The fields are passed to Cut in reverse order, Email first.
        new WorkflowClipboard(items, kernel.Resolve<IMobileWorkflowRepository>(), "Paste Items").Cut([created[1], created[0]]);
        Assert.Empty(form.Outputs);
        workflow.UndoManager.Undo();

        // After undo the outputs must be back in the original Name, Email order.
        Assert.Equal(outputs, form.Outputs);
    }

    /// <summary>
    /// Moving a section down moves the outputs of its fields behind those of the fields it passes.
    /// </summary>
    [Fact]
    public async Task MovingASectionDownKeepsTheFormOutputsInFieldOrder()
    {
        using var home = new TemporaryHome();
        var (kernel, project) = await CreateProjectAsync(home.Path);
        var external = new ExternalClass { Name = "Customer" };
        var customer = new DomainClass(project.Solution) { ExternalClass = external };
        var attributes = new[] { "Name", "Email", "Phone" }.Select(n => new DomainAttribute(customer) { ExternalAttribute = new ExternalAttribute(external) { Name = n, AttributeType = ExternalAttributeType.String } }).ToList();
        attributes.ForEach(customer.Attributes.Add);
        var workflow = (await OpenAsync(kernel, MainFile(project))).Workflow!;
        var forms = kernel.Resolve<IFormManager>();
        var form = kernel.Resolve<IMobileWorkflowItemManager>().CreateForm(workflow, new Point(300, 0));
        forms.SetClass(form, customer);
        // A second section is added. The first section gets Name and Email, the second gets Phone,
        // so created is [Name, Email, Phone].
        var second = forms.CreateSection(form)!;
        var created = forms.CreateFields(form.Sections[0], attributes.Take(2).Select(a => new ComplexAttribute { Attributes = [a] }))
            .Concat(forms.CreateFields(second, [new ComplexAttribute { Attributes = [attributes[2]] }])).ToList();
        created.ForEach(f => forms.SetHandleChange(f, true));

        // Moving section 0 to index 1 puts the Phone section first.
        forms.MoveSection(form, 0, 1);

        // After the move the form outputs must equal the outputs of its fields taken in field
        // order.
        Assert.Equal(form.Fields.SelectMany(f => f.Outputs), form.Outputs);
        // Traced: the section order becomes Phone, then Name and Email, so the outputs are
        // created[2], created[0], created[1].
        Assert.Equal([created[2], created[0], created[1]], form.Outputs.Select(o => o.WorkflowItem));
    }

    [Fact]
    public async Task PicksARouteEndpointInTheRouteWizard()
    {
        using var home = new TemporaryHome();
        var (kernel, project) = await CreateProjectAsync(home.Path);
        var workflows = kernel.Resolve<IMobileWorkflowRepository>();
        // Orders is a new workflow file in the project root. The ! asserts that creation and
        // loading returned a value.
        var file = workflows.CreateWorkflowFile("Orders", project.Root)!;
        var orders = (await workflows.LoadWorkflowAsync(file))!;
        var items = kernel.Resolve<IMobileWorkflowItemManager>();
        // A Script and a Menu go into Orders. Only the Script shows up in the wizard (see the
        // check below), so the Menu fails the IActivator filter.
        var script = items.CreateScript(orders, new Point(0, 0));
        items.CreateMenu(orders, new Point(300, 0));
        workflows.SaveWorkflow(orders, file);

        // The wizard of the start route offers the items that can be started on their own.
        var page = new ChooseRoutePageViewModel(project, workflows, project.StartRoute, i => i is IActivator, () => { });
        // The page loads asynchronously, and its items can only be read after Loading completes.
        await page.Loading;

        // The first entry is an empty node, ahead of the workflows.
        Assert.IsType<EmptyNodeViewModel>(page.Items[0]);
        Assert.Equal(["Start", script.Name], page.AllItems.OfType<ItemNodeViewModel>().Select(i => i.Name));
        // The current route is selected, and choosing it again gives an equal endpoint.
        Assert.Equal(project.StartRoute, page.GetSelectedEndpoint());
        Assert.True(page.IsValid);

        // The current selection is cleared first, so that only one node is selected at a time.
        page.SelectedItems.Single().IsSelected = false;
        page.AllItems.OfType<WorkflowNodeViewModel>().Single(w => w.Name == "Orders").IsSelected = true;
        // Selecting a whole workflow node instead of an item makes the page invalid.
        Assert.False(page.IsValid);

        page.AllItems.Single(i => i.IsSelected).IsSelected = false;
        page.AllItems.Single(i => i.Name == script.Name).IsSelected = true;
        var endpoint = page.GetSelectedEndpoint()!;
        // The endpoint names the Orders workflow and the Script, with PointsToView false.
        Assert.Equal(("Orders", script.Name, false), (endpoint.WorkflowName, endpoint.ItemName, endpoint.PointsToView));
    }

    [Fact]
    public async Task EditsTheProjectSettingsAndWritesThemToTheProjectOnlyWhenApplied()
    {
        using var home = new TemporaryHome();
        var (kernel, project) = await CreateProjectAsync(home.Path);
        // Resolved with the project as an argument, so the view model is bound to this project.
        var settings = kernel.Kernel.Resolve<ProjectSettingsViewModel>(project);

        settings.Settings.ProcessName = "shop";
        settings.Settings.ContractVersion = 4;
        settings.Settings.IncrementResourcesVersionOnExport = true;
        settings.Settings.UploadDocumentTimeout = 300;
        settings.Settings.EnableAnswerLogging = true;
        settings.StartRoute.ReferencedItem = new Endpoint { WorkflowName = "Main", ItemName = "Other", PointsToView = true };
        // Edits made through the view model leave the project untouched: it still has an empty
        // process name, version 0 and the Start route.
        Assert.Equal((string.Empty, 0, "Start"), (project.ProcessName, project.ContractVersion, project.StartRoute.ItemName));

        // Apply copies the edits to the project. Saving and loading again shows that they reach
        // the project file.
        settings.Apply();
        kernel.Resolve<IProjectRepository>().SaveProject(project);
        var loaded = kernel.Resolve<IProjectRepository>().LoadProject(project.Id, project.Solution)!;

        Assert.Equal(("shop", 4, true, 300, true), (loaded.ProcessName, loaded.ContractVersion, loaded.IncrementResourcesVersionOnExport, loaded.UploadDocumentTimeout, loaded.EnableAnswerLogging));
        // The start route prints as the workflow name and the item name joined by a colon.
        Assert.Equal("Main:Other", loaded.StartRoute.ToString());
        // Settings that were not edited keep 7 and false after the round trip.
        Assert.Equal((7, false), (loaded.LoadProcessTimeout, loaded.EnableTimeLogging));
    }

    [Fact]
    public async Task SavesTheWorkflowOfTheEditorAndOpensItAgain()
    {
        using var home = new TemporaryHome();
        var (kernel, project) = await CreateProjectAsync(home.Path);
        var manager = kernel.Resolve<IEditorManagerRepository>().GetDefaultEditorManagerForFile(MainFile(project));
        var editor = await OpenAsync(kernel, MainFile(project));

        // Creating an item through its command marks the editor modified, and Save clears the
        // flag.
        var script = MobileItemCreator.Create(kernel.Resolve<IMobileWorkflowItemManager>(), MobileConstants.Commands.CreateScript, editor.Workflow!, new Point(300, 0))!;
        Assert.True(editor.IsModified);
        manager.Save(editor);
        Assert.False(editor.IsModified);

        var reopened = await OpenAsync(kernel, MainFile(project));
        // The reopened workflow must list the same items, in the same order, with equal type, Id
        // and Name.
        Assert.Equal(editor.Workflow!.AllItems.Select(i => (i.GetType(), i.Id, i.Name)), reopened.Workflow!.AllItems.Select(i => (i.GetType(), i.Id, i.Name)));
        Assert.Contains(reopened.Workflow.Items, i => i.Id == script.Id);
    }
}
