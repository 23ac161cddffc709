/*
 * Converts a Font Awesome icon to and from two stored strings, one for the icon value and one for
 * the font, each holding an enum member name.
 */
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.FileStorage;
using solroFen.Studio.Core.FileStorage.Parsing;
using solroFen.Studio.Web.FileStorage.DataClasses;

namespace solroFen.Studio.Web.FileStorage.Parsing;

internal class IconParser
{
    /// <summary>
    /// Returns null unless both strings parse. A null or empty string fails TryParse, so an icon
    /// that SaveIcon wrote as an empty string loads back as null.
    /// </summary>
    internal FontAwesomeIcon LoadIcon(string iconData, string iconFontData)
    {
        if (!System.Enum.TryParse(iconData, out FontAwesomeValue value))
        {
            return null;
        }
        
        if (!System.Enum.TryParse(iconFontData, out FontAwesomeFont font))
        {
            return null;
        }

        return new FontAwesomeIcon
        {
            Value = value,
            Font = font
        };
    }

    /// <summary>
    /// A null icon is written as an empty string rather than null.
    /// </summary>
    internal string SaveIcon(FontAwesomeIcon icon)
    {
        return icon?.Value.ToString() ?? string.Empty;
    }
    
    internal string SaveIconFont(FontAwesomeIcon icon)
    {
        return icon?.Font.ToString() ?? string.Empty;
    }
}
