/*
 * Tests fetching class descriptors, languages and preview entities through a kernel built from the
 * same components the program registers, with the services talking to the server that StubServer
 * starts on a loopback port. Each test gets its own temporary folder. The solution file path lies
 * inside it, so the .studio cache is written there and Dispose removes it. OpenSolution fills in
 * the connection settings and makes the solution active; each test calls it before using any
 * service. The cache test builds a second kernel on a fresh workspace to act as a new session of
 * the program.
 */
using System.ServiceModel;
using solroFen.Studio.Core.Components;
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Internal.Classes;
using solroFen.Studio.Core.Contract.Internal.Messages;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.DependencyInjection.Microsoft;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.External;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Core.Messaging;
using solroFen.Studio.InformationService.CacheStorage;
using solroFen.Studio.InformationService.Caching;
using solroFen.Studio.InformationService.ClassManagement;
using solroFen.Studio.InformationService.Connection;
using solroFen.Studio.InformationService.Contract;
using solroFen.Studio.Tests.Core;

namespace solroFen.Studio.Tests.InformationService;

/// <summary>
/// The information service jobs through the services as the components register them, against the stand-in.
/// </summary>
public sealed class InformationServiceJobsTests : IDisposable
{
    /// <summary>
    /// xUnit makes a new instance for each test, so every test gets a fresh folder and its own
    /// cache file.
    /// </summary>
    private readonly string _folder = Directory.CreateTempSubdirectory("studio-is-").FullName;
    private readonly Workspace _workspace = new();
    private readonly IApplicationKernel _kernel;

    public InformationServiceJobsTests()
    {
        _kernel = BuildKernel(_workspace);
    }

    /// <summary>
    /// The recursive delete also removes the .studio folder that the services create.
    /// </summary>
    public void Dispose() => Directory.Delete(_folder, true);

    /// <summary>
    /// Every component is added to the manager and registers its services in the listed order. The
    /// logger, platform and workspace are registered after them, and the graph is built only once
    /// all registrations are in.
    /// </summary>
    private static IApplicationKernel BuildKernel(Workspace workspace)
    {
        var registry = new MicrosoftServiceRegistry();
        var manager = new ComponentManager(registry);
        IComponent[] components = [new MessagingComponent(), new CacheStoringComponent(), new CachingComponent(),
            new ClassManagementComponent(), new InformationServiceComponent()];
        foreach (var component in components)
        {
            manager.AddComponent(component);
            manager.RegisterServices(component);
        }
        registry.RegisterService<ILogger>(new ListLogger());
        registry.RegisterService<IPlatform>(new InlinePlatform());
        // The workspace passed in, not always _workspace, so a second kernel shares no in-memory
        // state with the first.
        registry.RegisterService(workspace);
        return registry.BuildDependencyGraph();
    }

    /// <summary>
    /// Both sessions use the same folder and the same solution file name, so the second one finds
    /// the cache file the first wrote.
    /// </summary>
    private Solution OpenSolution(string url, Workspace? workspace = null)
    {
        workspace ??= _workspace;
        var solution = new Solution(Path.Combine(_folder, "Test.wfs"), "Test", workspace);
        solution.Settings.WebServiceUrl = url;
        solution.Settings.Username = "studio";
        solution.Settings.Password = "secret";
        // The preview test ignores the returned solution and passes none to the provider, so it
        // relies on this active solution.
        workspace.ActiveSolution = solution;
        return solution;
    }

    [Fact]
    public async Task ClassDescriptorsAreFetchedIntoTheCacheAndReadFromItOnTheNextOpen()
    {
        // Declared outside the using block so the next session can point at the same address after
        // the server is gone.
        string url;
        using (var server = StubServer.Start())
        {
            url = server.Url;
            var classManager = _kernel.Resolve<IExternalClassManager>();
            await classManager.LoadClassesAsync(OpenSolution(url));

            Assert.True(File.Exists(Path.Combine(_folder, ".studio", "remoteCache.json")));
            AssertClassesOfTheDataFile(classManager.GetExternalClasses());
        }

        // Opened again in a new session of the program, with the server gone: the classes come from the cache.
        var workspace = new Workspace();
        var classManagerOfNextSession = BuildKernel(workspace).Resolve<IExternalClassManager>();
        // InitializeAsync with no server listening: it can only succeed from the cache written
        // above.
        await classManagerOfNextSession.InitializeAsync(OpenSolution(url, workspace));
        AssertClassesOfTheDataFile(classManagerOfNextSession.GetExternalClasses());
    }

    [Fact]
    public async Task AFailedFetchKeepsTheCacheAndReturnsItsException()
    {
        // Not in a using block, because the server is disposed partway through so that the second
        // fetch fails.
        var server = StubServer.Start();
        var solution = OpenSolution(server.Url);
        var classManager = _kernel.Resolve<IExternalClassManager>();
        await classManager.LoadClassesAsync(solution);
        var cacheFile = Path.Combine(_folder, ".studio", "remoteCache.json");
        // Snapshot of the cache text, compared after the failed fetch to show it was not
        // rewritten.
        var cached = File.ReadAllText(cacheFile);
        server.Dispose();

        // A failed fetch is reported in result.Exception rather than thrown.
        var result = await classManager.FetchClassesAsync(solution, CancellationToken.None, new Progress<double>());

        Assert.IsAssignableFrom<CommunicationException>(result.Exception);
        Assert.Equal(cached, File.ReadAllText(cacheFile));
    }

    private static void AssertClassesOfTheDataFile(IEnumerable<ExternalClass> externalClasses)
    {
        var classes = externalClasses.ToDictionary(c => c.Name);
        // Compared as a sequence, so the order of the classes is checked as well.
        Assert.Equal(["Partner", "Customer", "Order"], classes.Keys);
        Assert.False(classes["Partner"].IsInstantiable);
        Assert.True(classes["Customer"].IsInstantiable);
        // The base class is the very Partner object from the list, not a copy.
        Assert.Same(classes["Partner"], Assert.Single(classes["Customer"].BaseClasses));

        var customer = classes["Customer"].Attributes.ToDictionary(a => a.Name);
        Assert.Equal((ExternalAttributeType.String, 80), (customer["Name"].AttributeType, customer["Name"].Length));
        Assert.Equal((ExternalAttributeType.Float, true), (customer["Revenue"].AttributeType, customer["Revenue"].IsNullable));
        Assert.Equal((ExternalAttributeType.EntityList, "Order", "Customer", true),
            (customer["Orders"].AttributeType, customer["Orders"].ReferenceClassName, customer["Orders"].BackReferenceName, customer["Orders"].IsTemporary));
        Assert.Equal(ExternalAttributeType.Selection, customer["Rating"].AttributeType);
        Assert.Equal(ExternalAttributeType.Boolean, classes["Partner"].Attributes.Single(a => a.Name == "Active").AttributeType);

        var order = classes["Order"].Attributes.ToDictionary(a => a.Name);
        Assert.Equal(ExternalAttributeType.Date, order["Date"].AttributeType);
        Assert.Equal((ExternalAttributeType.Entity, "Customer"), (order["Customer"].AttributeType, order["Customer"].ReferenceClassName));
    }

    [Fact]
    public async Task LanguagesAreFetchedForTheSolution()
    {
        using var server = StubServer.Start();
        var solution = OpenSolution(server.Url);

        var result = await _kernel.Resolve<IExternalDataSource>().FetchLanguagesAsync(solution);

        Assert.Null(result.Exception);
        Assert.Equal(["en-US", "de-DE"], result.Languages.Select(l => l.Locale));
        Assert.Equal("German (Germany)", result.Languages[1].Description);
        Assert.All(result.Languages, l => Assert.Same(solution, l.Solution));
    }

    [Fact]
    public async Task PreviewEntitiesOfAClassCarryTheRequestedAttributeValues()
    {
        using var server = StubServer.Start();
        OpenSolution(server.Url);
        // TrySetResult keeps only the first update; later messages are ignored.
        var updated = new TaskCompletionSource<string>();
        _kernel.Resolve<IMessageBroker>().Subscribe<PreviewUpdatedMessage>(m => updated.TrySetResult(m.ClassName));
        var previews = _kernel.Resolve<IPreviewEntityProvider>();

        await previews.UpdateAttributeRequirementsAsync("Customer", ["Name", "Revenue"]);

        // The update arrives as a message, so the test waits for it, with a 30 second limit so
        // that it fails instead of hanging.
        Assert.Equal("Customer", await updated.Task.WaitAsync(TimeSpan.FromSeconds(30)));
        var entities = previews.GetPreviewEntities("Customer", 2).ToArray();
        Assert.Equal(["Miller Ltd", "Schmidt GmbH"], entities.Select(e => e.Attributes["Name"]));
        // Attribute values come back as strings in the server's own format.
        Assert.Equal("1200.50", entities[0].Attributes["Revenue"]);
        // Only the requested attributes are filled in, so Rating is absent.
        Assert.False(entities[0].Attributes.ContainsKey("Rating"));
    }

    [Fact]
    public async Task AStoppedServerOrAWrongUrlGivesFailedResults()
    {
        var server = StubServer.Start();
        var solution = OpenSolution(server.Url);
        // Stopped before any call: the URL is well formed, but nothing listens on it.
        server.Dispose();
        var source = _kernel.Resolve<IExternalDataSource>();

        var classes = await _kernel.Resolve<IEntityDescriptorFetcher>().FetchEntityDescriptorsAsync(solution.Settings, CancellationToken.None);
        var entities = await source.FetchFirstEntitiesOfClassAsync(solution.Settings, "Customer", ["Name"], 5);
        // An unparseable URL fails with UriFormatException instead of a communication error.
        solution.Settings.WebServiceUrl = "not a url";
        var languages = await source.FetchLanguagesAsync(solution);

        Assert.IsAssignableFrom<CommunicationException>(classes.Exception);
        // A failed fetch still gives an empty list of descriptors, not null.
        Assert.Empty(classes.EntityDescriptors);
        Assert.IsAssignableFrom<CommunicationException>(entities.Exception);
        Assert.IsType<UriFormatException>(languages.Exception);
    }
}
