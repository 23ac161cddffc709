/*
 * Decides whether an entity may be selected: only domain attributes pass, and only when no class
 * extension in the mobile project marks that attribute as excluded.
 */
using solroFen.Studio.Core.Contract.Referencing;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Mobile.Entities;
using System.Linq;

namespace solroFen.Studio.Mobile.WorkflowEditor
{
    internal class ExcludedMobileAttributesValidationStrategy : IValidationStrategy
    {
        private readonly MobileProject _project;

        public ExcludedMobileAttributesValidationStrategy(MobileProject project)
        {
            _project = project;
        }

        public bool IsValidForSelection(Entity item)
        {
            if (item is not DomainAttribute domainAttribute)
                return false;

            // One excluding extension is enough to reject the attribute, even if others include
            // it; with no extensions, every attribute passes.
            if (_project.ClassExtensions.Any(c => c.Attributes.Any(a => a.DomainAttribute == domainAttribute && a.ExcludeFromProject)))
                return false;

            return true;
        }
    }
}
