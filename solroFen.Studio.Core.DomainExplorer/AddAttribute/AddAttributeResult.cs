/*
 * Immutable carrier handing the attributes chosen in the wizard, together with the domain class
 * they belong to, to whoever reads the wizard's Result.
 */
using solroFen.Studio.Core.Entities.External;
using System.Collections.Generic;

namespace solroFen.Studio.Core.DomainExplorer.AddAttribute
{
    public class AddAttributeResult
    {
        /// <summary>
        /// Stored exactly as passed, so a lazy query given here is evaluated only when enumerated.
        /// </summary>
        public IEnumerable<ExternalAttribute> ChosenAttributes { get; }

        public DomainClassViewModel DomainClass { get; }

        public AddAttributeResult(IEnumerable<ExternalAttribute> attributes, DomainClassViewModel domainClass)
        {
            ChosenAttributes = attributes;
            DomainClass = domainClass;
        }
    }
}
