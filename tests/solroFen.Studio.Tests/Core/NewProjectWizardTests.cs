using solroFen.Studio.Core.Contract.FileSystem;
using solroFen.Studio.Core.Contract.Internal.Services;
using solroFen.Studio.Core.Contract.Presentation;
using solroFen.Studio.Core.Contract.Repositories;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.FileSystemControls;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Tests.Mobile;

namespace solroFen.Studio.Tests.Core;

/// <summary>
/// The page of the new-project wizards (the wizard windows and pages themselves are WPF): it
/// offers the registered project types, proposes a free name, refuses an empty, invalid or taken
/// name, and what it holds is the result the wizard hands to the project manager.
/// </summary>
[Collection(nameof(TemporaryHome))]
public class NewProjectWizardTests
{
    [Fact]
    public async Task RefusesAnEmptyInvalidOrTakenNameAndCreatesTheProjectItNames()
    {
        using var home = new TemporaryHome();
        var kernel = new MobileServicesKernel();
        var solution = kernel.Resolve<ISolutionRepository>().CreateSolution("Shop", home.Path);
        kernel.Resolve<Workspace>().ActiveSolution = solution;
        Directory.CreateDirectory(Path.Combine(home.Path, "Shop", "Project1"));

        var page = new AddNewProjectPageViewModel(kernel.Resolve<IFileSystemValidator>(), kernel.Resolve<INameGenerator>(),
            kernel.Resolve<IProjectRegistryInternal>(), solution);

        // The mobile type is offered and preselected; the proposed name skips the taken folder.
        Assert.Equal(".pmproj", page.SelectedProject.Manager.FileExtension);
        Assert.Equal(Path.Combine(home.Path, "Shop"), page.Location);
        Assert.Equal("Project2", page.ProjectName);
        Assert.True(page.IsValid);

        page.ProjectName = "";
        Assert.False(page.IsValid);
        Assert.NotNull(page[nameof(page.ProjectName)]);
        page.ProjectName = "Shop?";
        Assert.False(page.IsValid);
        page.Location = "";
        page.ProjectName = "App";
        Assert.False(page.IsValid);
        Assert.NotNull(page[nameof(page.Location)]);
        page.Location = Path.Combine(home.Path, "Shop");
        Assert.True(page.IsValid);
        Assert.Null(page[nameof(page.ProjectName)]);

        // The wizard's result: the trimmed name, the location and the manager of the selected type.
        var result = new ProjectCreationResult { Name = page.ProjectName.Trim(), Location = page.Location, ProjectManager = page.SelectedProject.Manager };
        var project = await result.ProjectManager.CreateProjectAsync(result, solution);

        Assert.IsType<MobileProject>(project);
        Assert.True(File.Exists(Path.Combine(home.Path, "Shop", "App", "App.pmproj")));

        // The name of a project that exists now is refused.
        page.ProjectName = "App";
        Assert.False(page.IsValid);
    }
}
