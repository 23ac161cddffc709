/*
 * Describes an extension by name, description and version, all three defaulting to empty values;
 * equality looks only at name and version, so two entries that differ just in description compare
 * equal.
 */
using System.Diagnostics.CodeAnalysis;

namespace solroFen.Studio.Core.Contract.Internal.Components
{
    public class Extension
    {
        public string Name { get; set; } = string.Empty;

        public string Description { get; set; } = string.Empty;

        public Version Version { get; set; } = new();

        public override bool Equals([NotNullWhen(true)] object? obj)
        {
            if (obj is Extension extension)
            {
                return extension.Name.Equals(Name) && extension.Version.Equals(Version);
            }

            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            const int nameFactor = 2;
            const int versionFactor = 3;

            // Name and version both feed the hash with different weights, which keeps it
            // consistent with Equals, since Equals ignores Description too.
            return (nameFactor * Name.GetHashCode()) + (versionFactor * Version.GetHashCode());
        }
    }
}
