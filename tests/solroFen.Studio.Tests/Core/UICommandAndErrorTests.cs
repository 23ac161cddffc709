/*
 * Tests the commanding services as their component registers them, and the view model of an export
 * issue. Commands are registered by id with an optional key gesture. ProxyCommand runs the first
 * of its commands whose can-execute holds, while the manager runs one command by id and ignores
 * ids it does not know. The issue view model filters on its id or message in any case and picks an
 * icon by severity.
 */
using solroFen.Studio.Core.Commanding;
using solroFen.Studio.Core.Contract.Commands;
using solroFen.Studio.Core.Contract.ExtensionPoints;
using solroFen.Studio.Core.DependencyInjection.Microsoft;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Core.Errors;

namespace solroFen.Studio.Tests.Core;

public class UICommandAndErrorTests
{
    [Fact]
    public void CommandsAreFoundByIdAndCommandsSharingAKeyRunTheFirstThatCanExecute()
    {
        var registry = new MicrosoftServiceRegistry();
        new CommandingComponent().RegisterServices(registry);
        var kernel = registry.BuildDependencyGraph();
        var commands = kernel.Resolve<ICommandRegistry>();
        var manager = kernel.Resolve<ICommandManager>();
        var registered = new List<string>();
        // Each CommandRegistered event adds an entry, so the count at the end also includes the
        // re-registration.
        manager.CommandRegistered += (_, e) => registered.Add(e.Command.Command == null ? "" : "registered");

        var ran = new List<string>();
        var documentOpen = false;
        // Two components bind Shift+Escape, as Docking does for closing a tool window.
        commands.RegisterCommand("Test.CloseDocument", new Command(() => ran.Add("document"), () => documentOpen), "Shift+Escape");
        commands.RegisterCommand("Test.CloseWindow", new Command(() => ran.Add("window")), "Shift+Escape");

        // MainWindow gives every command of one key gesture to one ProxyCommand.
        var proxy = new ProxyCommand();
        foreach (var command in manager.GetAllCommands())
        {
            proxy.AddCommand(command.Command);
        }

        // While documentOpen is false the document command cannot run, so the window command runs.
        // Once it is true, the document command, added first, runs instead, which gives window
        // then document.
        proxy.Execute(null);
        documentOpen = true;
        proxy.Execute(null);
        Assert.Equal(["window", "document"], ran);

        // By id: a command that cannot run is skipped, an unknown id does nothing.
        documentOpen = false;
        ((CommandManager)manager).ExecuteCommand("Test.CloseDocument");
        ((CommandManager)manager).ExecuteCommand("Test.Unknown");
        // Still two: the document command was skipped and the unknown id ran nothing.
        Assert.Equal(2, ran.Count);
        Assert.Null(manager.GetCommand(string.Empty));

        // Registering an id again replaces the command.
        commands.RegisterCommand("Test.CloseWindow", new Command(() => ran.Add("replaced")));
        ((CommandManager)manager).ExecuteCommand("Test.CloseWindow");
        Assert.Equal("replaced", ran[^1]);
        // Replacing keeps two commands, while the event fired three times.
        Assert.Equal(2, manager.GetAllCommands().Count());
        Assert.Equal(3, registered.Count);
    }

    [Fact]
    public void AnIssueMatchesTheSearchTextInItsCodeOrDescriptionAndShowsTheIconOfItsSeverity()
    {
        var issue = new ExportIssueViewModel(new ExportIssue { Id = "E123", Message = "Workflow has no start", Severity = Severity.Error });

        Assert.True(issue.MatchesFilter(string.Empty));
        Assert.True(issue.MatchesFilter("e12"));
        Assert.True(issue.MatchesFilter("NO START"));
        Assert.False(issue.MatchesFilter("W404"));
        Assert.Equal("ErrorIcon", issue.Icon);
        // The issue sets no location, yet Location reads Compiler.
        Assert.Equal("Compiler", issue.Location);

        // The error list shows its icon triggers only for errors and warnings; the rest are
        // informations.
        Assert.Equal("WarningIcon", new ExportIssueViewModel(new ExportIssue { Severity = Severity.Warning }).Icon);
        Assert.Equal("InformationIcon", new ExportIssueViewModel(new ExportIssue { Severity = Severity.Suggestion }).Icon);
    }
}
