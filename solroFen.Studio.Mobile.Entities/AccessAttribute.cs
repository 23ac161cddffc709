/*
 * Workflow action node that takes an entity on its "entity" input and yields one of its attributes
 * on its "attribute" output. The chosen domain class and attribute are kept as persistent
 * properties that are set from outside the node.
 */
using solroFen.Studio.Core.Contract.Attributes;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Mobile.Entities.Properties;
using Class = solroFen.Studio.Core.Entities.Domain.DomainClass;
using Attribute = solroFen.Studio.Core.Entities.Domain.ComplexAttribute;

namespace solroFen.Studio.Mobile.Entities
{
   [HasIcon(Icons.GetAttributeIcon)]
   public class AccessAttribute : MobileAction
   {
      #region Fields
      /// <summary>
      /// Domain class picked for this node. It is stored alongside _attribute and written only
      /// through the Class setter.
      /// </summary>
      private Class _class;
      private Attribute _attribute;
      #endregion

      #region Instance Management
      public AccessAttribute(Workflow workflow)
         : base(workflow)
      {
         Inputs.Add(new Input(this, "entity", Translations.GetAttributeInputDescription, PortType.Entity));
         Outputs.Add(new Output(this, "attribute", Translations.GetAttributeOutputDescription, PortType.Attribute));
      }
      #endregion

      #region Properties
      public override string Icon => Icons.GetAttributeIcon;

      public Class Class
      {
         get => _class;
         // The value goes through SetPersistentProperty rather than a plain field write, the same
         // path the Attribute setter uses.
         set => SetPersistentProperty(ref _class, value);
      }

      public Attribute Attribute
      {
         get => _attribute;
         set => SetPersistentProperty(ref _attribute, value);
      }
      #endregion
   }
}
