/*
 * Converts a timeline view into an export view carrying its name, the fixed type "timeline" and
 * its custom properties.
 */
using solroFen.Studio.Web.Json;

namespace solroFen.Studio.Web.Export.WorkflowItems
{
    using Entities;

    /// <summary>
    /// Represents a <see cref="Entities.TimelineView" /> object.
    /// </summary>
    internal class TimelineViewExporter
    {
        #region Fields

        private readonly CustomPropertyExporter _customPropertyExporter;

        #endregion
        #region Constructors

        public TimelineViewExporter(CustomPropertyExporter customPropertyExporter)
        {
            _customPropertyExporter = customPropertyExporter;
        }

        #endregion
        #region Methods

        /// <summary>
        /// Exports the specified timeline view.
        /// </summary>
        /// <param name="timelineView">The timeline view.</param>
        internal Json.TimelineView ExportTimelineView(Entities.TimelineView timelineView)
        {
            // The type is a constant, so every timeline view exports with type "timeline". Custom
            // properties are added only after the name and type are set.
            Json.TimelineView result = new Json.TimelineView
            {
                Name = timelineView.Name,
                Type = "timeline"
            };
            result.CustomProperties = _customPropertyExporter.ExportCustomProperties(timelineView, result);

            return result;
        }

        #endregion
    }
}
