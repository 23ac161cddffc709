using solroFen.Studio.Core.Commanding;
using solroFen.Studio.Core.Components;
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Commands;
using solroFen.Studio.Core.Contract.Context;
using solroFen.Studio.Core.Contract.ExtensionPoints;
using solroFen.Studio.Core.Contract.Internal;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.DependencyInjection.Microsoft;
using solroFen.Studio.Core.Docking;
using solroFen.Studio.Core.Menus;
using solroFen.Studio.Core.Settings;

namespace solroFen.Studio.Tests.Core;

[Collection(nameof(TemporaryHome))]
public class UIMenuTests
{
    /// <summary>
    /// Builds the kernel the way the program does for these parts: the components register their
    /// services, then the registries receive the menus and commands. Docking contributes only its
    /// commands and menus here (its services are WPF controls).
    /// </summary>
    private static (IApplicationKernel Kernel, MenuManager Menus) Build(params IComponent[] contributors)
    {
        var registry = new MicrosoftServiceRegistry();
        var manager = new ComponentManager(registry);
        registry.RegisterService<IPlatform>(new InlinePlatform());
        IgnoringRegistries.RegisterAll(registry);
        foreach (var component in new IComponent[] { new InternalContractComponent(), new CommandingComponent(), new SettingsComponent(), new MenusComponent() })
        {
            manager.AddComponent(component);
            manager.RegisterServices(component);
        }

        foreach (var component in contributors)
        {
            manager.AddComponent(component);
        }

        var kernel = registry.BuildDependencyGraph();
        manager.RegisterContributionPoints(kernel);
        return (kernel, (MenuManager)kernel.Resolve<IMenuRegistry>());
    }

    private static string[] Titles(MenuItemViewModel parent) =>
        parent.Items.Select(i => i is MenuItemViewModel item ? item.Name : "---").ToArray();

    [Fact]
    public void TheWindowMenuShowsItsEntriesByPriorityAndFollowsTheActivePanel()
    {
        using var home = new TemporaryHome();
        var (kernel, menus) = Build(new DockingComponent());
        var context = kernel.Resolve<StudioContext>();

        var window = Assert.Single(menus.Items.OfType<MenuItemViewModel>());
        Assert.Equal("Pit.Studio.Window", window.Id);
        Assert.Equal("_Window", window.Name);
        // Without an active panel only the entries without a condition are shown.
        Assert.Equal(["Float", "Dock"], Titles(window));
        // The entry runs the command registered under its command id.
        Assert.Same(kernel.Resolve<ICommandManager>().GetCommand("Pit.Studio.Float")!.Command,
            menus.AllMenuItems.Single(m => m.Id == "Pit.Studio.Window.Float").Command);

        context.Docking.ActivePanelType = PanelType.Window;
        Assert.Equal(["Float", "Dock", "Dock As Document", "Auto Hide", "Close"], Titles(window));

        // Float All needs an active document and a second open one.
        context.Docking.ActivePanelType = PanelType.Document;
        Assert.Equal(["Float", "Dock"], Titles(window));
        context.Docking.DocumentCount = 2;
        Assert.Equal(["Float", "Float All", "Dock"], Titles(window));

        // Close File waits for its parent, the File menu, and appears when that arrives.
        Assert.DoesNotContain(menus.AllMenuItems, m => m.Id == "Pit.Studio.Window.CloseFile");
        menus.RegisterParentMenu("Pit.Studio.File", "_File", 0);
        var file = menus.AllMenuItems.Single(m => m.Id == "Pit.Studio.File");
        Assert.Equal(["Close"], Titles(file));
        Assert.Equal(["_File", "_Window"], menus.Items.OfType<MenuItemViewModel>().Select(m => m.Name));
    }

    [Fact]
    public void GroupsAreOrderedAndSeparatedAndASeparatorGoesWithTheLastItemOfItsGroup()
    {
        using var home = new TemporaryHome();
        var (_, menus) = Build();
        menus.RegisterParentMenu("Test", "Test", 0);
        menus.RegisterMenu("Test.Open", "Open", "Test.Run", "Test", group: "1_Open", priority: 10);
        menus.RegisterMenu("Test.Exit", "Exit", "Test.Run", "Test", group: "3_Exit");
        menus.RegisterMenu("Test.New", "New", "Test.Run", "Test", group: "1_Open", priority: 0);
        menus.RegisterMenu("Test.Save", "Save", "Test.Run", "Test", group: "2_Save");
        var test = menus.AllMenuItems.Single(m => m.Id == "Test");

        Assert.Equal(["New", "Open", "---", "Save", "---", "Exit"], Titles(test));

        // Removing the only item of a group takes one of its separators along.
        menus.UnregisterMenu("Test.Save");
        Assert.Equal(["New", "Open", "---", "Exit"], Titles(test));
        menus.UnregisterMenu("Test.Exit");
        Assert.Equal(["New", "Open"], Titles(test));
    }

    [Fact]
    public void AnUnregisteredEntryStaysGoneWhenTheContextChanges()
    {
        using var home = new TemporaryHome();
        var (kernel, menus) = Build();
        menus.RegisterParentMenu("Test", "Test", 0);
        menus.RegisterMenu("Test.Open", "Open", "Test.Run", "Test");
        menus.RegisterMenu("Test.Save", "Save", "Test.Run", "Test");
        var test = menus.AllMenuItems.Single(m => m.Id == "Test");

        menus.UnregisterMenu("Test.Save");
        kernel.Resolve<StudioContext>().Docking.ActivePanelType = PanelType.Window;

        Assert.Equal(["Open"], Titles(test));
    }
}
