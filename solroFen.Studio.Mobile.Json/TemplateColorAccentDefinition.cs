/*
 * An accent definition: the compared attribute, its optional class name and the value-to-color
 * cases.
 */
namespace solroFen.Studio.Mobile.Json;

public class TemplateColorAccentDefinition
{
    public string? ClassName { get; set; }
    public string Attribute { get; set; } = string.Empty;
    public TemplateColorAccentCase[] Values { get; set; } = Array.Empty<TemplateColorAccentCase>();
}
