/*
 * Turns every supported item of a workflow into an exported view, keyed by view name. The
 * constructor builds one exporter per view kind from the shared bar, action, icon, locator, custom
 * property and color converter objects. ExportViews then matches each workflow item by type and
 * hands it to the matching exporter. Items of any other type are skipped.
 */
using solroFen.Studio.Web.Json;

namespace solroFen.Studio.Web.Export.WorkflowItems
{
    using Entities;
    using global::System.Collections.Generic;
    using solroFen.Studio.Core.Entities.Workflow;
    using solroFen.Studio.Web.Entities;
    using solroFen.Studio.Web.Routines;

    /// <summary>
    /// Represents a <see cref="Entities.View" /> object.
    /// </summary>
    internal class ViewExporter
    {
        #region Fields

        private readonly ListExporter _listExporter;
        private readonly FormExporter _formExporter;
        private readonly TabBarExporter _tabBarExporter;
        private readonly WizardExporter _wizardExporter;
        private readonly KanbanViewExporter _kanbanExporter;
        private readonly GanttViewExporter _ganttExporter;
        private readonly MatrixViewExporter _matrixExporter;
        private readonly TimelineViewExporter _timelineExporter;
        private readonly SchedulerViewExporter _schedulerExporter;
        private readonly RecurrenceViewExporter _recurrenceExporter;

        /// <summary>
        /// Initializes a new instance of the <see cref="ViewExporter"/> class.
        /// </summary>
        /// <param name="barExporter">The bar exporter.</param>
        /// <param name="iconExporter">The icon exporter.</param>
        /// <param name="locator">The locator.</param>
        /// <param name="actionExporter">The action exporter.</param>
        public ViewExporter(BarExporter barExporter, ActionExporter actionExporter, IconExporter iconExporter, ExportLocator locator, CustomPropertyExporter customPropertyExporter, ColorAttributeConverter converter)
        {
            // One reference picker exporter, built from the locator, is shared by the list and
            // form exporters.
            ReferencePickerExporter referencePickerExporter = new ReferencePickerExporter(locator);
            _listExporter = new ListExporter(barExporter, actionExporter, referencePickerExporter, customPropertyExporter, converter);
            _formExporter = new FormExporter(barExporter, referencePickerExporter, customPropertyExporter, converter);
            // The tab bar and wizard exporters get the icon and action exporters; the remaining
            // view exporters need only the custom property exporter.
            _tabBarExporter = new TabBarExporter(iconExporter, actionExporter, customPropertyExporter);
            _wizardExporter = new WizardExporter(iconExporter, actionExporter, locator, customPropertyExporter);
            _kanbanExporter = new KanbanViewExporter(customPropertyExporter);
            _ganttExporter = new GanttViewExporter(customPropertyExporter);
            _matrixExporter = new MatrixViewExporter(customPropertyExporter);
            _timelineExporter = new TimelineViewExporter(customPropertyExporter);
            _schedulerExporter = new SchedulerViewExporter(customPropertyExporter);
            _recurrenceExporter = new RecurrenceViewExporter(customPropertyExporter);
        }

        #endregion
        #region Methods

        /// <summary>
        /// Walks workflow.Items in order and collects each exported view under its Name.
        /// Dictionary.Add throws ArgumentException when two views share a name and
        /// ArgumentNullException when a name is null, so view names must be set and unique.
        /// </summary>
        internal Dictionary<string, Json.View> ExportViews(Studio.Core.Entities.Workflow.Workflow workflow)
        {
            Dictionary<string, Json.View> result = new Dictionary<string, Json.View>();

            foreach (WorkflowItem item in workflow.Items)
            {
                // The view stays null for items that match none of the cases, and also when an
                // exporter returns null; both are left out of the result.
                Json.View view = null;

                // Each case uses a type pattern, and only the first matching case runs. The
                // compiler rejects a case that an earlier case already covers.
                switch (item)
                {
                    case Entities.List list:
                        view = _listExporter.ExportList(list);
                        break;

                    case Entities.Form form:
                        view = _formExporter.Export(form);
                        break;

                    case Entities.TabBar tabBar:
                        view = _tabBarExporter.ExportTabBar(tabBar);
                        break;

                    case Entities.Wizard wizard:
                        view = _wizardExporter.ExportWizard(wizard);
                        break;

                    case Entities.KanbanView kanbanView:
                        view = _kanbanExporter.ExportKanbanView(kanbanView);
                        break;

                    case Entities.GanttView ganttView:
                        view = _ganttExporter.ExportGanttView(ganttView);
                        break;

                    case Entities.MatrixView matrixView:
                        view = _matrixExporter.ExportMatrixView(matrixView);
                        break;

                    case Entities.TimelineView timelineView:
                        view = _timelineExporter.ExportTimelineView(timelineView);
                        break;

                    case Entities.SchedulerView schedulerView:
                        view = _schedulerExporter.ExportSchedulerView(schedulerView);
                        break;

                    case Entities.RecurrenceView recurrenceView:
                        view = _recurrenceExporter.ExportRecurrenceView(recurrenceView);
                        break;
                }

                // Null views are skipped, so an empty workflow, or one holding only unsupported
                // items, yields an empty dictionary, never null.
                if (view != null)
                {
                    result.Add(view.Name, view);
                }
            }

            return result;
        }

        #endregion
    }
}
