/*
 * Clears every reference to a removed domain class from the workflows and cockpits that are open
 * in the workspace. OnClassRemoved walks all file assets of the class's solution and looks up a
 * WorkflowEditor and a CockpitEditor for each file. It hands their loaded models to the update
 * methods, which set each binding equal to the class to null and report whether anything changed.
 * A log entry is written once per model, and only when at least one binding was cleared. Files
 * that are not open in an editor are not touched.
 */
using System.Linq;

using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Web.Entities;

namespace solroFen.Studio.Web.Routines
{
    internal class ClassListener : Core.Contract.Services.IClassListener
    {
        //Fields, Properties and Indexers

        private readonly Core.Entities.Workspace _workspace;

        /// <summary>
        /// Receives the cockpit messages. Workflow messages go to _workflowLogger instead, which is
        /// also given the workflow itself.
        /// </summary>
        private readonly Core.Contract.Services.ILogger _logger;

        private readonly Core.Contract.Workflow.IWorkflowLogger _workflowLogger;

        //Constructors and Destructors

        public ClassListener(
            Core.Entities.Workspace workspace, 
            Core.Contract.Services.ILogger logger, 
            Core.Contract.Workflow.IWorkflowLogger workflowLogger)
        {
            _workspace = workspace;
            _logger = logger;
            _workflowLogger = workflowLogger;
        }

        //Methods

        public void OnClassRemoved(DomainClass domainClass)
        {
            // A file can match both a workflow editor and a cockpit editor, and both checks run
            // independently for each file.
            foreach (var file in domainClass.Solution.AllItems.OfType<FileAsset>())
            {
                var workflowEditor = _workspace.Editors.OfType<WorkflowEditor>().FirstOrDefault(e => e.File == file);
                // An editor whose model is not loaded yet is skipped.
                if (workflowEditor?.Workflow != null)
                {
                    UpdateWorkflow(workflowEditor.Workflow, domainClass);
                }

                var cockpitEditor = _workspace.Editors.OfType<CockpitEditor>().FirstOrDefault(e => e.File == file);
                if (cockpitEditor?.Cockpit != null)
                {
                    UpdateCockpit(cockpitEditor.Cockpit, domainClass);
                }
            }
        }

        //Private Methods

        private void UpdateWorkflow(Core.Entities.Workflow.Workflow workflow, DomainClass domainClass)
        {
            var hasChanged = false;
            // The compound |= always calls UpdateBinding, so every view is checked even after an
            // earlier one has set hasChanged. For three views where only the first matches, all
            // three are still checked and the result stays true.
            foreach (var databoundView in workflow.Items.OfType<DataboundView>())
            {
                hasChanged |= UpdateBinding(databoundView, domainClass);
            }

            if (hasChanged)
            {
                _workflowLogger.Log(workflow, $"Removed class '{domainClass}' from workflow '{workflow}'.");
            }
        }

        private bool UpdateBinding(DataboundView databoundView, DomainClass domainClass)
        {
            var hasChanged = false;
            if (databoundView.Binding == domainClass)
            {
                databoundView.Binding = null;
                hasChanged = true;
            }

            return hasChanged;
        }

        private void UpdateCockpit(Cockpit cockpit, DomainClass domainClass)
        {
            var hasChanged = false;
            // Widgets of any other type are left unchanged and do not affect hasChanged.
            foreach (var widget in cockpit.Widgets)
            {
                if (widget is DonutChart donutChart)
                {
                    hasChanged |= UpdateDonutChart(donutChart, domainClass);
                }
                else if (widget is ClassChart classChart)
                {
                    hasChanged |= UpdateClassChart(classChart, domainClass);
                }
                else if (widget is NumericValueChart numericValueChart)
                {
                    hasChanged |= UpdateNumericValueChart(numericValueChart, domainClass);
                }
            }

            if (hasChanged)
            {
                _logger.Log($"Removed class '{domainClass}' from cockpit '{cockpit.Name}'.");
            }
        }

        private bool UpdateDonutChart(DonutChart donutChart, DomainClass domainClass)
        {
            if (donutChart.Binding == domainClass)
            {
                donutChart.Binding = null;
                return true;
            }

            return false;
        }

        private bool UpdateClassChart(ClassChart classChart, DomainClass domainClass)
        {
            var hasChanged = false;
            // Several segments of one chart may point at the class. Each one is cleared, and the
            // method returns true if at least one was.
            foreach (var segment in classChart.Segments.Where(s => s.Binding == domainClass))
            {
                segment.Binding = null;
                hasChanged = true;
            }

            return hasChanged;
        }

        private bool UpdateNumericValueChart(NumericValueChart numericValueChart, DomainClass domainClass)
        {
            if (numericValueChart.Binding == domainClass)
            {
                numericValueChart.Binding = null;
                return true;
            }

            return false;
        }
    }
}
