/*
 * Converts a tab into its export form. The name and icon are always set, and the child list path
 * is set only in table view mode. A path and custom properties are added only when the tab's
 * outgoing edge is a WebEdge, with the path resolved through the action exporter.
 */
using System.Linq;
using solroFen.Studio.Web.Json;

namespace solroFen.Studio.Web.Export.WorkflowItems
{
    using Entities;

    /// <summary>
    /// Represents a <see cref="Entities.Tab" /> object.
    /// </summary>
    internal class TabExporter
    {
        #region Fields

        private readonly IconExporter _iconExporter;
        private readonly ActionExporter _actionExporter;
        private readonly CustomPropertyExporter _customPropertyExporter;

        #endregion
        #region Constructors

        public TabExporter(IconExporter iconExporter, ActionExporter actionExporter, CustomPropertyExporter customPropertyExporter)
        {
            _iconExporter = iconExporter;
            _actionExporter = actionExporter;
            _customPropertyExporter = customPropertyExporter;
        }

        #endregion
        #region Methods

        /// <summary>
        /// Exports the specified tab.
        /// </summary>
        /// <param name="tab">The tab.</param>
        internal Json.Tab ExportTab(Entities.Tab tab)
        {
            Json.Tab result = new Json.Tab
            {
                Name = tab.Name,
                Icon = _iconExporter.ExportIcon(tab.TabIcon)
            };

            // Outside table view, Attribute stays null even if a child list is set.
            if (tab.Mode == TabMode.TableView)
            {
                result.Attribute = tab.ChildList?.ToString();
            }

            // If the outgoing edge is not a WebEdge, the tab is returned at this point with no
            // Path and no custom properties.
            if (!(tab.OutgoingEdge is WebEdge edge))
            {
                return result;
            }

            result.Path = _actionExporter.ExportEndpointFromEdge(edge);
            result.CustomProperties = _customPropertyExporter.ExportCustomProperties(tab, result);

            return result;
        }

        /// <summary>
        /// Exports the reference informations.
        /// </summary>
        /// <param name="tab">The tab.</param>
        private ReferenceInfos ExportReferenceInfos(Entities.Tab tab)
        {
            if (tab.TargetReference == null)
            {
                return null;
            }

            ReferenceInfos result = new ReferenceInfos();
            var domainAttribute = tab.ChildList?.Attributes.LastOrDefault();
            if (domainAttribute == null)
            {
                return null;
            }

            result.ReferenceAttribute = domainAttribute.BackReference?.Name;
            result.HTClassName = domainAttribute.ReferenceClass?.Name;
            result.HTReferenceAttribute = tab.TargetReference.ToString();
            result.ReferenceClassName = tab.TargetReference.ReferenceClass?.Name;
            return result;
        }

        #endregion
    }
}
