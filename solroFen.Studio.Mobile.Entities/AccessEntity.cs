/*
 * Workflow action node whose ports mirror AccessAttribute: it accepts an attribute on its
 * "attribute" input and offers an entity on its "entity" output.
 */
using solroFen.Studio.Core.Contract.Attributes;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Mobile.Entities.Properties;

namespace solroFen.Studio.Mobile.Entities
{
   [HasIcon(Icons.GetEntityIcon)]
   public class AccessEntity : MobileAction
   {
      #region Instance Management

      public AccessEntity(Workflow workflow)
         : base(workflow)
      {
         Inputs.Add(new Input(this, "attribute", Translations.GetEntityAttributeDescription, PortType.Attribute));
         Outputs.Add(new Output(this, "entity", Translations.GetEntityOutputDescription, PortType.Entity));
      }
      #endregion

      #region Properties
      public override string Icon => Icons.GetEntityIcon;
       #endregion
   }
}
