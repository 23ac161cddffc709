/*
 * Wraps an optional template reached through LayoutRef.
 */
namespace solroFen.Studio.Mobile.Json;

public class TemplateDefinition
{
    public Template? LayoutRef { get; set; }
}
