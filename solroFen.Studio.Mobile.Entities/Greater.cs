/*
 * Represents a workflow action with two float inputs, a and b, and one boolean output named bool.
 * The class declares only the ports and the icon; no comparison is computed in it.
 */
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Mobile.Entities.Properties;
using System;

namespace solroFen.Studio.Mobile.Entities
{
    public class Greater : MobileAction
    {
        public Greater( Core.Entities.Workflow.Workflow workflow ) : base( workflow )
        {
            Inputs.Add( new Input( this, "a", Translations.GreaterFirstInputDescription, PortType.Float ) );
            Inputs.Add( new Input( this, "b", Translations.GreaterSecondInputDescription, PortType.Float ) );

            Outputs.Add( new Output( this, "bool", Translations.GreaterOutputDescription, PortType.Boolean ) );
        }

        public override string Icon => "GreaterIcon";
    }
}
