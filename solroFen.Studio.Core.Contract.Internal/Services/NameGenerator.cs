using solroFen.Studio.Core.Contract.Services;

namespace solroFen.Studio.Core.Contract.Internal.Services
{
    /// <summary>
    /// Makes names unique among taken ones by appending the first free number through the format
    /// ("{0}{1}": "Note" gives "Note1", then "Note2"). Without a comparer names compare ordinally.
    /// </summary>
    public class NameGenerator : INameGenerator
    {
        /// <summary>
        /// The desired name is kept as it is while it is free.
        /// </summary>
        public string GenerateUniqueName(string desiredName, IEnumerable<string> takenNames, StringComparer? comparer = null, string format = "{0}{1}")
        {
            var taken = new HashSet<string>(takenNames, comparer ?? StringComparer.Ordinal);

            return taken.Contains(desiredName) ? GenerateNumberedName(desiredName, taken, format) : desiredName;
        }

        public string GenerateUniqueNameAlwaysUsingNumbers(string desiredName, IEnumerable<string> takenNames, StringComparer? comparer = null, string format = "{0}{1}")
        {
            var taken = new HashSet<string>(takenNames, comparer ?? StringComparer.Ordinal);

            return GenerateNumberedName(desiredName, taken, format);
        }

        private static string GenerateNumberedName(string desiredName, HashSet<string> taken, string format)
        {
            for (var number = 1; ; number++)
            {
                var name = string.Format(format, desiredName, number);
                if (!taken.Contains(name))
                    return name;
            }
        }
    }
}
