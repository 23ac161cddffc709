using solroFen.Studio.Core.Contract.Referencing;
using solroFen.Studio.Web.Entities;
using System;

namespace solroFen.Studio.Web.Controls.Routes
{
    /// <summary>
    /// Represents a reference to an endpoint.
    /// </summary>
    public class EndpointReference : Reference<Web.Entities.Endpoint>
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="EndpointReference"/> class.
        /// </summary>
        public EndpointReference(Func<Web.Entities.Endpoint, SelectResult<Web.Entities.Endpoint>> selectFunc, Web.Entities.Endpoint referencedItem = null) : base(selectFunc, referencedItem, "RouteIcon")
        {

        }

        /// <inheritdoc/>
        protected override void OnReferencedItemChanged()
        {
            // An endpoint with both a cockpit name and a workflow name gets the cockpit icon,
            // because that check runs first.
            if (ReferencedItem?.CockpitName != null)
            {
                Icon = "CockpitFileIcon";
            }
            else if (ReferencedItem?.WorkflowName != null)
            {
                Icon = "WorkflowFileIcon";
            }
            else
            {
                // A null referenced item also lands here, matching the icon given to the base
                // constructor.
                Icon = "RouteIcon";
            }
        }
    }
}
