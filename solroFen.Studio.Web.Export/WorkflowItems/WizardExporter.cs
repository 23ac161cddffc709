/*
 * Converts a wizard into an export view of type "wizard" with its binding, its pages as children
 * and the endpoint of the view to open once it is submitted. Pages go through a PageExporter built
 * in the constructor from the shared icon, action and custom property exporters. The submit target
 * comes from the action that the action exporter derives from the wizard's outgoing edge.
 */
using solroFen.Studio.Web.Json;

namespace solroFen.Studio.Web.Export.WorkflowItems
{
    using Entities;

    /// <summary>
    /// Represents a <see cref="Entities.Wizard" /> object.
    /// </summary>
    internal class WizardExporter
    {
        #region Fields

        private readonly PageExporter _pageExporter;
        private readonly ActionExporter _actionExporter;
        private readonly ExportLocator _locator;
        private readonly CustomPropertyExporter _customPropertyExporter;
        #endregion
        #region Constructors

        public WizardExporter(IconExporter iconExporter, ActionExporter actionExporter, ExportLocator locator, CustomPropertyExporter customPropertyExporter)
        {
            _pageExporter = new PageExporter(iconExporter, actionExporter, customPropertyExporter);
            _actionExporter = actionExporter;
            _locator = locator;
            _customPropertyExporter = customPropertyExporter;
        }

        #endregion
        #region Methods

        /// <summary>
        /// Exports the specified wizard.
        /// </summary>
        /// <param name="wizard">The wizard.</param>
        internal Json.Wizard ExportWizard(Entities.Wizard wizard)
        {
            var result = new Json.Wizard
            {
                Name = wizard.Name,
                Type = "wizard",
                Binding = wizard.Binding?.Name,
                TargetSubmitView = ExportTargetSubmitView(wizard)
            };

            // Pages are exported and appended in the order of wizard.Pages.
            foreach (var child in wizard.Pages)
            {
                var childWizardItem = _pageExporter.ExportPage(child);
                result.Children.Add(childWizardItem);
            }

            result.CustomProperties = _customPropertyExporter.ExportCustomProperties(wizard, result);

            return result;
        }

        /// <summary>
        /// Exports the action endpoint for the view that should be called after the wizard was finished.
        /// </summary>
        /// <param name="wizard">The wizard.</param>
        private string ExportTargetSubmitView(Entities.Wizard wizard)
        {
            if (!(wizard.OutgoingEdge is WebEdge edge))
            {
                return null;
            }

            Json.Action action = _actionExporter.ExportActionFromEdge(edge);
            if (action == null)
            {
                return null;
            }

            return action.Endpoint;

        }

        #endregion
    }
}
