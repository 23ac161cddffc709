using System.Text;
using solroFen.Studio.Core.Contract.Services;

namespace solroFen.Studio.Core.Contract.Internal.Services
{
    /// <summary>
    /// Turns type and property names into lower-case words for log lines and messages:
    /// "TabBar" gives "tab bar", "HTMLPage" gives "html page".
    /// </summary>
    public class TypeToNaturalLanguageConverter : ITypeToNaturalLanguageConverter
    {
        /// <summary>
        /// Generic types lose their arity suffix ("Reference`1" gives "reference").
        /// </summary>
        public string Convert(Type type)
        {
            var name = type.Name;
            var tick = name.IndexOf('`');

            return Convert(tick < 0 ? name : name[..tick]);
        }

        /// <summary>
        /// A word starts at an upper-case letter that follows a lower-case letter or digit, or that
        /// ends a run of capitals before a lower-case letter.
        /// </summary>
        public string Convert(string name)
        {
            var text = new StringBuilder();

            for (var i = 0; i < name.Length; i++)
            {
                var c = name[i];
                if (i > 0 && char.IsUpper(c) &&
                    (char.IsLower(name[i - 1]) || char.IsDigit(name[i - 1]) ||
                     (char.IsUpper(name[i - 1]) && i + 1 < name.Length && char.IsLower(name[i + 1]))))
                    text.Append(' ');

                text.Append(char.ToLowerInvariant(c));
            }

            return text.ToString();
        }
    }
}
