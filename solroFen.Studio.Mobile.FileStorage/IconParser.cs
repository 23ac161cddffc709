/*
 * Stores an icon as two strings, the enum names of its value and its font, and rebuilds it with
 * Enum.TryParse. If either string is null, empty or unparsable, the load yields null. A null icon
 * saves as two empty strings, so it loads back as null.
 */
using System;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.FileStorage;

namespace solroFen.Studio.Mobile.FileStorage.Parsing;

internal class IconParser
{
    internal FontAwesomeIcon? LoadIcon(string? iconData, string? iconFontData)
    {
        if (!Enum.TryParse(iconData, out FontAwesomeValue iconValue))
        {
            return null;
        }

        if (!Enum.TryParse(iconFontData, out FontAwesomeFont iconFont))
        {
            return null;
        }

        return new FontAwesomeIcon()
        {
            Value = iconValue,
            Font = iconFont,
        };
    }

    internal string SaveIcon(FontAwesomeIcon? icon)
    {
        return icon?.Value.ToString() ?? string.Empty;
    }

    internal string SaveIconFont(FontAwesomeIcon? icon)
    {
        return icon?.Font.ToString() ?? string.Empty;
    }
}
