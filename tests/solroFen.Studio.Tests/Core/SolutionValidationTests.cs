/*
 * Tests the solution validator and the Tools command that triggers it. The first test adds a
 * project-type component to the kernel. That component registers a manager for ".tproj" projects
 * and an analyzer for file names. Validation then reports both the built-in project issues and the
 * issues found in the entities the manager returns. Every validation run publishes a
 * SolutionValidatedMessage through the broker, and the tests collect these messages to count runs
 * and compare issues. The second test resolves the command by id and checks that it only validates
 * and shows the error window once a solution is active. The nested project classes implement only
 * the members validation uses, and every other member throws.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.ExtensionPoints;
using solroFen.Studio.Core.Contract.Internal.Services;
using solroFen.Studio.Core.Contract.Issues;
using solroFen.Studio.Core.Contract.Issues.Import;
using solroFen.Studio.Core.Contract.Messages;
using solroFen.Studio.Core.Contract.Presentation;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Core.Entities.SolutionItems;

namespace solroFen.Studio.Tests.Core;

[Collection(nameof(TemporaryHome))]
public class SolutionValidationTests
{
    [Fact]
    public async Task RunsTheRegisteredAnalyzersOverTheSolutionAndItsProjects()
    {
        using var home = new TemporaryHome();
        // Passing the component registers its project type and analyzer next to the built-in ones.
        var services = new CoreServicesKernel(new TestProjectTypeComponent());
        var validated = new List<SolutionValidatedMessage>();
        // Each run adds one message: one after the first validation, two after the second, three
        // after ValidateProjectAsync.
        services.Resolve<IMessageBroker>().Subscribe<SolutionValidatedMessage>(validated.Add);
        var validator = services.Resolve<ISolutionValidator>();

        var solution = new Solution(Path.Combine(home.Path, "Shop", "Shop.wfs"), "Shop", new Workspace());
        // The ".tproj" extension matches TestProjectManager.FileExtension, which makes that
        // manager supply this project's entities.
        var project = new Project(Path.Combine("App", "App.tproj"), "App", solution) { ExportDirectory = "export" };
        // A name without a space and a plain export directory make the first run produce no
        // issues.
        project.Root.Add(new FileAsset("Main.mwf", "Main.mwf", project));
        solution.Add(project);

        Assert.Empty(await validator.ValidateSolutionAsync(solution));
        Assert.Empty(Assert.Single(validated).Issues);

        // The '#' and '*' characters make STD0004 report a warning on ExportDirectory.
        project.ExportDirectory = "exp#ort*";
        // The space in this name triggers TST0001.
        var file = new FileAsset("My Flow.mwf", "My Flow.mwf", project);
        project.Root.Add(file);

        var issues = (await validator.ValidateSolutionAsync(solution)).ToList();

        // Exactly one issue per broken rule is expected; the other entities add none.
        Assert.Equal(2, issues.Count);
        var exportDirectory = issues.Single(i => i.Analyzer.Id == "STD0004");
        Assert.Equal(Severity.Warning, exportDirectory.Analyzer.Severity);
        Assert.Same(project, exportDirectory.Target);
        Assert.Equal(nameof(Project.ExportDirectory), exportDirectory.Analyzer.PropertyName);
        Assert.Equal("Your project's export directory must not contain special characters.", exportDirectory.Message);
        // The file came from the project type's manager, not from the solution itself.
        var fileName = issues.Single(i => i.Analyzer.Id == "TST0001");
        Assert.Equal(Severity.Error, fileName.Analyzer.Severity);
        Assert.Same(file, fileName.Target);
        Assert.Equal("'My Flow.mwf' contains a space.", fileName.Message);
        // The second published message carries the same issues the call returned.
        Assert.Equal(issues, validated[1].Issues);

        // A single project gives the same issues and reports them as well.
        Assert.Equal(issues.Select(i => (i.Analyzer.Id, i.Target)), (await validator.ValidateProjectAsync(project)).Select(i => (i.Analyzer.Id, i.Target)));
        // Validating a single project also publishes a message, which makes the third entry.
        Assert.Equal(3, validated.Count);
    }

    /// <summary>
    /// The Tools command validates the active solution and then shows the error window; without a
    /// solution it does neither.
    /// </summary>
    [Fact]
    public async Task TheValidateCommandValidatesTheActiveSolutionAndShowsTheErrorWindow()
    {
        using var home = new TemporaryHome();
        var services = new CoreServicesKernel();
        var validated = new List<SolutionValidatedMessage>();
        services.Resolve<IMessageBroker>().Subscribe<SolutionValidatedMessage>(validated.Add);
        // GetCommand can return null, so the test asserts the id is registered by using it at
        // once.
        var command = services.Resolve<solroFen.Studio.Core.Contract.Commands.ICommandManager>().GetCommand("Pit.Studio.ValidateSolution")!;

        // With no active solution, the command publishes nothing.
        command.Execute();
        Assert.Empty(validated);

        // The file storage watches the projects of the active solution, so the folder exists.
        Directory.CreateDirectory(Path.Combine(home.Path, "Shop", "App"));
        var workspace = services.Resolve<Workspace>();
        workspace.ActiveSolution = new Solution(Path.Combine(home.Path, "Shop", "Shop.wfs"), "Shop", workspace);
        // The '<' character gives STD0004 as the only issue for this solution.
        workspace.ActiveSolution.Add(new Project(Path.Combine("App", "App.tproj"), "App", workspace.ActiveSolution) { ExportDirectory = "a<b" });
        command.Execute();

        // The window appears after the command finishes its work, so the test awaits it; WaitAsync
        // bounds that wait at ten seconds, so a hang fails the test instead of blocking it.
        Assert.Equal("Pit.Studio.ErrorWindow", await services.WindowPresenter.FirstShown.WaitAsync(TimeSpan.FromSeconds(10)));
        Assert.Equal("STD0004", Assert.Single(Assert.Single(validated).Issues).Analyzer.Id);
    }

    /// <summary>
    /// Test stand-in for a project type (the mobile and web project issues bring the real ones),
    /// with one analyzer of its own.
    /// </summary>
    private class TestProjectTypeComponent : IComponent, IProjectContributor, IAnalyzerContributor
    {
        /// <summary>
        /// The same instance is registered and later unregistered through its Id.
        /// </summary>
        private readonly FileNameAnalyzer _analyzer = new();

        public string Name => "Test.ProjectType";

        /// <summary>
        /// The manager and presenter share the key "Test.Project", and UnregisterProjects removes
        /// them by that key.
        /// </summary>
        public void RegisterProjects(IProjectRegistry registry) => registry.RegisterProject<TestProjectManager, TestProjectPresenter>("Test.Project");

        public void UnregisterProjects(IProjectRegistry registry) => registry.UnregisterProject("Test.Project");

        public void RegisterAnalyzers(IAnalyzerRegistry registry) => registry.RegisterAnalyzer(_analyzer);

        public void UnregisterAnalyzers(IAnalyzerRegistry registry) => registry.UnregisterAnalyzer(_analyzer.Id);
    }

    private class FileNameAnalyzer : Analyzer<FileAsset>
    {
        public override string Id => "TST0001";

        public override Severity Severity => Severity.Error;

        /// <summary>
        /// The analyzer flags any name that contains a space: "My Flow.mwf" gives "'My Flow.mwf'
        /// contains a space.", while "Main.mwf" gives ValidResult.
        /// </summary>
        protected override Task<ValidationResult> EvaluateAsync(FileAsset target, EntityCache context) =>
            Task.FromResult(target.Name.Contains(' ') ? new ValidationResult { Message = $"'{target.Name}' contains a space." } : ValidationResult.ValidResult);
    }

    /// <summary>
    /// Its project's entities are the project's files and folders.
    /// </summary>
    private class TestProjectManager : IProjectManager
    {
        public string FileExtension => ".tproj";

        /// <summary>
        /// The items are copied into an array when the call runs, so later additions are not in
        /// that result.
        /// </summary>
        public Task<IEnumerable<Entity>> GetAllProjectEntitiesAsync(Project project) => Task.FromResult<IEnumerable<Entity>>([.. project.AllItems]);

        public object[] CreateProjectWizardPages() => throw new NotSupportedException();
        public ProjectCreationResult PrepareCreationResult(object[] pages) => throw new NotSupportedException();
        public Task<Project> CreateProjectAsync(ProjectCreationResult result, Solution solution) => throw new NotSupportedException();
        public Project LoadProject(string id, Solution solution) => throw new NotSupportedException();
        public void SaveProject(Project project) => throw new NotSupportedException();
        public Task<IEnumerable<ExportIssue>> ExportProjectAsync(Project project) => throw new NotSupportedException();
        public Task<ImportProjectResult> ImportProjectAsync(ImportProjectRequest request, CancellationToken token, IProgress<double> progress = null!) => throw new NotSupportedException();
        /// <summary>
        /// This member returns false, so validation finds nothing to upgrade; the throwing members
        /// are never reached here.
        /// </summary>
        public bool NeedsUpgrade(Project project) => false;
        public void MigrateProject(FaultyProject project) => throw new NotSupportedException();
    }

    /// <summary>
    /// The presenter gives only names and the ".tproj" extension, which matches the manager's.
    /// </summary>
    private class TestProjectPresenter : IProjectPresenter
    {
        public string ShortName => "Test";
        public string Name => "Test project";
        public string Description => string.Empty;
        public string SourceFolderName => string.Empty;
        public string Icon => string.Empty;
        public string FileExtension => ".tproj";
        public void ShowProjectSettingsWindow(Project project) => throw new NotSupportedException();
        public object GetProjectViewModelForProject(Project project) => throw new NotSupportedException();
    }
}
