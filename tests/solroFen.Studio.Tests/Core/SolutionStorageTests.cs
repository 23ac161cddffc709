/*
 * Round-trips solutions through the ISolutionRepository resolved from a fresh CoreServicesKernel,
 * inside a TemporaryHome that each test creates and disposes. The first test builds a solution in
 * memory with two languages, a translation, two classes that reference each other, and settings.
 * It saves the solution, reloads it from its Id, and compares the loaded model field by field and
 * reference by reference. The second test saves project entries with no matching project type and
 * checks how they come back. The collection attribute puts these tests in one xUnit collection
 * with every other class that uses TemporaryHome, so they never run in parallel.
 */
using solroFen.Studio.Core.Contract.Repositories;
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Core.Entities.Localization;
using solroFen.Studio.Core.Entities.SolutionItems;

namespace solroFen.Studio.Tests.Core;

[Collection(nameof(TemporaryHome))]
public class SolutionStorageTests
{
    [Fact]
    public void SavesASolutionAndOpensTheSameModelAgain()
    {
        using var home = new TemporaryHome();
        var repository = new CoreServicesKernel().Resolve<ISolutionRepository>();

        // CreateSolution places the .wfs file in a folder named after the solution under the given
        // path; the assertion after saving checks this path.
        var solution = repository.CreateSolution("Shop", home.Path);
        // German is the default language and is added first; the loaded list must keep both that
        // order and that flag.
        var german = new Language(solution) { LanguageCode = "de", RegionCode = "DE", LanguageName = "Deutsch", RegionName = "Deutschland", IsDefault = true };
        german.Translations.Add(new Translation(german) { Key = "Customer", Value = "Kunde" });
        solution.Languages.Add(german);
        solution.Languages.Add(new Language(solution) { LanguageCode = "en", RegionCode = "US", LanguageName = "English", RegionName = "United States" });

        var customer = new DomainClass(solution) { Name = "Customer" };
        var order = new DomainClass(solution) { Name = "Order" };
        var orders = new DomainAttribute(customer) { Name = "Orders", ReferenceClass = order };
        // The two attributes point at each other, so the back reference of orders can only be set
        // once orderCustomer exists.
        var orderCustomer = new DomainAttribute(order) { Name = "Customer", ReferenceClass = customer, BackReference = orders };
        orders.BackReference = orderCustomer;
        customer.Attributes.Add(orders);
        // A plain attribute with no ReferenceClass must load with that reference still null.
        customer.Attributes.Add(new DomainAttribute(customer) { Name = "Name" });
        order.Attributes.Add(orderCustomer);
        solution.Classes.Add(customer);
        solution.Classes.Add(order);

        solution.Settings.WebServiceUrl = "http://127.0.0.1:8085/InformationService";
        solution.Settings.Username = "studio";
        solution.Settings.Password = "s3cret!";

        // A successful save returns true and clears IsModified.
        Assert.True(repository.SaveSolution(solution));
        Assert.False(solution.IsModified);
        Assert.Equal(Path.Combine(home.Path, "Shop", "Shop.wfs"), solution.Id);

        var loaded = repository.LoadSolution(solution.Id);

        Assert.NotNull(loaded);
        Assert.Equal("Shop", loaded.Name);
        // Locale joins the language and region codes with a hyphen, for example "de" and "DE" give
        // "de-DE".
        Assert.Equal(["de-DE", "en-US"], loaded.Languages.Select(l => l.Locale));
        Assert.Equal([true, false], loaded.Languages.Select(l => l.IsDefault));
        Assert.Equal("Deutschland", loaded.Languages[0].RegionName);
        var translation = Assert.Single(loaded.Languages[0].Translations);
        // The translation keeps its Id across the save; it is not given a new one.
        Assert.Equal((german.Translations[0].Id, "Customer", "Kunde"), (translation.Id, translation.Key, translation.Value));
        Assert.Empty(loaded.Languages[1].Translations);

        // Classes return with their Ids and in the order they were added.
        Assert.Equal([customer.Id, order.Id], loaded.Classes.Select(c => c.Id));
        var loadedCustomer = loaded.Classes[0];
        var loadedOrder = loaded.Classes[1];
        Assert.Equal(["Orders", "Name"], loadedCustomer.Attributes.Select(a => a.Name));
        var loadedOrderCustomer = Assert.Single(loadedOrder.Attributes);
        // References come back as the loaded instances, not as copies.
        Assert.Same(loadedCustomer, loadedOrderCustomer.ReferenceClass);
        Assert.Same(loadedCustomer.Attributes[0], loadedOrderCustomer.BackReference);
        Assert.Same(loadedOrder, loadedCustomer.Attributes[0].ReferenceClass);
        Assert.Same(loadedOrderCustomer, loadedCustomer.Attributes[0].BackReference);
        Assert.Null(loadedCustomer.Attributes[1].ReferenceClass);

        Assert.Equal(solution.Settings.WebServiceUrl, loaded.Settings.WebServiceUrl);
        Assert.Equal("studio", loaded.Settings.Username);
        // Without DPAPI the protector keeps the text as it is, both ways.
        Assert.Equal("s3cret!", loaded.Settings.Password);
        // Setting the loaded values does not mark the solution as modified, and the loading flag
        // is off again afterwards.
        Assert.False(loaded.IsLoading);
        Assert.False(loaded.IsModified);
    }

    /// <summary>
    /// A project that no registered project type opens still arrives, as a faulty project: a
    /// missing file as Missing, a readable one without a manager as Error.
    /// </summary>
    [Fact]
    public void ProjectsWithoutAManagerOpenAsFaultyProjects()
    {
        using var home = new TemporaryHome();
        var repository = new CoreServicesKernel().Resolve<ISolutionRepository>();
        var solution = repository.CreateSolution("Shop", home.Path);
        // Project paths are stored relative to the folder that holds the .wfs file.
        var solutionFolder = Path.GetDirectoryName(solution.Id)!;
        Directory.CreateDirectory(Path.Combine(solutionFolder, "App"));
        // This file exists and is readable, but no registered project type handles ".xproj"; its
        // Version is still read, as 1.0.0.
        File.WriteAllText(Path.Combine(solutionFolder, "App", "App.xproj"), """{ "Version": "1.0.0", "ExportDirectory": "export" }""");
        solution.Add(new Project(Path.Combine("App", "App.xproj"), "App", solution));
        // No file exists for this entry, which makes it the Missing case.
        solution.Add(new Project(Path.Combine("Gone", "Gone.xproj"), "Gone", solution));
        repository.SaveSolution(solution);

        var loaded = repository.LoadSolution(solution.Id)!;

        // Both projects load, and they keep their order.
        Assert.Equal(["App", "Gone"], loaded.Projects.Select(p => p.Name));
        var app = Assert.IsType<FaultyProject>(loaded.Projects[0]);
        Assert.Equal(FaultState.Error, app.FaultState);
        Assert.Equal(new Version(1, 0, 0), app.Version);
        Assert.Equal(FaultState.Missing, Assert.IsType<FaultyProject>(loaded.Projects[1]).FaultState);
    }
}
