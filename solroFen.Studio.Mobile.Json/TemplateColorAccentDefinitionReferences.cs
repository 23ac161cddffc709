namespace solroFen.Studio.Mobile.Json;

public class TemplateColorAccentDefinitionReferences
{
    /// <summary>
    /// Key of the definition in the workflow's Marks map.
    /// </summary>
    public string? Mark1 { get; set; }
}
