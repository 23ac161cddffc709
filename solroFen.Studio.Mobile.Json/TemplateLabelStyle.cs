/*
 * Label style flags for bold and highlighted text, both false by default.
 */
namespace solroFen.Studio.Mobile.Json;

public class TemplateLabelStyle
{
    public bool Bold { get; set; }
    public bool Highlighted { get; set; }
}
