/*
 * Checks shell services that run without WPF by building small dependency graphs with
 * MicrosoftServiceRegistry, where scripted fakes handle dialogs, exit, licence, documents and
 * import, and then asserting on what those fakes recorded. The licence tests share
 * BuildLockerKernel. In that graph, LicenceManagerStandIn calls back into the resolved
 * ApplicationLocker after each refusal, so the counts of dialogs, attempts and exits show how
 * locking, retrying and exiting interleave. The what's-new tests rebuild the kernel to act as a
 * restart, so only saved settings carry state between builds. Joining the TemporaryHome collection
 * makes xUnit run this class one test at a time with every other class in that collection, not in
 * parallel.
 */
using solroFen.Studio.Core.Commanding;
using solroFen.Studio.Core.Components;
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.ExtensionPoints;
using solroFen.Studio.Core.Contract.Internal.Presentation;
using solroFen.Studio.Core.Contract.Internal.Repositories;
using solroFen.Studio.Core.Contract.Internal.Services;
using solroFen.Studio.Core.Contract.Issues.Import;
using solroFen.Studio.Core.Contract.Presentation;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.DependencyInjection.Microsoft;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Core.Licensing;
using solroFen.Studio.Core.Settings;
using solroFen.Studio.Core.Shell;
using solroFen.Studio.Core.Shell.Options;
using solroFen.Studio.Core.Shell.Properties;
using solroFen.Studio.Core.Shell.WhatsNew;
using solroFen.Studio.Core.Shell.Wizards;
using solroFen.Studio.Core.Start;
using solroFen.Studio.Core.Start.Results;
using System.Reflection;

namespace solroFen.Studio.Tests.Core;

/// <summary>
/// The shell's services that run without WPF: the locked application, the what's-new document,
/// the options pages, the exception window and the import pages of the start window.
/// </summary>
[Collection(nameof(TemporaryHome))]
public class ShellTests
{
    [Fact]
    public void ARefusedLicenceLocksTheApplicationUntilARetryGetsOne()
    {
        // Two Primary answers, one for each refused attempt before the third attempt is granted; a
        // third dialog would read past the array and throw IndexOutOfRangeException.
        var dialogs = new ScriptedDialogPresenter(ContentDialogResult.Primary, ContentDialogResult.Primary);
        var exit = new CountingExitRoutine();
        var kernel = BuildLockerKernel(dialogs, exit, grantedFromAttempt: 3);
        var licenceManager = kernel.Resolve<ILicenseManager>();

        // The first check is refused and locks; the first retry is refused too (its own lock call
        // returns at once), the second retry gets the licence.
        Assert.True(licenceManager.UpdateLicense());

        // Trace: attempt 1 is refused and shows dialog 1, attempt 2 is refused and shows dialog 2,
        // and attempt 3 succeeds without a dialog, which gives two dialogs, three attempts and no
        // forced exit.
        Assert.Equal(2, dialogs.Shown);
        Assert.Equal(3, ((LicenceManagerStandIn)licenceManager).Attempts);
        Assert.Equal(0, exit.Exits);
    }

    [Fact]
    public void ClosingTheLockDialogExitsTheApplication()
    {
        // The single None answer is the closed dialog of the test name, and int.MaxValue below
        // keeps every attempt refused.
        var dialogs = new ScriptedDialogPresenter(ContentDialogResult.None);
        var exit = new CountingExitRoutine();
        var kernel = BuildLockerKernel(dialogs, exit, grantedFromAttempt: int.MaxValue);

        Assert.False(kernel.Resolve<ILicenseManager>().UpdateLicense());

        // One dialog and one forced exit: after the close, no further licence attempt is made that
        // could show another dialog.
        Assert.Equal(1, dialogs.Shown);
        Assert.Equal(1, exit.Exits);
    }

    [Fact]
    public void WithoutTheLicenceLibraryTheStudioStartsLockedBehindTheDialog()
    {
        var dialogs = new ScriptedDialogPresenter(ContentDialogResult.None);
        var exit = new CountingExitRoutine();
        // Here the real LicensingComponent supplies ILicenseManager instead of
        // LicenceManagerStandIn, next to the same scripted dialog and exit counter.
        var registry = new MicrosoftServiceRegistry();
        new LicensingComponent().RegisterServices(registry);
        registry.RegisterService<IPlatform>(new InlinePlatform());
        registry.RegisterService<ILogger>(new ListLogger());
        registry.RegisterService<IDialogPresenter>(dialogs);
        registry.RegisterService<IExitRoutine>(exit);
        registry.RegisterService<IApplicationLocker, ApplicationLocker>();
        var kernel = registry.BuildDependencyGraph();

        // There is no pitlock.dll here: the checker is still made, and its check is refused.
        Assert.False(kernel.Resolve<ILicenseManager>().UpdateLicense());

        Assert.Equal(1, dialogs.Shown);
        Assert.Equal(1, exit.Exits);
    }

    [Fact]
    public void OnStartTheMostRecentSolutionIsTheOneOpenedLast()
    {
        // History.Default is shared by the whole process, so the previous list is saved here and
        // put back in finally, whatever the assertions do.
        var history = History.Default.SolutionHistory;
        try
        {
            // Last.wfs sits in the middle of the list but has the newest time, so the expected
            // result depends on the timestamps and not on list order.
            History.Default.SolutionHistory = [new HistoryItem("Old.wfs", DateTime.Now.AddDays(-2), false), new HistoryItem("Last.wfs", DateTime.Now, false), new HistoryItem("Other.wfs", DateTime.Now.AddDays(-1), false)];
            // Only the logger is given; the test relies on the reflected method not using the null
            // dependencies.
            var routine = new StartRoutine(null!, null!, null!, null!, new ListLogger(), null!, null!);

            // The method is private, so it is found by name through reflection; if it were
            // renamed, GetMethod would return null and the null-forgiving operator would turn that
            // into a NullReferenceException.
            var result = typeof(StartRoutine).GetMethod("GetMostRecentSolutionResult", BindingFlags.NonPublic | BindingFlags.Instance)!.Invoke(routine, null);

            Assert.Equal("Last.wfs", Assert.IsType<OpenResult>(result).SolutionId);
        }
        finally
        {
            History.Default.SolutionHistory = history;
        }
    }

    [Fact]
    public void TheWhatsNewDocumentOpensOnceForEachVersion()
    {
        using var home = new TemporaryHome();
        // Checks the precondition that the document file exists, so a missing file fails here
        // rather than in the counts below.
        Assert.True(File.Exists(WhatsNewOpener.DocumentPath));
        var documents = new RecordingDocumentPresenter();

        // Two calls on the same kernel show the document once, because the second call sees the
        // version recorded by the first.
        var kernel = BuildWhatsNewKernel(documents);
        kernel.Resolve<IWhatsNew>().OpenWhatsNewDocumentIfNewVersionDetected();
        kernel.Resolve<IWhatsNew>().OpenWhatsNewDocumentIfNewVersionDetected();
        Assert.Equal([WhatsNewOpener.DocumentId], documents.Shown);

        // After a restart the version is known already.
        BuildWhatsNewKernel(documents).Resolve<IWhatsNew>().OpenWhatsNewDocumentIfNewVersionDetected();
        // A freshly built kernel reads the stored version and adds nothing; the settings provider
        // is the only thing that carries state between builds.
        Assert.Single(documents.Shown);

        // It was shown for an older version only: this one is new.
        kernel.Resolve<ISettingsProvider>().SaveSetting("WhatsNew.LastShownVersion", "0.0.0.1");
        // Storing an older version under WhatsNew.LastShownVersion makes the next kernel open the
        // document again, which brings the count to two.
        BuildWhatsNewKernel(documents).Resolve<IWhatsNew>().OpenWhatsNewDocumentIfNewVersionDetected();
        Assert.Equal(2, documents.Shown.Count);
    }

    [Fact]
    public void TheOptionsWindowShowsThePagesByPriorityAndOpensOnTheAskedOne()
    {
        using var home = new TemporaryHome();
        var registry = new MicrosoftServiceRegistry();
        var manager = new ComponentManager(registry);
        IgnoringRegistries.RegisterAll(registry);
        // Components are added and register their services one at a time before the kernel exists;
        // their contributions are applied only after the kernel is built.
        IComponent[] components = [new CommandingComponent(), new SettingsComponent(), new OptionsComponent()];
        foreach (var component in components)
        {
            manager.AddComponent(component);
            manager.RegisterServices(component);
        }
        registry.RegisterService<IPlatform>(new InlinePlatform());
        // As the bootstrapper registers them: one options manager for both contracts.
        registry.RegisterService<IOptionsRegistry, OptionsManager>();
        registry.RegisterService<ISettingsPresenter, OptionsManager>();
        var kernel = registry.BuildDependencyGraph();
        manager.RegisterContributionPoints(kernel);

        // Both contracts are expected to resolve to the same OptionsManager instance, which the
        // next line asserts.
        var options = Assert.IsType<OptionsManager>(kernel.Resolve<IOptionsRegistry>());
        Assert.Same(options, kernel.Resolve<ISettingsPresenter>());
        // The export page came first but has the higher priority; the repeated id replaced the
        // first web service page.
        Assert.Equal(["Pit.Studio.WebService", "Pit.Studio.Export"], options.Registrations.Select(r => r.Id));
        // Trace: Export is registered at 2000, WebService at 3000, then WebService again at 1000,
        // replacing the earlier entry; ascending priority puts WebService (1000) before Export
        // (2000), under the replacing title.
        Assert.Equal("Data source", options.Registrations.First().Title);

        // The third argument picks the page to open on, and that page reports IsCreated false
        // right after construction; passing null opens on the first registration.
        var window = new OptionsWindowViewModel(options.Registrations, kernel, "Pit.Studio.Export");
        Assert.Equal("Pit.Studio.Export", window.SelectedPage!.Id);
        Assert.False(window.SelectedPage.IsCreated);
        Assert.Equal("Pit.Studio.WebService", new OptionsWindowViewModel(options.Registrations, kernel, null).SelectedPage!.Id);

        // Unregistering OptionsComponent is expected to run its UnregisterOptions, which removes
        // both ids and leaves no registrations.
        manager.UnregisterContributionPoints(components[2]);
        Assert.Empty(options.Registrations);
    }

    [Fact]
    public void TheExceptionWindowShowsTheTypeAndMessageOfTheException()
    {
        // The log file name is passed but not asserted on.
        var viewModel = new ExceptionWindowViewModel(new InvalidOperationException("The file is locked."), "studio.log");

        Assert.Equal("Error", viewModel.Title);
        Assert.Equal("An unexpected error occurred.", viewModel.Headline);
        Assert.Equal("InvalidOperationException", viewModel.ExceptionType);
        Assert.Equal("The file is locked.", viewModel.ExceptionMessage);
    }

    [Fact]
    public async Task AnImportWithAnErrorEndsOnTheFailedPage()
    {
        // One warning and one error: the error alone decides failure, and the finished page lists
        // both issues in the order they were reported.
        var projectManager = new ImportingProjectManager(new ImportWarning("Old format"), new ImportError("No classes"));
        ImportProjectResult? failed = null;
        // Each callback fails the test if the wrong outcome is reported.
        var page = new ImportInProgressPageViewModel(_ => Assert.Fail("not a success"), result => failed = result);

        // ImportingProjectManager ignores the request's names, paths and service data; only its
        // configured issues shape the result.
        await page.ImportAsync(new ImportProjectRequest(projectManager, "Shop", "C:\\Work", "C:\\Old\\Shop", new ServiceMetaData("http://127.0.0.1:8080", "user", "secret")));

        Assert.NotNull(failed);
        var finished = new ImportFinishedPageViewModel(failed);
        Assert.Equal("Import failed", finished.Title);
        Assert.Equal("InvalidIcon", finished.Icon);
        Assert.Equal(["WarningIcon", "ErrorIcon"], finished.Issues.Select(i => i.Icon));
    }

    [Fact]
    public async Task AnImportWithWarningsOnlySucceeds()
    {
        // Warnings only and no error issue, so the success callback fires and the finished page
        // shows the warning icon.
        var projectManager = new ImportingProjectManager(new ImportWarning("Old format"));
        ImportProjectResult? succeeded = null;
        var page = new ImportInProgressPageViewModel(result => succeeded = result, _ => Assert.Fail("not a failure"));

        await page.ImportAsync(new ImportProjectRequest(projectManager, "Shop", "C:\\Work", "C:\\Old\\Shop", new ServiceMetaData("http://127.0.0.1:8080", "user", "secret")));

        Assert.NotNull(succeeded);
        var finished = new ImportFinishedPageViewModel(succeeded);
        Assert.Equal("Import succeeded", finished.Title);
        Assert.Equal("WarningIcon", finished.Icon);
    }

    /// <summary>
    /// Registers the scripted dialog, the exit counter and one LicenceManagerStandIn instance, then
    /// wires the resolved ApplicationLocker back into that instance. The wiring has to come after
    /// BuildDependencyGraph, because the locker comes from the graph. It also has to come before
    /// any UpdateLicense call, whose Locker! would otherwise throw NullReferenceException.
    /// </summary>
    private static IApplicationKernel BuildLockerKernel(ScriptedDialogPresenter dialogs, CountingExitRoutine exit, int grantedFromAttempt)
    {
        var registry = new MicrosoftServiceRegistry();
        registry.RegisterService<IDialogPresenter>(dialogs);
        registry.RegisterService<IExitRoutine>(exit);
        registry.RegisterService<ILicenseManager>(new LicenceManagerStandIn(grantedFromAttempt));
        // As the bootstrapper registers it.
        registry.RegisterService<IApplicationLocker, ApplicationLocker>();
        var kernel = registry.BuildDependencyGraph();
        ((LicenceManagerStandIn)kernel.Resolve<ILicenseManager>()).Locker = kernel.Resolve<IApplicationLocker>();
        return kernel;
    }

    /// <summary>
    /// Builds a fresh graph on each call, so between builds only what the settings component stores
    /// is shared; this is how the test acts out a restart.
    /// </summary>
    private static IApplicationKernel BuildWhatsNewKernel(IDocumentPresenter documents)
    {
        var registry = new MicrosoftServiceRegistry();
        new SettingsComponent().RegisterServices(registry);
        registry.RegisterService<IPlatform>(new InlinePlatform());
        registry.RegisterService<IDocumentPresenter>(documents);
        // As the bootstrapper registers it.
        registry.RegisterService<IWhatsNew, WhatsNewOpener>();
        return registry.BuildDependencyGraph();
    }

    /// <summary>
    /// Contributes two options pages under one id and one other page.
    /// </summary>
    private class OptionsComponent : IComponent, IOptionsContributor
    {
        public string Name => "Test.Options";

        /// <summary>
        /// Order matters: the second WebServiceForm call reuses an id, and the test expects it to
        /// replace the first entry with the title Data source and priority 1000.
        /// </summary>
        public void RegisterOptions(IOptionsRegistry registry)
        {
            registry.RegisterOptionsForm<ExportForm>("Pit.Studio.Export", "Export", 2000);
            registry.RegisterOptionsForm<WebServiceForm>("Pit.Studio.WebService", "Web service", 3000);
            registry.RegisterOptionsForm<WebServiceForm>("Pit.Studio.WebService", "Data source", 1000);
        }

        public void UnregisterOptions(IOptionsRegistry registry)
        {
            registry.UnregisterOptionsForm("Pit.Studio.Export");
            registry.UnregisterOptionsForm("Pit.Studio.WebService");
        }
    }

    private class ExportForm;

    private class WebServiceForm;

    /// <summary>
    /// Answers the dialogs in the given order.
    /// </summary>
    private class ScriptedDialogPresenter(params ContentDialogResult[] answers) : IDialogPresenter
    {
        public int Shown { get; private set; }

        public ContentDialogResult ShowContentDialog(string message, string? title = null, string? primaryText = null, string? secondaryText = null, string? closeText = null)
            => answers[Shown++];

        public string ShowSolutionSelectionDialog() => throw new NotSupportedException();

        public Task<bool?> ShowModifiedEditorsDialogAsync(IEnumerable<string> names) => throw new NotSupportedException();
    }

    private class CountingExitRoutine : IExitRoutine
    {
        public int Exits { get; private set; }

        public Task<bool> ExitAsync() => throw new NotSupportedException();

        /// <summary>
        /// ForceExit only counts calls; ExitAsync throws, so any use of the asynchronous exit path
        /// fails the test.
        /// </summary>
        public void ForceExit() => Exits++;
    }

    /// <summary>
    /// Refuses the licence until the given attempt and, like the licence checker, locks the
    /// application after each refusal.
    /// </summary>
    private class LicenceManagerStandIn(int grantedFromAttempt) : ILicenseManager
    {
        public IApplicationLocker? Locker { get; set; }

        public int Attempts { get; private set; }

        public bool HasLicense { get; private set; }

        /// <summary>
        /// Worked example with grantedFromAttempt 3: attempts 1 and 2 set HasLicense false and
        /// lock, and attempt 3 sets it true and returns without locking. With int.MaxValue, every
        /// reachable attempt is refused.
        /// </summary>
        public bool UpdateLicense()
        {
            HasLicense = ++Attempts >= grantedFromAttempt;
            if (!HasLicense)
            {
                // Called on each refusal, so a retry that starts inside the lock dialog enters the
                // locker again from within its own lock call.
                Locker!.LockApplication();
            }
            return HasLicense;
        }

        public bool ReleaseLicense() => HasLicense = false;
    }

    private class RecordingDocumentPresenter : IDocumentPresenter
    {
        public List<string> Shown { get; } = [];

        /// <summary>
        /// Records each id in call order and returns null!, so callers here get no Document.
        /// </summary>
        public Document ShowDocument(string id)
        {
            Shown.Add(id);
            return null!;
        }

        public bool OpenDocument(object documentControl) => false;

        public void ActivateDocument(Document document) { }

        public void CloseDocument(Document document) { }

        public Document GetLastFocusedDocument() => null!;
    }

    /// <summary>
    /// Imports a project with the given issues, reporting progress on the way.
    /// </summary>
    private class ImportingProjectManager(params ImportIssue[] issues) : IProjectManager
    {
        public string FileExtension => ".test";

        /// <summary>
        /// Reports progress of 0.5 once, then completes synchronously with the configured issues;
        /// the token and the request are ignored.
        /// </summary>
        public Task<ImportProjectResult> ImportProjectAsync(ImportProjectRequest request, CancellationToken token, IProgress<double>? progress = null)
        {
            progress?.Report(0.5);
            return Task.FromResult(new ImportProjectResult(issues));
        }

        public object[] CreateProjectWizardPages() => throw new NotSupportedException();

        public ProjectCreationResult PrepareCreationResult(object[] pages) => throw new NotSupportedException();

        public Task<Project> CreateProjectAsync(ProjectCreationResult result, Solution solution) => throw new NotSupportedException();

        public Project LoadProject(string id, Solution solution) => throw new NotSupportedException();

        public void SaveProject(Project project) => throw new NotSupportedException();

        public Task<IEnumerable<ExportIssue>> ExportProjectAsync(Project project) => throw new NotSupportedException();

        public Task<IEnumerable<Entity>> GetAllProjectEntitiesAsync(Project project) => throw new NotSupportedException();

        public bool NeedsUpgrade(Project project) => throw new NotSupportedException();

        public void MigrateProject(FaultyProject project) => throw new NotSupportedException();
    }
}
