/*
 * Abstract base for action nodes: a root item that is both an activator and a route target, sized
 * 150 by 100 by default, with names scoped to the data flow.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Workflow;

namespace solroFen.Studio.Mobile.Entities
{
    public abstract class MobileAction : MobileRootWorkflowItem, IActivator, IRouteTarget
    {
        protected MobileAction( Core.Entities.Workflow.Workflow workflow ) : base( workflow )
        {
            Size = new Size( 150, 100 );
        }


        public override NamingScope NamingScope => NamingScope.DataFlow;
    }
}
