/*
 * Turns each workflow described in the JSON config into a core workflow entity, saves it through
 * the repository and collects the issues raised along the way. ImportWorkflows drives the loop.
 * For each config entry it picks a unique name, creates a file under the project root, builds the
 * workflow and saves it. A workflow is built in a fixed order: views, then edges, then custom
 * properties, then layout. Names handed out during a run are kept in a set that is cleared at the
 * start of every ImportWorkflows call, so uniqueness is enforced only within one run. View and
 * edge importers are created anew for each view or workflow, while one custom property importer is
 * shared by the whole instance.
 */
using solroFen.Studio.Core.Contract.Issues.Import;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Web.Contract;
using solroFen.Studio.Web.Import.Results;
using solroFen.Studio.Web.Import.WorkflowItems;
using solroFen.Studio.Web.Json;
using Workflow = solroFen.Studio.Web.Json.Workflow;
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Issues;

namespace solroFen.Studio.Web.Import
{
    public class WorkflowImporter
    {
        private readonly INameGenerator _nameGenerator;
        private readonly INamingScopeManager _namingScopeManager;
        private readonly IWebWorkflowRepository _workflowRepository;
        private readonly IModeConverter _modeConverter;
        private readonly Config _config;
        private readonly CustomPropertyImporter _customPropertyImporter = new();
        /// <summary>
        /// Unique names already given out in the current ImportWorkflows run, so that later entries
        /// in the same run avoid them.
        /// </summary>
        private readonly HashSet<string> _assignedWorkflowNames = new();

        public WorkflowImporter(INameGenerator nameGenerator, INamingScopeManager namingScopeManager,
            IWebWorkflowRepository workflowRepository, IModeConverter modeConverter, Config config)
        {
            _nameGenerator = nameGenerator;
            _namingScopeManager = namingScopeManager;
            _workflowRepository = workflowRepository;
            _modeConverter = modeConverter;
            _config = config;
        }

        /// <summary>
        /// Returns the issues of all workflows in config order. Each workflow is saved whether or
        /// not its import raised issues, and an empty config creates nothing and returns an empty
        /// array.
        /// </summary>
        public ImportIssue[] ImportWorkflows(Project project)
        {
            var importIssues = new List<ImportIssue>();
            // Names from an earlier run must not block the same names in this run.
            _assignedWorkflowNames.Clear();
            foreach (var jsonWorkflow in _config.Workflows)
            {
                // The name has to be settled before the file is created, because the repository
                // receives it together with the project root.
                var workflowName = EnsureWorkflowNameIsUnique(jsonWorkflow);
                var workflowFile = _workflowRepository.CreateWorkflowFile(workflowName, project.Root);
                var importResult = ImportWorkflow(jsonWorkflow, workflowFile, workflowName);
                _workflowRepository.SaveWorkflow(importResult.Result, workflowFile);
                importIssues.AddRange(importResult.Issues);
            }

            return importIssues.ToArray();
        }
        
        /// <summary>
        /// A null, empty or whitespace name falls back to "Workflow". The `??` covers null, and the
        /// IsNullOrWhiteSpace check covers blank text.
        /// </summary>
        private string EnsureWorkflowNameIsUnique(Workflow jsonWorkflow)
        {
            var defaultName = "Workflow";
            var workflowName = jsonWorkflow.Name ?? defaultName;
            if (string.IsNullOrWhiteSpace(jsonWorkflow.Name))
            {
                workflowName = defaultName;
            }

            // The current entry is left out so its own name does not count as a clash. Entries
            // with a null name are dropped, so the candidate is checked against the names of
            // the other configured workflows and the names already assigned.
            var allWorkflowNames = _config.Workflows
                .Except(new[] { jsonWorkflow })
                .Select(w => w.Name).OfType<string>()
                .Concat(_assignedWorkflowNames);

            // Suppose two entries are both named "Orders". For the first entry, the second entry's
            // "Orders" is in the list. For the second entry, the first entry's "Orders" and the
            // name already assigned to the first entry are both in the list. The list is handed to
            // the generator, which resolves any clash.
            var uniqueName = _nameGenerator.GenerateUniqueName(workflowName, allWorkflowNames);
            // Recorded so that entries later in the loop treat this name as taken.
            _assignedWorkflowNames.Add(uniqueName);
            return uniqueName;
        }

        private ImportResult<Core.Entities.Workflow.Workflow> ImportWorkflow(Workflow jsonWorkflow, FileAsset file,
            string uniqueName)
        {
            // The unique name is set on the entity here. The JSON entry's own Name is left
            // unchanged.
            var webWorkflow = new Core.Entities.Workflow.Workflow(file)
            {
                Name = uniqueName
            };

            var importIssues = new List<ImportIssue>();
            // Views go first. They fill workflow.Items, and each JSON view's Name is overwritten
            // with its dictionary key. Both changes are in place when EdgeImporter receives the
            // same workflow and view values.
            importIssues.AddRange(ImportViews(webWorkflow, jsonWorkflow.Views, file.Project.Solution));
            var edgeImporter = new EdgeImporter(_config, webWorkflow, _modeConverter);
            importIssues.AddRange(edgeImporter.ImportEdges(webWorkflow, jsonWorkflow.Views.Values));
            _customPropertyImporter.ImportCustomProperties(webWorkflow, jsonWorkflow.CustomProperties);
            // Layout runs last, so it positions every item added by the earlier steps.
            LayoutViews(webWorkflow);
            return new ImportResult<Core.Entities.Workflow.Workflow>(webWorkflow, importIssues);
        }

        /// <summary>
        /// Dispatches each view on its runtime type. The List, Form, TabBar and Wizard importers
        /// return an issue-carrying result. The Kanban, Gantt, Matrix, Timeline, Scheduler and
        /// Recurrence importers return the view alone and add no issues. A value matching none of
        /// these types adds no item. Items are appended in dictionary enumeration order, which
        /// LayoutViews later follows.
        /// </summary>
        private ImportIssue[] ImportViews(Core.Entities.Workflow.Workflow workflow,
            Dictionary<string, View> views, Solution solution)
        {
            var issues = new List<ImportIssue>();
            foreach (var jsonView in views)
            {
                if (jsonView.Value is List list)
                {
                    var importer = new ListImporter(workflow, _namingScopeManager);
                    var importResult = importer.ImportList(jsonView.Key, list);
                    workflow.Items.Add(importResult.Result);
                    issues.AddRange(importResult.Issues);
                }
                else if (jsonView.Value is Form form)
                {
                    var formImporter = new FormImporter(workflow, _namingScopeManager);
                    var importResult = formImporter.ImportForm(jsonView.Key, form);
                    issues.AddRange(importResult.Issues);
                    workflow.Items.Add(importResult.Result);
                }
                else if (jsonView.Value is TabBar tabBar)
                {
                    var tabBarImported = new TabBarImporter(workflow, solution);
                    var importResult = tabBarImported.ImportTabBar(jsonView.Key, tabBar);
                    workflow.Items.Add(importResult.Result);
                    issues.AddRange(importResult.Issues);
                }
                else if (jsonView.Value is Wizard wizard)
                {
                    var importer = new WizardImporter(workflow, solution);
                    var importResult = importer.ImportWizard(jsonView.Key, wizard);
                    workflow.Items.Add(importResult.Result);
                    issues.AddRange(importResult.Issues);
                }
                else if (jsonView.Value is KanbanView kanbanView)
                {
                    var importer = new KanbanViewImporter(workflow);
                    var view = importer.ImportKanbanView(jsonView.Key, kanbanView);
                    workflow.Items.Add(view);
                }
                else if (jsonView.Value is GanttView ganttView)
                {
                    var importer = new GanttViewImporter(workflow);
                    var view = importer.ImportGanttView(jsonView.Key, ganttView);
                    workflow.Items.Add(view);
                }
                else if (jsonView.Value is MatrixView matrixView)
                {
                    var importer = new MatrixViewImporter(workflow);
                    var view = importer.ImportMatrixView(jsonView.Key, matrixView);
                    workflow.Items.Add(view);
                }
                else if (jsonView.Value is TimelineView timelineView)
                {
                    var importer = new TimelineViewImporter(workflow);
                    var view = importer.ImportTimelineView(jsonView.Key, timelineView);
                    workflow.Items.Add(view);
                }
                else if (jsonView.Value is SchedulerView schedulerView)
                {
                    var importer = new SchedulerViewImporter(workflow);
                    var view = importer.ImportSchedulerView(jsonView.Key, schedulerView);
                    workflow.Items.Add(view);
                }
                else if (jsonView.Value is RecurrenceView recurrenceView)
                {
                    var importer = new RecurrenceViewImporter(workflow);
                    var view = importer.ImportRecurrenceView(jsonView.Key, recurrenceView);
                    workflow.Items.Add(view);
                }

                // This runs after the type-specific importer, so the importer still sees the
                // view's previous Name. It also runs for values that matched no type.
                jsonView.Value.Name = jsonView.Key;
            }

            return issues.ToArray();
        }

        /// <summary>
        /// Stacks items in two columns, each item placed 30 below the bottom edge of the previous
        /// item in its column. WebViews start at (0, 0). ActionView, ContextMenu and Route items
        /// start at (500, 0). Any other item keeps its position.
        /// </summary>
        private static void LayoutViews(Core.Entities.Workflow.Workflow webWorkflow)
        {
            Entities.WebView? previousWebView = null;
            WorkflowItem? previousWorkflowItem = null;
            foreach (var item in webWorkflow.Items)
            {
                if (item is Entities.WebView webView)
                {
                    if (previousWebView == null)
                    {
                        webView.Position = new Point(0, 0);
                    }
                    else
                    {
                        // Example: a previous web view at (0, 0) with height 200 puts this one at
                        // (0, 230).
                        var previousY = previousWebView.Position.Y + previousWebView.Size.Height;
                        var nextY = previousY + 30;
                        // X is copied from the previous item, so the column stays at the X of its
                        // first item.
                        webView.Position = new Point(previousWebView.Position.X, nextY);
                    }

                    previousWebView = webView;
                }
                else if (item is Entities.ActionView or Entities.ContextMenu or Entities.Route)
                {
                    if (previousWorkflowItem == null)
                    {
                        // This column starts at the top, 500 to the right of the web view column.
                        item.Position = new Point(500, 0);
                    }
                    else
                    {
                        // A ContextMenu placed after an ActionView at (500, 0) with height 100
                        // lands at (500, 130), because all three types share one column.
                        var previousY = previousWorkflowItem.Position.Y + previousWorkflowItem.Size.Height;
                        var nextY = previousY + 30;
                        item.Position = new Point(previousWorkflowItem.Position.X, nextY);
                    }

                    previousWorkflowItem = item;
                }
            }
        }
    }
}
