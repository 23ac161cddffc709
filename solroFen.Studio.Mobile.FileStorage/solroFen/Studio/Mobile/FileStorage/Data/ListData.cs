/*
 * Stored form of a list view: beyond the shared view fields it keeps the binding, mode and order,
 * a search capability and the row template with its icon, color accents, check box and four
 * labels.
 */
namespace solroFen.Studio.Mobile.FileStorage.Data;

/// <summary>
/// A list: binding, mode (int), search capability and its row template.
/// </summary>
public class ListData : MobileViewData
{
    public string? Binding { get; set; }
    public int Mode { get; set; }
    public string? OrderByRaw { get; set; }
    /// <summary>
    /// Created empty, so a file without a search entry still loads a capability object.
    /// </summary>
    public CapabilityData Search { get; set; } = new();
    public int Template { get; set; }
    public string? TemplateIcon { get; set; }
    public string? TemplateIconFont { get; set; }
    public int ImageType { get; set; }
    public string[]? ColorAccentAttribute { get; set; }
    /// <summary>
    /// Empty rather than null when a file has no cases.
    /// </summary>
    public List<TemplateColorAccentCaseData> ColorAccentCases { get; set; } = new();
    public TemplateCheckBoxData TemplateCheckBox { get; set; } = new();
    public TemplateLabelData TemplateLabel1 { get; set; } = new();
    public TemplateLabelData TemplateLabel2 { get; set; } = new();
    public TemplateLabelData TemplateLabel3 { get; set; } = new();
    public TemplateLabelData TemplateLabel4 { get; set; } = new();
}
