/*
 * Plugs solution validation into the studio. It registers the project registry as a service and
 * adds a validation command with a keyboard shortcut. It also adds a Tools menu entry that invokes
 * that command, and it removes both again by the same ids. Initialize must supply the presenter,
 * validator and workspace before the command runs, because the handler reads those fields without
 * null checks.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Commands;
using solroFen.Studio.Core.Contract.Context;
using solroFen.Studio.Core.Contract.ExtensionPoints;
using solroFen.Studio.Core.Contract.Internal.Services;
using solroFen.Studio.Core.Contract.Presentation;
using solroFen.Studio.Core.Entities;
using Properties = solroFen.Studio.Core.ProjectManagement.Properties;

namespace solroFen.Studio.Core.ProjectManagement
{
    public class ProjectManagementComponent : IComponent, IServiceContributor, IMenuContributor, ICommandContributor
    {
        private IWindowPresenter? _windowPresenter;

        private ISolutionValidator? _solutionValidator;
        private Workspace? _workspace;

        #region IComponent Members

        /// <summary>
        /// Falls back to an empty string when the type has no namespace.
        /// </summary>
        public string Name => typeof(ProjectManagementComponent).Namespace ?? string.Empty;

        #endregion

        #region IServiceContributor Members

        public void RegisterServices(IServiceRegistry registry)
        {
            // The same ProjectRegistry implementation is registered under its concrete type and
            // under both interfaces, so callers can request any of the three.
            registry.RegisterService<ProjectRegistry>();
            registry.RegisterService<IProjectRegistry, ProjectRegistry>();
            registry.RegisterService<IProjectRegistryInternal, ProjectRegistry>();
        }

        #endregion

        #region ICommandContributor Members

        public void RegisterCommands(ICommandRegistry registry)
        {
            registry.RegisterCommand(
                "Pit.Studio.ValidateSolution",
                new Command(ValidateSolution),
                "Ctrl+Shift+V");
        }

        #endregion

        #region IMenuContributor Members

        public void RegisterMenus(IMenuRegistry registry)
        {
            // The third argument must equal the command id registered in RegisterCommands for the
            // entry to invoke it; the fourth places the entry under the Tools menu.
            registry.RegisterMenu(
                "Pit.Studio.Tools.ValidateSolution",
                Properties.Translations.ValidateSolutionAccessText,
                "Pit.Studio.ValidateSolution",
                "Pit.Studio.Tools",
                icon: "ValidIcon",
                group: "0_General");
        }

        #endregion

        #region ICommandContributor Members

        public void UnregisterCommands(ICommandRegistry registry)
        {
            // Must match the id passed in RegisterCommands for the same command to be removed.
            registry.UnregisterCommand("Pit.Studio.ValidateSolution");
        }

        #endregion

        #region IMenuContributor Members

        public void UnregisterMenus(IMenuRegistry registry)
        {
            registry.UnregisterMenu("Pit.Studio.Tools.ValidateSolution");
        }

        #endregion

        public void Initialize(IWindowPresenter windowPresenter, ISolutionValidator solutionValidator, Workspace workspace)
        {
            _windowPresenter = windowPresenter;
            _solutionValidator = solutionValidator;
            _workspace = workspace;
        }

        /// <summary>
        /// Runs as the command handler: with no open solution it does nothing, otherwise it waits
        /// for validation to complete and only then opens the error window.
        /// </summary>
        private async void ValidateSolution()
        {
            if (_workspace!.ActiveSolution is null)
            {
                return;
            }

            await _solutionValidator!.ValidateSolutionAsync(_workspace.ActiveSolution);

            _windowPresenter!.ShowWindow("Pit.Studio.ErrorWindow");
        }
    }
}
