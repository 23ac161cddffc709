/*
 * Base for actions that assign attribute values on a domain class. Each subclass holds an ordered
 * collection of Setter children and lists them in Items after the base items. When asked where a
 * Setter child belongs, it returns that same collection.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using solroFen.Studio.Core.Entities.Workflow;
using Class = solroFen.Studio.Core.Entities.Domain.DomainClass;

namespace solroFen.Studio.Mobile.Entities
{
   public abstract class AttributeValueAction : MobileAction, IHaveChildren
   {
      #region Fields
      private Class _class;
      #endregion

      #region Instance Management

      protected AttributeValueAction(Workflow workflow)
         : base(workflow)
      {
         // Setters is created before the handler is attached below; without it, the subscription
         // would run against a null collection.
         Setters = new ObservableCollection<Setter>();

         Setters.CollectionChanged += Items_CollectionChanged;
      }
      #endregion

      #region Properties
      public Class Class
      {
         get => _class;
         set => SetPersistentProperty(ref _class, value);
      }

      public ObservableCollection<Setter> Setters
      {
         get;
      }

      public override IEnumerable<WorkflowItem> Items
      {
         get
         {
            return base.Items.Concat(Setters);
         }
      }
      #endregion

      #region Methods

      /// <summary>
      /// Returns Setters for any Setter and null for every other item, so Setters is the only child
      /// container this action offers.
      /// </summary>
      public IList GetChildContainer(WorkflowItem item)
      {
         return item switch
         {
            Setter _ => Setters,
            _ => null
         };
      }
      #endregion
   }
}
