/*
 * Workflow action node that takes a string constraint and outputs an entity. The domain class it
 * refers to is held in the persistent Class property.
 */
using solroFen.Studio.Core.Contract.Attributes;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Mobile.Entities.Properties;
using Class = solroFen.Studio.Core.Entities.Domain.DomainClass;

namespace solroFen.Studio.Mobile.Entities
{
   [HasIcon(Icons.FindEntityIcon)]
   public class FindEntity : MobileAction
   {
      #region Fields
      private Class _class;
      #endregion

      #region Instance Management

      public FindEntity(Workflow workflow)
         : base(workflow)
      {
         // The constraint is typed PortType.String, so a string-typed output can be wired to it.
         Inputs.Add(new Input(this, "constraint", Translations.FindEntityConstraintDescription, PortType.String));
         Outputs.Add(new Output(this, "entity", Translations.FindEntityOutputDescription, PortType.Entity));
      }
      #endregion

      #region Properties
      public override string Icon => Icons.FindEntityIcon;

      public Class Class
      {
         get => _class;
         set => SetPersistentProperty(ref _class, value);
      }
      #endregion
   }
}
