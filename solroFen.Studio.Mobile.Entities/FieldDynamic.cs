/*
 * Workflow action node with three boolean inputs, isVisible, isReadonly and isRequired, and no
 * outputs, so it only receives values.
 */
using solroFen.Studio.Core.Contract.Attributes;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Mobile.Entities.Properties;
using Class = solroFen.Studio.Core.Entities.Domain.DomainClass;

namespace solroFen.Studio.Mobile.Entities
{
   [HasIcon(Icons.DynamicIcon)]
   public class FieldDynamic : MobileAction
   {
      #region Instance Management

      public FieldDynamic(Workflow workflow)
         : base(workflow)
      {
         // Inputs are added in this order, so they sit at positions 0, 1 and 2 in Inputs.
         Inputs.Add(new Input(this, "isVisible", Translations.FieldDynamicIsVisibleInputDescription, PortType.Boolean));
         Inputs.Add(new Input(this, "isReadonly", Translations.FieldDynamicIsReadonlyInputDescription, PortType.Boolean));
         Inputs.Add(new Input(this, "isRequired", Translations.FieldDynamicIsRequiredInputDescription, PortType.Boolean));
      }
      #endregion

      #region Properties
      
      public override string Icon => Icons.DynamicIcon;

       #endregion
   }
}
