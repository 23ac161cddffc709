/*
 * Decides whether an entity may be selected: only domain classes pass, and only when no class
 * extension of the mobile project targets that class with its exclude flag set.
 */
using solroFen.Studio.Core.Contract.Referencing;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Mobile.Entities;
using System.Linq;

namespace solroFen.Studio.Mobile.WorkflowEditor
{
    internal class ExcludedMobileClassesValidationStrategy : IValidationStrategy
    {
        private readonly MobileProject _project;

        public ExcludedMobileClassesValidationStrategy(MobileProject project)
        {
            _project = project;
        }

        public bool IsValidForSelection(Entity item)
        {
            // Null and non-class entities are rejected here.
            if (item is not DomainClass domainClass)
                return false;

            // Without extensions, every class passes.
            if (_project.ClassExtensions.Any(c => c.DomainClass == domainClass && c.ExcludeFromProject))
                return false;

            return true;
        }
    }
}
