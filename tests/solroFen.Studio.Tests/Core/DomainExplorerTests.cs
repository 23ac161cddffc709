using solroFen.Studio.Core.ClassExplorer;
using solroFen.Studio.Core.ClassRoutines;
using solroFen.Studio.Core.Components;
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Internal;
using solroFen.Studio.Core.Contract.Internal.Classes;
using solroFen.Studio.Core.Contract.Internal.Presentation;
using solroFen.Studio.Core.Contract.Internal.Services;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.DependencyInjection.Microsoft;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Core.Messaging;
using solroFen.Studio.Core.WorkflowRoutines;
using solroFen.Studio.InformationService.CacheStorage;
using solroFen.Studio.InformationService.Caching;
using solroFen.Studio.InformationService.ClassManagement;
using solroFen.Studio.InformationService.Connection;
using solroFen.Studio.Tests.InformationService;

namespace solroFen.Studio.Tests.Core;

/// <summary>
/// The domain explorer's job against the information service stand-in: the data source options
/// page connects, Add Class and Add Attribute go through the domain manager as the explorer
/// calls it.
/// </summary>
public sealed class DomainExplorerTests : IDisposable
{
    /// <summary>
    /// xUnit creates a new instance for each test, so every test gets its own folder to hold the
    /// solution path.
    /// </summary>
    private readonly string _folder = Directory.CreateTempSubdirectory("studio-domain-").FullName;

    /// <summary>
    /// The delete is recursive, so it removes whatever the test left in the folder.
    /// </summary>
    public void Dispose() => Directory.Delete(_folder, true);

    /// <summary>
    /// Components are added and their services registered in the order listed. The registrations
    /// after them cover services that none of these components register.
    /// </summary>
    private static IApplicationKernel BuildKernel(Workspace workspace)
    {
        var registry = new MicrosoftServiceRegistry();
        var manager = new ComponentManager(registry);
        IComponent[] components = [new InternalContractComponent(), new MessagingComponent(), new WorkflowRoutinesComponent(),
            new CacheStoringComponent(), new CachingComponent(), new ClassManagementComponent(), new InformationServiceComponent(),
            new ClassRoutinesComponent()];
        foreach (var component in components)
        {
            manager.AddComponent(component);
            manager.RegisterServices(component);
        }

        registry.RegisterService<ILogger>(new ListLogger());
        registry.RegisterService<IPlatform>(new InlinePlatform());
        registry.RegisterService<IDeletionConfirmationPresenter>(new SolutionExplorerStandIn());
        // The test's own Workspace instance is registered, so the services see the ActiveSolution
        // the test sets on it.
        registry.RegisterService(workspace);
        return registry.BuildDependencyGraph();
    }

    [Fact]
    public async Task ConnectsThroughTheDataSourcePageAndAddsAClassExtensionWithAnAttribute()
    {
        // The stub server is disposed when the test ends.
        using var server = StubServer.Start();
        var workspace = new Workspace();
        var kernel = BuildKernel(workspace);
        var solution = new Solution(Path.Combine(_folder, "Shop.wfs"), "Shop", workspace);
        // The page is built on the workspace and Save writes into the active solution's settings,
        // which the assertion below reads, so the solution is made active first.
        workspace.ActiveSolution = solution;

        // Tools > Options > Data Source: saving the page stores the logon and connects.
        var page = new WebServiceSettingsViewModel(workspace, kernel.Resolve<IWebserviceChanger>())
        {
            Url = server.Url,
            Username = "studio",
            Password = "secret",
        };
        // Stores URL, user and password in the solution's settings and starts loading the external
        // classes.
        page.Save();

        Assert.Equal((server.Url, "studio", "secret"),
            (solution.Settings.WebServiceUrl, solution.Settings.Username, solution.Settings.Password));
        // Save is the options window's call and does not wait for the classes to load.
        var classes = kernel.Resolve<IExternalClassManager>();
        // Polls at most 100 times at 50 ms, so about 5 seconds, for Customer to appear. If it
        // never does, the Single below fails the test.
        for (var i = 0; i < 100 && !classes.GetExternalClasses().Any(c => c.Name == "Customer"); i++)
            await Task.Delay(50);
        var customer = classes.GetExternalClasses().Single(c => c.Name == "Customer");

        // Add Class, then Add Attribute on the new class extension.
        var domainManager = kernel.Resolve<IDomainManager>();
        // Adds a class extension for the external Customer to the solution and returns it.
        var customerClass = domainManager.CreateClass(customer);
        var orders = customer.Attributes.Single(a => a.Name == "Orders");
        // Takes a list of external attributes and returns the domain attributes created for them,
        // here exactly one.
        var added = domainManager.CreateAttributes([orders], customerClass);

        Assert.Same(customer, Assert.Single(solution.Classes, c => c.Name == "Customer").ExternalClass);
        var ordersAttribute = Assert.Single(added);
        Assert.Same(orders, ordersAttribute.ExternalAttribute);
        Assert.Contains(ordersAttribute, customerClass.Attributes);
        // The list's class and its back reference come along.
        var orderClass = Assert.Single(solution.Classes, c => c.Name == "Order");
        // Orders is a list attribute, so creating it also added an Order class to the solution and
        // a back reference on it that points to Customer.
        Assert.Same(orderClass, ordersAttribute.ReferenceClass);
        Assert.Same(customerClass, ordersAttribute.BackReference!.ReferenceClass);
        // A second CreateClass for an external class that already has an extension returns null.
        Assert.Null(domainManager.CreateClass(customer));
    }

    [Fact]
    public async Task RemovingAClassClearsTheBackReferencesToItsAttributes()
    {
        using var server = StubServer.Start();
        var workspace = new Workspace();
        var kernel = BuildKernel(workspace);
        var solution = new Solution(Path.Combine(_folder, "Shop.wfs"), "Shop", workspace);
        // The logon is written straight into the settings here, and LoadClassesAsync is awaited,
        // so no polling is needed.
        solution.Settings.WebServiceUrl = server.Url;
        solution.Settings.Username = "studio";
        solution.Settings.Password = "secret";
        workspace.ActiveSolution = solution;
        var classes = kernel.Resolve<IExternalClassManager>();
        await classes.LoadClassesAsync(solution);
        var customer = classes.GetExternalClasses().Single(c => c.Name == "Customer");

        // Customer.Orders brings the class Order and its back reference Order.Customer.
        var domainManager = kernel.Resolve<IDomainManager>();
        // The null-forgiving operator is needed because CreateClass can return null.
        var customerClass = domainManager.CreateClass(customer)!;
        var ordersAttribute = Assert.Single(domainManager.CreateAttributes([customer.Attributes.Single(a => a.Name == "Orders")], customerClass));
        var orderClass = Assert.Single(solution.Classes, c => c.Name == "Order");
        // The back reference belongs to Order, which is the class removed below.
        Assert.Same(orderClass, ordersAttribute.BackReference!.OwningClass);

        Assert.True(await domainManager.RemoveClassAsync(orderClass));

        // Only Customer remains, and the Orders attribute no longer points to the removed class or
        // to its back reference.
        Assert.Equal([customerClass], solution.Classes);
        Assert.Null(ordersAttribute.ReferenceClass);
        Assert.Null(ordersAttribute.BackReference);
    }
}
