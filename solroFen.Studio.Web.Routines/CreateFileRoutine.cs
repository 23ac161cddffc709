/*
 * Creates menu, cockpit, workflow and HTML files through the matching repository, each time in the
 * same order. It asks the presenter for the folder to add to and creates the file there. The file
 * is inserted into the folder's items unless an item with the same Id is already present. It is
 * then selected for editing, opening is started without waiting, and the addition is logged. When
 * the presenter finds no add target, nothing is created and null is returned. Only the HTML path
 * registers the file with the landing page manager, which requires the file's project to be a
 * WebProject.
 */
using System.Linq;

using solroFen.Studio.Core.Contract.Extensions;
using solroFen.Studio.Core.Contract.Presentation;
using solroFen.Studio.Core.Contract.Repositories;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Web.Contract;
using solroFen.Studio.Web.Contract.Managers;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Routines.Properties;

namespace solroFen.Studio.Web.Routines
{
    /// <summary>
    /// Each Create method adds a new file to the current add target, selects it for editing, opens
    /// it and logs it; all four follow the same steps, and a new HTML file also becomes a landing
    /// page of its project.
    /// </summary>
    internal class CreateFileRoutine : IFileCreator
    {
        #region Fields

        /// <summary>
        /// Supplies the add target, and afterwards shows the new file and puts it into editing.
        /// </summary>
        private readonly ISolutionItemPresenter _presenter;

        private readonly IMenuRepository _menuRepository;

        private readonly ICockpitRepository _cockpitRepository;

        private readonly IWebWorkflowRepository _workflowRepository;

        /// <summary>
        /// Used only by CreateHtmlFile. The other file kinds come from their own repositories.
        /// </summary>
        private readonly IFileRepository _fileRepository;

        private readonly IFileOpener _fileOpener;

        private readonly ILandingPageManager _landingPageManager;

        private readonly ILogger _logger;

        #endregion

        #region Constructors and Destructors

        public CreateFileRoutine(
            ISolutionItemPresenter presenter,
            IMenuRepository menuRepository,
            ICockpitRepository cockpitRepository,
            IWebWorkflowRepository workflowRepository,
            IFileRepository fileRepository,
            IFileOpener fileOpener,
            ILandingPageManager landingPageManager,
            ILogger logger)
        {
            _presenter = presenter;
            _menuRepository = menuRepository;
            _cockpitRepository = cockpitRepository;
            _workflowRepository = workflowRepository;
            _fileRepository = fileRepository;
            _fileOpener = fileOpener;
            _landingPageManager = landingPageManager;
            _logger = logger;
        }

        #endregion

        #region Public Methods and Operators

        public FileAsset CreateMenuFile()
        {
            var folder = _presenter.FindAddTarget();
            if (folder == null)
            {
                return null;
            }

            var file = _menuRepository.CreateMenuFile(Translations.Menu, folder);
            // The Id check keeps the folder from holding the file twice if the repository already
            // placed it there.
            if (!folder.Items.Any(i => i.Id == file.Id))
            {
                folder.Add(file);
            }

            // The new file is shown and then put into editing while it is already part of the
            // folder's items.
            _presenter.DisplaySolutionItem(file);
            _presenter.EditSelectedAsset();

            // The returned task is not awaited, so the method returns the file before opening has
            // finished, and the log line is written right away.
            _fileOpener.OpenFileAsync(file).FireAndForget();
            _logger.Log($"Added new file '{file}' to '{folder}'.");
            return file;
        }

        public FileAsset CreateCockpitFile()
        {
            var folder = _presenter.FindAddTarget();
            if (folder == null)
            {
                return null;
            }

            // Translations.Cockpit gives the name passed to the repository for the new file.
            var file = _cockpitRepository.CreateCockpitFile(Translations.Cockpit, folder);
            if (!folder.Items.Any(i => i.Id == file.Id))
            {
                folder.Add(file);
            }

            _presenter.DisplaySolutionItem(file);
            _presenter.EditSelectedAsset();

            _fileOpener.OpenFileAsync(file).FireAndForget();
            _logger.Log($"Added new file '{file}' to '{folder}'.");
            return file;
        }

        public FileAsset CreateWorkflowFile()
        {
            var folder = _presenter.FindAddTarget();
            if (folder == null)
            {
                return null;
            }

            var file = _workflowRepository.CreateWorkflowFile(Translations.Workflow, folder);
            if (!folder.Items.Any(i => i.Id == file.Id))
            {
                folder.Add(file);
            }

            _presenter.DisplaySolutionItem(file);
            _presenter.EditSelectedAsset();

            _fileOpener.OpenFileAsync(file).FireAndForget();
            _logger.Log($"Added new file '{file}' to '{folder}'.");
            return file;
        }

        public FileAsset CreateHtmlFile()
        {
            var folder = _presenter.FindAddTarget();
            if (folder == null)
            {
                return null;
            }

            // Unlike the other repositories, CreateFile takes the folder first and an explicit
            // ".html" extension. The file's name without that extension later becomes the landing
            // page name.
            var file = _fileRepository.CreateFile(folder, Translations.LandingPage, ".html");
            if (!folder.Items.Any(i => i.Id == file.Id))
            {
                folder.Add(file);
            }

            // The file becomes a landing page of its web project, so routes can target it and the
            // export writes it.
            _landingPageManager.AddLandingPage((WebProject)file.Project, new LandingPage { Name = file.NameWithoutExtension, HtmlFile = file });

            // If the project is not a WebProject, the cast above throws. By then the file is
            // already in the folder, but it has not been shown or opened.
            _presenter.DisplaySolutionItem(file);
            _presenter.EditSelectedAsset();

            _fileOpener.OpenFileAsync(file).FireAndForget();
            _logger.Log($"Added new file '{file}' to '{folder}'.");
            return file;
        }

        #endregion
    }
}
