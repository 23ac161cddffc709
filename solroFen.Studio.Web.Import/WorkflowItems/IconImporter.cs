/*
 * Parses an icon class string such as "fa-solid fa-arrow-right" into a FontAwesomeIcon, and
 * returns null when the text lacks that two-part shape.
 */
using solroFen.Studio.Core.Entities;

namespace solroFen.Studio.Web.Import.WorkflowItems
{
    internal class IconImporter
    {
        internal FontAwesomeIcon? ImportIcon(string? icon)
        {
            if (string.IsNullOrWhiteSpace(icon))
                return null;
            if (!icon.StartsWith("fa"))
                return null;
            // Exactly two space-separated parts are required, so a double space or an extra class
            // yields null.
            var split = icon.Split(' ');
            if (split.Length != 2)
                return null;
            var font = ImportIconFont(split[0]);
            // The leading "fa-" of the second part is cut off and its hyphens are removed, so
            // "fa-arrow-right" is tried as "arrowright", ignoring case; no enum match gives null.
            if (!Enum.TryParse<FontAwesomeValue>(split[1][3..].Replace("-", string.Empty), true, out var value))
            {
                return null;
            }

            return new FontAwesomeIcon
            {
                Font = font,
                Value = value
            };
        }

        private static FontAwesomeFont ImportIconFont(string font)
        {
            return font switch
            {
                "fa-solid" => FontAwesomeFont.Solid,
                "fa-thin" => FontAwesomeFont.Thin,
                "fa-light" => FontAwesomeFont.Light,
                _ => FontAwesomeFont.Regular
            };
        }
    }
}
