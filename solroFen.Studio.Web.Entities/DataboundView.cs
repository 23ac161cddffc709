/*
 * Abstract web view that adds a domain class binding, stored through SetPersistentProperty, for
 * views bound to data.
 */
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Core.Entities.Workflow;

namespace solroFen.Studio.Web.Entities
{
    public abstract class DataboundView : WebView
    {
        private DomainClass _binding;

        protected DataboundView(Core.Entities.Workflow.Workflow workflow) : base(workflow) {}

        public DomainClass Binding
        {
            get => _binding;
            set => SetPersistentProperty(ref _binding, value);
        }
    }
}
