/*
 * Workflow action node that tests membership: it takes an entity list and an entity and outputs a
 * boolean result.
 */
using solroFen.Studio.Core.Contract.Attributes;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Mobile.Entities.Properties;

namespace solroFen.Studio.Mobile.Entities
{
   [HasIcon(Icons.ExistsInCollectionIcon)]
   public class ContainsItem : MobileAction
   {
      #region Instance Management

      public ContainsItem(Workflow workflow)
         : base(workflow)
      {
         // The list input is added first and the entity input second, so Inputs keeps that order.
         Inputs.Add(new Input(this, "list", Translations.ContainsItemListInputDescription, PortType.EntityList));
         Inputs.Add(new Input(this, "entity", Translations.ContainsItemEntityInputDescription, PortType.Entity));
         Outputs.Add(new Output(this, "result", Translations.ContainsItemOutputDescription, PortType.Boolean));
      }
      #endregion

      #region Properties
      public override string Icon => Icons.ExistsInCollectionIcon;
       #endregion
   }
}
