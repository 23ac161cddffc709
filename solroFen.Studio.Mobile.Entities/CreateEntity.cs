using solroFen.Studio.Core.Contract.Attributes;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Mobile.Entities.Properties;

namespace solroFen.Studio.Mobile.Entities
{
   [HasIcon(Icons.NewEntityIcon)]
   public class CreateEntity : AttributeValueAction
   {
      #region Instance Management
      public CreateEntity(Workflow workflow)
         : base(workflow)
      {
         Outputs.Add(new Output(this, "entity", Translations.CreateEntityDescription, PortType.Entity));
      }
      #endregion

      #region Properties
      public override string Icon => Icons.NewEntityIcon;
       #endregion
   }
}
