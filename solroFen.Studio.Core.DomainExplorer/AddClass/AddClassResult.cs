/*
 * Immutable holder for the external classes picked in the wizard, stored as given.
 */
using solroFen.Studio.Core.Entities.External;
using System.Collections.Generic;

namespace solroFen.Studio.Core.DomainExplorer.AddClass
{
    public class AddClassResult
    {
        public IEnumerable<ExternalClass> ChosenClasses { get; }

        public AddClassResult(IEnumerable<ExternalClass> classes)
        {
            ChosenClasses = classes;
        }
    }
}
