/*
 * Exercises the solution item routines against real directories under a temporary home. Folders
 * and files are created, renamed, moved, copied and deleted through ISolutionItemManager and
 * IExistingItemCreator, and each step is checked both on disk and in the project's asset tree. The
 * first test wires the kernel by hand with a QueuedPlatform it keeps, so file-watcher changes stay
 * queued until RunUntil or RunPending processes them; the second uses
 * SolutionServicesKernel.Build. Both register TestProjectComponent so the .tproj project type is
 * known. Both also build the solution in memory and make it the workspace's active solution before
 * calling any routine.
 */
using solroFen.Studio.Core.Commanding;
using solroFen.Studio.Core.Components;
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.ExtensionPoints;
using solroFen.Studio.Core.Contract.Internal;
using solroFen.Studio.Core.Contract.Internal.Presentation;
using solroFen.Studio.Core.Contract.Internal.Services;
using solroFen.Studio.Core.Contract.Issues.Import;
using solroFen.Studio.Core.Contract.Presentation;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.DependencyInjection.Microsoft;
using solroFen.Studio.Core.Editors;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Core.FileStorage;
using solroFen.Studio.Core.FileStorage.Observer;
using solroFen.Studio.Core.Messaging;
using solroFen.Studio.Core.ProjectManagement;
using solroFen.Studio.Core.Settings;

namespace solroFen.Studio.Tests.Core;

[Collection(nameof(TemporaryHome))]
public class SolutionItemRoutinesTests
{
    /// <summary>
    /// Test stand-in for a project type (the mobile and web types come with their own issues): only
    /// the file extension is asked for here.
    /// </summary>
    private class TestProjectManager : IProjectManager
    {
        /// <summary>
        /// Only FileExtension and NeedsUpgrade return values; every other member throws
        /// NotSupportedException, so an unexpected load, save, import or export fails the test.
        /// </summary>
        public string FileExtension => ".tproj";
        public object[] CreateProjectWizardPages() => throw new NotSupportedException();
        public ProjectCreationResult PrepareCreationResult(object[] pages) => throw new NotSupportedException();
        public Task<Project> CreateProjectAsync(ProjectCreationResult result, Solution solution) => throw new NotSupportedException();
        public Project LoadProject(string id, Solution solution) => throw new NotSupportedException();
        public void SaveProject(Project project) => throw new NotSupportedException();
        public Task<IEnumerable<ExportIssue>> ExportProjectAsync(Project project) => throw new NotSupportedException();
        public Task<ImportProjectResult> ImportProjectAsync(ImportProjectRequest request, CancellationToken token, IProgress<double>? progress = null) => throw new NotSupportedException();
        public Task<IEnumerable<Entity>> GetAllProjectEntitiesAsync(Project project) => throw new NotSupportedException();
        public bool NeedsUpgrade(Project project) => false;
        public void MigrateProject(FaultyProject project) => throw new NotSupportedException();
    }

    private class TestProjectPresenter : IProjectPresenter
    {
        public string ShortName => "Test";
        public string Name => "Test project";
        public string Description => string.Empty;
        public string SourceFolderName => string.Empty;
        public string Icon => string.Empty;
        /// <summary>
        /// Matches TestProjectManager's .tproj extension, which is also the extension of the
        /// App.tproj file the first test writes.
        /// </summary>
        public string FileExtension => ".tproj";
        public void ShowProjectSettingsWindow(Project project) { }
        /// <summary>
        /// The project itself serves as its view model.
        /// </summary>
        public object GetProjectViewModelForProject(Project project) => project;
    }

    /// <summary>
    /// Contributes the test project type as the project components do.
    /// </summary>
    private class TestProjectComponent : IComponent, IProjectContributor
    {
        public string Name => "Test.Projects";
        /// <summary>
        /// Registers the manager and presenter under the id Test.Project; UnregisterProjects
        /// removes the same id.
        /// </summary>
        public void RegisterProjects(IProjectRegistry registry) => registry.RegisterProject<TestProjectManager, TestProjectPresenter>("Test.Project");
        public void UnregisterProjects(IProjectRegistry registry) => registry.UnregisterProject("Test.Project");
    }

    [Fact]
    public async Task AddsRenamesMovesCopiesAndDeletesAFolderAndAFileOnDiskAndInTheAssetTree()
    {
        using var home = new TemporaryHome();
        // Kept in a local so the test can drain its queue of file-watcher work with RunUntil and
        // RunPending.
        var platform = new QueuedPlatform();
        var shell = new SolutionExplorerStandIn();
        var registry = new MicrosoftServiceRegistry();
        IgnoringRegistries.RegisterAll(registry);
        var manager = new ComponentManager(registry);
        var fileStorage = new FileStorageComponent();
        // The same component set as SolutionServicesKernel.Build plus TestProjectComponent, wired
        // inline so that the QueuedPlatform instance stays reachable.
        IComponent[] components = [new InternalContractComponent(), new CommandingComponent(), new MessagingComponent(),
            new SettingsComponent(), new EditorsComponent(), new ProjectManagementComponent(), fileStorage, new TestProjectComponent()];
        foreach (var component in components)
        {
            manager.AddComponent(component);
            manager.RegisterServices(component);
        }
        SolutionRoutinesRegistration.Register(registry);
        registry.RegisterService<IPlatform>(platform);
        // One SolutionExplorerStandIn answers all the shell contracts; the test scripts the
        // explorer's choices through its AddTarget and PickedFile.
        registry.RegisterService<ISolutionItemPresenter>(shell);
        registry.RegisterService<IFileSystemDialogPresenter>(shell);
        registry.RegisterService<IDeletionConfirmationPresenter>(shell);
        registry.RegisterService<IDialogPresenter>(shell);
        registry.RegisterService<IDocumentPresenter>(shell);
        var kernel = registry.BuildDependencyGraph();
        // Initialize needs the SolutionObserver from the built kernel, so it runs after
        // BuildDependencyGraph; contribution points, including the test project type, are
        // registered last.
        fileStorage.Initialize(kernel.Resolve<SolutionObserver>());
        manager.RegisterContributionPoints(kernel);

        // A solution with one project of the test type, open in the workspace.
        var root = Path.Combine(home.Path, "Demo");
        Directory.CreateDirectory(Path.Combine(root, "App"));
        // The project file is written where the project id App/App.tproj points, relative to the
        // solution's folder.
        File.WriteAllText(Path.Combine(root, "App", "App.tproj"), "{}");
        var source = Path.Combine(home.Path, "Notes.txt");
        File.WriteAllText(source, "notes");
        var workspace = kernel.Resolve<Workspace>();
        var solution = new Solution(Path.Combine(root, "Demo.wfs"), "Demo", workspace);
        var project = new Project(Path.Combine("App", "App.tproj"), "App", solution);
        solution.Projects.Add(project);
        workspace.ActiveSolution = solution;
        var projectDirectory = Path.Combine(root, "App");
        var items = kernel.Resolve<ISolutionItemManager>();

        // New folder under the add target.
        shell.AddTarget = project.Root;
        // With the add target at the project root, the new folder gets the default name and lands
        // on disk and in the tree at once, with no watcher round trip.
        var folder = items.CreateFolder()!;
        Assert.Equal("New Folder", folder.Name);
        Assert.True(Directory.Exists(Path.Combine(projectDirectory, "New Folder")));
        Assert.Equal([folder], project.Root.Items);

        // An existing file is copied in; the file watcher puts it into the tree.
        shell.PickedFile = source;
        // The picked file is copied into the project directory; unlike CreateFolder, its tree
        // entry arrives only through the file watcher, hence the RunUntil below.
        kernel.Resolve<IExistingItemCreator>().AddExistingItem();
        Assert.True(File.Exists(Path.Combine(projectDirectory, "Notes.txt")));
        // Assert.True fails if the queued watcher work never adds the file to the root.
        Assert.True(platform.RunUntil(() => project.Root.Items.OfType<FileAsset>().Any()));
        var file = project.Root.Items.OfType<FileAsset>().Single();
        Assert.Equal("Notes.txt", file.Id);

        // Rename both.
        Assert.True(items.Rename(folder, "Docs"));
        Assert.True(items.Rename(file, "Readme.txt"));
        Assert.Equal(("Docs", "Docs"), (folder.Id, folder.Name));
        Assert.Equal(("Readme.txt", "Readme.txt"), (file.Id, file.Name));
        Assert.True(Directory.Exists(Path.Combine(projectDirectory, "Docs")));
        Assert.False(Directory.Exists(Path.Combine(projectDirectory, "New Folder")));
        Assert.True(File.Exists(Path.Combine(projectDirectory, "Readme.txt")));
        // A name made only of whitespace is refused with false.
        Assert.False(items.Rename(file, " "));

        // Move the file into the folder.
        Assert.True(await items.MoveAsync([file.Id], folder));
        Assert.Equal([folder], project.Root.Items);
        Assert.Equal([file], folder.Items);
        Assert.Equal(Path.Combine("Docs", "Readme.txt"), file.Id);
        Assert.True(File.Exists(Path.Combine(projectDirectory, "Docs", "Readme.txt")));
        Assert.False(File.Exists(Path.Combine(projectDirectory, "Readme.txt")));

        // Copy the folder beside itself: the copy gets the " - Copy" name, with the file inside.
        Assert.True(items.Copy([folder.Id], project.Root));
        var copy = project.Root.Items.OfType<FolderAsset>().Single(f => f != folder);
        Assert.Equal("Docs - Copy", copy.Name);
        Assert.Equal([Path.Combine("Docs - Copy", "Readme.txt")], copy.Items.Select(i => i.Id));
        Assert.True(File.Exists(Path.Combine(projectDirectory, "Docs - Copy", "Readme.txt")));

        // Delete the copy, then the file.
        Assert.True(await items.RemoveSolutionItemsAsync([copy]));
        Assert.Equal([folder], project.Root.Items);
        Assert.False(Directory.Exists(Path.Combine(projectDirectory, "Docs - Copy")));
        Assert.True(await items.RemoveSolutionItemsAsync([file]));
        Assert.Empty(folder.Items);
        Assert.False(File.Exists(Path.Combine(projectDirectory, "Docs", "Readme.txt")));

        // The watcher's late events for all of this change nothing in the tree.
        Thread.Sleep(300);
        platform.RunPending();
        Assert.Equal([folder], project.Root.Items);
        Assert.Empty(folder.Items);
        workspace.ActiveSolution = null;
    }

    [Fact]
    public async Task RenamingAndMovingAFolderRewritesTheIdsOfItsContentOnlyAtTheStart()
    {
        using var home = new TemporaryHome();
        var kernel = SolutionServicesKernel.Build(new TestProjectComponent());

        // A project with "Docs/Old Docs/a.txt" and a folder "Archive".
        var root = Path.Combine(home.Path, "Demo");
        var projectDirectory = Path.Combine(root, "App");
        Directory.CreateDirectory(Path.Combine(projectDirectory, "Docs", "Old Docs"));
        Directory.CreateDirectory(Path.Combine(projectDirectory, "Archive"));
        File.WriteAllText(Path.Combine(projectDirectory, "Docs", "Old Docs", "a.txt"), "a");
        var workspace = kernel.Resolve<Workspace>();
        var solution = new Solution(Path.Combine(root, "Demo.wfs"), "Demo", workspace);
        var project = new Project(Path.Combine("App", "App.tproj"), "App", solution);
        var docs = new FolderAsset("Docs", "Docs", project);
        // Ids are paths relative to the project, built with Path.Combine so the separators match
        // the platform.
        var oldDocs = new FolderAsset(Path.Combine("Docs", "Old Docs"), "Old Docs", project);
        var file = new FileAsset(Path.Combine("Docs", "Old Docs", "a.txt"), "a.txt", project);
        var archive = new FolderAsset("Archive", "Archive", project);
        oldDocs.Add(file);
        docs.Add(oldDocs);
        project.Root.AddRange([docs, archive]);
        solution.Projects.Add(project);
        workspace.ActiveSolution = solution;
        var items = kernel.Resolve<ISolutionItemManager>();

        // Renamed to "Old": only the leading "Docs" of the ids changes.
        Assert.True(items.Rename(docs, "Old"));
        // AllItems lists the folder's descendants, not the folder itself.
        Assert.Equal([Path.Combine("Old", "Old Docs"), Path.Combine("Old", "Old Docs", "a.txt")], docs.AllItems.Select(i => i.Id));

        // Moved into "Archive": the ids get the new place in front, as the files on disk do.
        Assert.True(await items.MoveAsync([docs.Id], archive));
        Assert.Equal([Path.Combine("Archive", "Old", "Old Docs"), Path.Combine("Archive", "Old", "Old Docs", "a.txt")], docs.AllItems.Select(i => i.Id));
        // file.Id is a project-relative path, so joining it to the project directory finds the
        // moved file on disk.
        Assert.True(File.Exists(Path.Combine(projectDirectory, file.Id)));
        workspace.ActiveSolution = null;
    }
}
