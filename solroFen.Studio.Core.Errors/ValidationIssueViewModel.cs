/*
 * Row for a validation issue whose code and severity come from the issue's analyzer. The
 * constructor derives the project and location text from the type of the issue's target. A grid
 * double-click calls ExecuteAction. That method runs the analyzer's own action when there is one;
 * otherwise it navigates to the target by opening the matching explorer or presenting an editor
 * item.
 */
using solroFen.Studio.Core.Contract.Docking;
using solroFen.Studio.Core.Contract.Presentation;
using solroFen.Studio.Core.Contract.Selection;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Contract.Workflow;
using solroFen.Studio.Core.Docking;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Core.Errors.Properties;

namespace solroFen.Studio.Core.Errors
{
    /// <summary>
    /// The view model for a <see cref="ValidationIssue"/>.
    /// </summary>
    public class ValidationIssueViewModel : IssueViewModel
    {
        private readonly ValidationIssue _issue;
        private readonly IFileOpener _fileOpener;
        private readonly IAvalonDockManager _dockingManager;
        private readonly IWindowPresenter _windowPresenter;
        private readonly IWorkflowItemPresenter _workflowItemPresenter;

        public override string Project { get; } = string.Empty;

        public override string Location { get; } = string.Empty;

        /// <summary>
        /// Initializes a new instance of the <see cref="ValidationIssueViewModel"/> class.
        /// </summary>
        /// <param name="issue">The issue.</param>
        public ValidationIssueViewModel(ValidationIssue issue,
                                        IFileOpener fileOpener,
                                        IAvalonDockManager dockManager,
                                        IWindowPresenter windowPresenter,
                                        IWorkflowItemPresenter workflowItemPresenter) : base(issue)
        {
            _issue = issue;
            _fileOpener = fileOpener;
            _dockingManager = dockManager;
            _windowPresenter = windowPresenter;
            _workflowItemPresenter = workflowItemPresenter;

            // The type checks run in this order, so a target that is an EditorEntity is handled as
            // one first. A project target sets only Project, and a project item sets only its
            // owning project's name. Any other target, null included, leaves Project empty and
            // gets the translated Solution text as Location.
            if (issue.Target is EditorEntity entity)
            {
                Project = entity.File!.Project!.Name;
                Location = entity.File.Name;
            }
            else if (issue.Target is Entities.SolutionItems.Project proj)
            {
                Project = proj.Name;
            }
            else if (issue.Target is ProjectItem item)
            {
                Project = item.Project!.Name;
            }
            else
            {
                Location = Translations.Solution;
            }
        }

        public override string Code => _issue.Analyzer.Id;

        public override Severity Severity => _issue.Analyzer.Severity;

        public async void ExecuteAction()
        {
            // An analyzer-supplied action takes precedence and receives the raw target; none of
            // the navigation below runs in that case.
            if (_issue.Analyzer.Action is not null)
            {
                _issue.Analyzer.Action.Invoke(_issue.Target);
            }
            else switch (_issue.Target)
                {
                    case ProjectItem _:
                        // The panel that is active right after showing the explorer is asked to
                        // present the target. When there is no active panel, or its DataContext is
                        // not an ISelector, nothing more happens.
                        _windowPresenter.ShowWindow("Pit.Studio.SolutionExplorer");
                        if (_dockingManager.ActivePanel is null) break;
                        if (_dockingManager.ActivePanel.DataContext is not ISelector selector) break;
                        selector.Present((Entity)_issue.Target);
                        break;
                    // Domain classes and attributes are located in the class explorer the same
                    // way.
                    case DomainClass:
                    case DomainAttribute:
                        _windowPresenter.ShowWindow("Pit.Studio.ClassExplorer");
                        if (_dockingManager.ActivePanel is null) break;
                        if (_dockingManager.ActivePanel.DataContext is not ISelector classSelector) break;
                        classSelector.Present((Entity)_issue.Target);
                        break;
                    case EditorEntity entity:
                        // Editor items are opened through the workflow presenter; targets of any
                        // other type cause no action.
                        await _workflowItemPresenter.PresentItemAsync(entity);
                        break;
                }
        }
    }
}
