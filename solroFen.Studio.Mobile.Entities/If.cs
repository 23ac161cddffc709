/*
 * Represents a SwitchAction that adds one boolean input named condition with a translated
 * description; everything else is inherited.
 */
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Mobile.Entities.Properties;
using System;

namespace solroFen.Studio.Mobile.Entities
{
    public class If : SwitchAction
    {
        public If( Core.Entities.Workflow.Workflow workflow ) : base( workflow )
        {
            Inputs.Add( new Input( this, "condition", Translations.IfConditionDescription, PortType.Boolean ) );
        }
    }
}
