/*
 * Shows the shell's main window when startup runs. Both public entry points share one path, which
 * yields once before the window is shown.
 */
using solroFen.Studio.Core.Contract.Internal.Services;
using solroFen.Studio.Core.Contract.Presentation;

namespace solroFen.Studio.Core.Shell;

public class DefaultStartup : IStartRoutine
{
    private readonly IShell _shell;
    public DefaultStartup(IShell shell)
    {
        _shell = shell;
    }

    public async Task ShowStartWindowAsync()
    {
        await StartCoreAsync();
    }

    public async Task StartAsync()
    {
        await StartCoreAsync();
    }

    private async Task StartCoreAsync()
    {
        // The yield hands control back to the caller first, so ShowMainWindow runs in the
        // continuation rather than inside the caller's synchronous call.
        await Task.Yield();

        _shell.ShowMainWindow();
    }
}
