using Newtonsoft.Json.Linq;
using solroFen.Studio.Core.Entities;

namespace solroFen.Studio.Mobile.Export.Workflow;

internal class IconExporter
{
    internal string? ExportIcon(FontAwesomeIcon? icon)
    {
        if (icon?.Value is null)
            return null;

        // Example: a value of 0xF007 gives "icon:f007".
        var codepoint = (int)icon.Value;
        return $"icon:{codepoint:x}";
    }
    
    internal JRaw? ExportIconRaw(FontAwesomeIcon? icon)
    {
        if (icon?.Value is null)
            return null;

        var codepoint = (int)icon.Value;
        return new JRaw($"\"\\u{codepoint:x4}\"");
    }
}
