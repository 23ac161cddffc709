/*
 * Shuts the application down. ExitAsync first closes the active solution and gives up if that is
 * canceled; ForceExit skips that step. Both reach ExitCore, which saves window placement and
 * layout, deactivates components, releases the license and ends the process.
 */
using System;
using System.Threading.Tasks;
using solroFen.Studio.Core.Contract.Internal.Components;
using solroFen.Studio.Core.Contract.Internal.Services;
using solroFen.Studio.Core.Contract.Presentation;
using solroFen.Studio.Core.Contract.Services;

namespace solroFen.Studio.Core.SolutionRoutines;

/// <summary>
/// Contains logic concerned with closing down the application.
/// </summary>
internal class ExitRoutine : IExitRoutine
{
    private readonly ILogger _logger;
    private readonly ISolutionCloser _solutionCloser;
    private readonly IComponentActivator _componentActivator;
    private readonly IWindowLayoutSerializer _layoutSerializer;
    private readonly ILicenseManager _licensingService;
    private readonly IShell _shell;

    /// <summary>
    /// Initializes a new instance of the <see cref="ExitRoutine"/> class.
    /// </summary>
    public ExitRoutine(ILogger logger,
                       ISolutionCloser solutionCloser,
                       IComponentActivator componentActivator,
                       IWindowLayoutSerializer layoutSerializer,
                       IShell shell,
                       ILicenseManager licensingService)
    {
        this._logger = logger;
        this._solutionCloser = solutionCloser;
        this._componentActivator = componentActivator;
        this._layoutSerializer = layoutSerializer;
        this._shell = shell;
        this._licensingService = licensingService;
    }

    /// <inheritdoc/>
    public async Task<bool> ExitAsync()
    {
        this._logger.Log("Beginning application shutdown.");

        // A false result means the user canceled closing the solution, so the application keeps
        // running.
        if (await this._solutionCloser.CloseActiveSolutionAsync() == false)
        {
            this._logger.Log("Canceled application shutdown.");
            return false;
        }

        this.ExitCore();
        return true;
    }

    /// <inheritdoc/>
    public void ForceExit() => this.ExitCore();

    /// <summary>
    /// Runs without any save prompt, so unsaved editors are not handled here.
    /// </summary>
    public void ExitCore()
    {
        this._logger.Log("Saving current window layout and placement.");
        this._shell.SaveMainWindowPlacement();
        // Window state is saved first, while the components are still active.
        this._layoutSerializer.SaveWindowLayout();

        this._logger.Log("Deactivating all components.");
        this._componentActivator.DeactivateAllComponents();

        this._logger.Log("Releasing license.");
        this._licensingService.ReleaseLicense();

        this._logger.Log("Application shutdown completed.");
        // Environment.Exit terminates the process with exit code 0 and does not return, so the
        // return true in ExitAsync is never reached.
        Environment.Exit(0);
    }
}
