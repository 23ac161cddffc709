/*
 * Turns a Font Awesome icon into a CSS class string made of a font prefix and an icon name. For
 * example, Solid with value ArrowRight gives "fa-solid fa-arrow-right".
 */
using System.Text.RegularExpressions;
using solroFen.Studio.Core.Entities;

namespace solroFen.Studio.Web.Export.WorkflowItems;

internal class IconExporter
{
    internal string ExportIcon(FontAwesomeIcon icon)
    {
        // A missing icon or icon value yields no class at all.
        if (icon?.Value == null)
            return null;

        return
            $"{ExportIconFont(icon.Font)} {ExportIconValue(icon.Value)}";
    }

    private static string ExportIconFont(FontAwesomeFont font)
    {
        // Fonts without a mapping fall back to the plain "fa" prefix.
        return font switch
        {
            FontAwesomeFont.Solid => "fa-solid",
            FontAwesomeFont.Thin => "fa-thin",
            FontAwesomeFont.Light => "fa-light",
            _ => "fa"
        };
    }

    private static string ExportIconValue(FontAwesomeValue iconValue)
    {
        var value = SplitCamelCase(iconValue.ToString()).Replace(" ", "-");
        return "fa-" + value.ToLower();
    }

    private static string SplitCamelCase(string input)
    {
        // Inserts a space before each capital letter and trims the leading one, so "ArrowRight"
        // becomes "Arrow Right" before the spaces turn into hyphens.
        return Regex.Replace(input, "([A-Z])", " $1", RegexOptions.Compiled).Trim();
    }
}
