using solroFen.Studio.Core.Commanding;
using solroFen.Studio.Core.Components;
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.FileSystem;
using solroFen.Studio.Core.Contract.Internal;
using solroFen.Studio.Core.Contract.Internal.Presentation;
using solroFen.Studio.Core.Contract.Internal.Services;
using solroFen.Studio.Core.Contract.Presentation;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.DependencyInjection.Microsoft;
using solroFen.Studio.Core.Editors;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Core.FileStorage;
using solroFen.Studio.Core.FileStorage.Observer;
using solroFen.Studio.Core.Messaging;
using solroFen.Studio.Core.ProjectManagement;
using solroFen.Studio.Core.Settings;
using solroFen.Studio.Core.SolutionExplorer;

namespace solroFen.Studio.Tests.Core;

/// <summary>
/// The core services with the solution routines, as the program registers them; the WPF shell
/// (platform, explorer presenter, dialogs) is stood in. The file watcher's changes wait in the
/// queued platform.
/// </summary>
internal static class SolutionServicesKernel
{
    public static IApplicationKernel Build(params IComponent[] testComponents)
    {
        var shell = new SolutionExplorerStandIn();
        var registry = new MicrosoftServiceRegistry();
        IgnoringRegistries.RegisterAll(registry);
        var manager = new ComponentManager(registry);
        var fileStorage = new FileStorageComponent();
        IComponent[] components = [new InternalContractComponent(), new CommandingComponent(), new MessagingComponent(),
            new SettingsComponent(), new EditorsComponent(), new ProjectManagementComponent(), fileStorage, .. testComponents];
        foreach (var component in components)
        {
            manager.AddComponent(component);
            manager.RegisterServices(component);
        }
        SolutionRoutinesRegistration.Register(registry);
        registry.RegisterService<IPlatform>(new QueuedPlatform());
        registry.RegisterService<ISolutionItemPresenter>(shell);
        registry.RegisterService<IFileSystemDialogPresenter>(shell);
        registry.RegisterService<IDeletionConfirmationPresenter>(shell);
        registry.RegisterService<IDialogPresenter>(shell);
        registry.RegisterService<IDocumentPresenter>(shell);
        var kernel = registry.BuildDependencyGraph();
        fileStorage.Initialize(kernel.Resolve<SolutionObserver>());
        manager.RegisterContributionPoints(kernel);
        return kernel;
    }
}

/// <summary>
/// What a drop (or a paste) in the solution explorer does: the explorer hands the dropped paths and
/// the target node's item to its <see cref="Mover"/> (registered by the explorer's component, whose
/// registrations name WPF types and so cannot run here).
/// </summary>
[Collection(nameof(TemporaryHome))]
public class SolutionExplorerMoverTests
{
    [Fact]
    public async Task MovesADroppedFileIntoTheTargetFolderRefusesAFolderIntoItselfAndCopiesAnOutsideFile()
    {
        using var home = new TemporaryHome();
        var kernel = SolutionServicesKernel.Build();

        // A project with a folder "Docs" and a file "Readme.txt" at its root.
        var root = Path.Combine(home.Path, "Demo");
        var projectDirectory = Path.Combine(root, "App");
        Directory.CreateDirectory(Path.Combine(projectDirectory, "Docs"));
        File.WriteAllText(Path.Combine(projectDirectory, "Readme.txt"), "read me");
        var workspace = kernel.Resolve<Workspace>();
        var solution = new Solution(Path.Combine(root, "Demo.wfs"), "Demo", workspace);
        var project = new Project(Path.Combine("App", "App.tproj"), "App", solution);
        var docs = new FolderAsset("Docs", "Docs", project);
        var readme = new FileAsset("Readme.txt", "Readme.txt", project);
        project.Root.AddRange([docs, readme]);
        solution.Projects.Add(project);
        workspace.ActiveSolution = solution;
        var fileSystem = kernel.Resolve<IFileSystem>();
        var mover = kernel.Resolve<Mover>();

        // The file dropped on the folder moves into it, on disk and in the asset tree.
        Assert.True(await mover.MoveAssetsAsync([fileSystem.GetAbsolutePath(readme)], docs));
        Assert.Equal([docs], project.Root.Assets);
        Assert.Equal([readme], docs.Assets);
        Assert.True(File.Exists(Path.Combine(projectDirectory, "Docs", "Readme.txt")));

        // A folder dropped on itself, or a file on the folder it is in, stays where it is.
        Assert.False(await mover.MoveAssetsAsync([fileSystem.GetAbsolutePath(docs)], docs));
        Assert.False(await mover.MoveAssetsAsync([fileSystem.GetAbsolutePath(readme)], readme));
        Assert.Equal([readme], docs.Assets);

        // A file from outside the solution dropped on a file is copied into that file's folder.
        var outside = Path.Combine(home.Path, "Notes.txt");
        File.WriteAllText(outside, "notes");
        Assert.True(await mover.CopyAssetsAsync([outside], readme));
        Assert.True(File.Exists(outside));
        Assert.Equal("notes", File.ReadAllText(Path.Combine(projectDirectory, "Docs", "Notes.txt")));
    }
}
