/*
 * Workflow action node that compares two values: inputs a and b feed a boolean result output.
 */
using solroFen.Studio.Core.Contract.Attributes;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Mobile.Entities.Properties;

namespace solroFen.Studio.Mobile.Entities
{
   [HasIcon(Icons.EqualityIcon)]
   public class Equals : MobileAction
   {
      #region Instance Management

      public Equals(Workflow workflow)
         : base(workflow)
      {
         // PortType.Any lets values of any port type be wired to either input.
         Inputs.Add(new Input(this, "a", Translations.EqualsFirstInputDescritpion, PortType.Any));
         Inputs.Add(new Input(this, "b", Translations.EqualsSecondInputDescritpion, PortType.Any));
         Outputs.Add(new Output(this, "result", Translations.EqualsOutputDescription, PortType.Boolean));
      }
      #endregion

      #region Properties
      public override string Icon => Icons.EqualityIcon;
       #endregion
   }
}
