/*
 * Attribute-value action that takes an entity on its "entity" input and passes an entity out on
 * its "entity" output. Its Class and Setters are inherited from AttributeValueAction.
 */
using solroFen.Studio.Core.Contract.Attributes;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Mobile.Entities.Properties;

namespace solroFen.Studio.Mobile.Entities
{
   [HasIcon(Icons.EditEntityIcon)]
   public class EditEntity : AttributeValueAction
   {
      #region Instance Management
      public EditEntity(Workflow workflow)
         : base(workflow)
      {
         // The input and the output share the name "entity" but are kept in the separate Inputs
         // and Outputs lists.
         Inputs.Add(new Input(this, "entity", Translations.EditEntityInputDescription, PortType.Entity));
         Outputs.Add(new Output(this, "entity", Translations.EditEntityOutputDescription, PortType.Entity));
      }
      #endregion

      #region Properties
      public override string Icon => Icons.EditEntityIcon;
      #endregion
   }
}
