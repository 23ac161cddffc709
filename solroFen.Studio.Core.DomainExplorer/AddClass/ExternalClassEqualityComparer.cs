/*
 * Treats two external classes as equal when their Ids match, so the class page can exclude classes
 * already in the solution even when the object references differ.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using solroFen.Studio.Core.Entities.External;

namespace solroFen.Studio.Core.DomainExplorer.AddClass
{
    internal class ExternalClassEqualityComparer : IEqualityComparer<ExternalClass>
    {
        public bool Equals(ExternalClass x, ExternalClass y)
        {
            // Returns false whenever either side is null, even when both are.
            return x != null && y != null && x.Id == y.Id;
        }

        public int GetHashCode([DisallowNull] ExternalClass obj)
        {
            // Hashes by Id alone, matching Equals so set operations such as Except group equal
            // classes together.
            return obj.Id.GetHashCode();
        }
    }
}
