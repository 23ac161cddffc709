/*
 * Base for mobile views bound to a domain class. Binding stores that class as a persistent
 * property, and the constructor adds nothing beyond MobileView.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Core.Entities.Workflow;

namespace solroFen.Studio.Mobile.Entities
{
   public abstract class DataboundView : MobileView
   {
      #region Fields
      private DomainClass _binding;
      #endregion

      public DataboundView(Workflow workflow)
         : base(workflow)
      {
      }

      public DomainClass Binding
      {
         get => _binding;
         set => SetPersistentProperty(ref _binding, value);
      }
   }
}
