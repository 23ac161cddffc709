/*
 * Decides what happens at startup and when the start window is requested. It either shows the
 * WizardWindow modally or derives a result from the stored startup mode, then acts on the
 * ResultBase by showing the main window, opening a solution or creating a project. The shutdown
 * mode is explicit while this runs, so closing the wizard does not end the application, and
 * afterwards it switches to shutting down with the main window. The wizard's window placement is
 * restored on SourceInitialized and saved when it closes.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Internal.Services;
using solroFen.Studio.Core.Contract.Presentation;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Contract.Wizard;
using solroFen.Studio.Core.Shell.Properties;
using solroFen.Studio.Core.Shell.Windowing;
using solroFen.Studio.Core.Start.Results;
using solroFen.Studio.Core.Theming;
using System.Windows;
using EnvironmentSettings = solroFen.Studio.Core.Theming.EnvironmentSettings;

namespace solroFen.Studio.Core.Start
{
    public class StartRoutine : IStartRoutine
    {
        private readonly IShell _shell;
        private readonly ISolutionOpener _solutionOpener;
        private readonly IProjectCreator _projectCreator;
        private readonly IExitRoutine _exitRoutine;
        private readonly ILogger _logger;
        private readonly IApplicationKernel _kernel;
        private readonly ISettingsProvider _settingsProvider;
        private readonly WindowPlacementSerializer _serializer;

        public StartRoutine(
            IShell shell,
            ISolutionOpener solutionOpener,
            IProjectCreator projectCreator,
            IExitRoutine exitRoutine,
            ILogger logger,
            IApplicationKernel kernel,
            ISettingsProvider settingsProvider
        )
        {
            _shell = shell;
            _solutionOpener = solutionOpener;
            _projectCreator = projectCreator;
            _exitRoutine = exitRoutine;
            _logger = logger;
            _kernel = kernel;
            _settingsProvider = settingsProvider;
            _serializer = new WindowPlacementSerializer(logger);
        }

        public async Task ShowStartWindowAsync()
        {
            // If a WizardWindow is already the main window, the request is ignored, so no second
            // wizard is stacked on top of it.
            if (Application.Current.MainWindow is WizardWindow)
            {
                return;
            }

            // This is set before the dialog opens. Under a mode tied to closing windows, closing
            // the wizard could otherwise end the application before the result is processed.
            Application.Current.ShutdownMode = ShutdownMode.OnExplicitShutdown;

            ResultBase result = CreateAndShowWizard();
            await ProcessResultAsync(result);
        }

        public async Task StartAsync()
        {
            if (Application.Current.MainWindow is WizardWindow)
            {
                return;
            }

            Application.Current.ShutdownMode = ShutdownMode.OnExplicitShutdown;

            ResultBase result = LoadOnStartUpMode();
            await ProcessResultAsync(result);
        }

        /// <summary>
        /// Result types not listed in the switch skip the switch entirely, and only the shutdown
        /// handling runs.
        /// </summary>
        private async Task ProcessResultAsync(ResultBase result)
        {
            switch (result)
            {
                case ContinueResult:
                    _shell.ShowMainWindow();
                    break;
                case OpenResult openResult:
                    await _solutionOpener.OpenSolutionAsync(openResult.SolutionId);
                    break;
                case CreateResult createResult:
                    await _projectCreator.CreateAndOpenProjectAsync(createResult.Result);
                    break;
            }

            // Restoring this only after the result is handled lets a newly shown main window take
            // over the application's lifetime.
            Application.Current.ShutdownMode = ShutdownMode.OnMainWindowClose;

            
            // If none of the branches left a main window, nothing would keep the application alive
            // or end it, so exit is forced.
            if(Application.Current.MainWindow == null)
            {
                _exitRoutine.ForceExit();
            }
        }

        private ResultBase CreateAndShowWizard()
        {
            WizardWindow startWindow = new();
            StartWizardViewModel startWizardViewModel = _kernel.Resolve<StartWizardViewModel>();
            startWindow.DataContext = startWizardViewModel;
            startWindow.SourceInitialized += Wizard_SourceInitialized;
            startWindow.Closing += Wizard_Closing;

            // ShowDialog blocks until the wizard closes, so Result is read only after the user has
            // finished.
            startWindow.ShowDialog();

            return startWizardViewModel.Result;
        }

        private void Wizard_SourceInitialized(object? sender, EventArgs e)
        {
            if(sender is Window window)
            {
                _serializer.LoadPlacement(window, Resources.Settings.Default.StartWindowPlacement);
                // The handler unsubscribes itself, so the placement is applied once per window.
                window.SourceInitialized -= Wizard_SourceInitialized;
            }
        }

        private void Wizard_Closing(object? sender, EventArgs e)
        {
            if (sender is Window window)
            {
                // The placement is captured while the window is still open, and the settings are
                // saved immediately so it survives a later exit.
                string placement = _serializer.SavePlacement(window);
                Resources.Settings.Default.StartWindowPlacement = placement;
                Resources.Settings.Default.Save();

                window.Closing -= Wizard_Closing;
            }
        }

        private ResultBase LoadOnStartUpMode()
        {
            // A missing setting defaults to StartWindow, and a string that does not parse falls
            // back to StartWindow as well. For example, "MostRecentSolution" parses and opens the
            // newest history entry without showing the wizard.
            if (!Enum.TryParse(
                    _settingsProvider.LoadSetting<string>("OnStartUp.StartUpMode") ?? "StartWindow",
                    out EnvironmentSettings.OnStartUpBehavior startUpMode))
            {
                startUpMode = EnvironmentSettings.OnStartUpBehavior.StartWindow;
            }

            // NoSolution, and any other parsed value, goes straight to the main window through a
            // ContinueResult.
            return startUpMode switch
            {
                EnvironmentSettings.OnStartUpBehavior.StartWindow => CreateAndShowWizard(),
                EnvironmentSettings.OnStartUpBehavior.MostRecentSolution => GetMostRecentSolutionResult(),
                EnvironmentSettings.OnStartUpBehavior.NoSolution => new ContinueResult(),
                _ => new ContinueResult(),
            };
        }

        private ResultBase GetMostRecentSolutionResult()
        {
            // The entry opened last is the most recent one; empty or missing history continues
            // without a solution.
            var mostRecentItem =
                History.Default.SolutionHistory?.MaxBy(i => i.LastOpened);
            if (mostRecentItem is not null)
            {
                // The stored Id is passed to OpenSolutionAsync unchanged as the solution path,
                // with no existence check here.
                return new OpenResult(mostRecentItem.Id);
            }

            return new ContinueResult();
        }
    }
}
